/*
 * Provides a codex info panel base whose read-marking does nothing by default, plus a static
 * factory that builds a layered "New!" badge. The badge is made of nine text meshes under one game
 * object.
 */
using UnityEngine;

public class CodexBasePanel : InfoPanelBase
{
    public CodexBasePanel() { }

    /// <summary>
    /// The base version has an empty body, so calling it on a plain CodexBasePanel changes nothing.
    /// </summary>
    public virtual void MarkAsRead(string _codexString) { }

    public static DDGameObject GetNewSymbol()
    {
        DDGameObject go = DDGameObject.CreateNew(1, 1);

        TextMeshBase text;

        // The first text is centered at z -0.1, set apart in depth from the eight copies at z
        // -0.05.
        text = TextMeshBase.CreateNew("fonts/Arial 20");
        go.AddChild(text);
        text.Text = "!#a#!New!";
        text.transform.localPosition = new Vector3(0, 0, -0.1f);

        text = TextMeshBase.CreateNew("fonts/Arial 20");
        go.AddChild(text);
        text.Text = "New!";
        // Each copy shifts by 0.033333335 (one thirtieth) on x, y or both. Together they surround
        // the centered text at four corners and four edge midpoints.
        text.transform.localPosition = new Vector3(-0.033333335f, -0.033333335f, -0.05f);

        text = TextMeshBase.CreateNew("fonts/Arial 20");
        go.AddChild(text);
        text.Text = "New!";
        text.transform.localPosition = new Vector3(-0.033333335f, 0.033333335f, -0.05f);

        text = TextMeshBase.CreateNew("fonts/Arial 20");
        go.AddChild(text);
        text.Text = "New!";
        text.transform.localPosition = new Vector3(0.033333335f, -0.033333335f, -0.05f);

        text = TextMeshBase.CreateNew("fonts/Arial 20");
        go.AddChild(text);
        text.Text = "New!";
        text.transform.localPosition = new Vector3(0.033333335f, 0.033333335f, -0.05f);

        text = TextMeshBase.CreateNew("fonts/Arial 20");
        go.AddChild(text);
        text.Text = "New!";
        text.transform.localPosition = new Vector3(-0.033333335f, 0f, -0.05f);

        text = TextMeshBase.CreateNew("fonts/Arial 20");
        go.AddChild(text);
        text.Text = "New!";
        text.transform.localPosition = new Vector3(0.033333335f, 0f, -0.05f);

        text = TextMeshBase.CreateNew("fonts/Arial 20");
        go.AddChild(text);
        text.Text = "New!";
        text.transform.localPosition = new Vector3(0f, -0.033333335f, -0.05f);

        text = TextMeshBase.CreateNew("fonts/Arial 20");
        go.AddChild(text);
        text.Text = "New!";
        text.transform.localPosition = new Vector3(0f, 0.033333335f, -0.05f);

        // Size is copied from the last plain "New!" copy, not from the combined extent of all nine
        // offset texts.
        go.Width = text.Width;
        go.Height = text.Height;

        return go;
    }
}
