/*
 * Wraps a TextMesh on its own game object; the CreateNew overloads fall through to the Font one,
 * which sets character size 0.5 and the default colour. Text keeps the raw string but shows it
 * with colour codes removed.
 */
using UnityEngine;

/// <summary>
/// Text on screen. Colour codes between "!#" and "#!" take no room; the text takes the colour of
/// its last code, or its default colour.
/// </summary>
public class TextMeshBase : DDGameObject
{
	#region Data vars
	private TextMesh textMesh;
	private string text = string.Empty;
	private Color defaultColor = TextManager.DefaultTextColour;
	#endregion

	public static TextMeshBase CreateNew()
	{
		return CreateNew("fonts/Arial 20");
	}

	public static TextMeshBase CreateNew(string _fontPath)
	{
		return CreateNew(TextManager.getTextManager().GetFont(_fontPath));
	}

	public static TextMeshBase CreateNew(Font _font)
	{
		TextMeshBase textBase = new GameObject("TextMesh").AddComponent<TextMeshBase>();
		textBase.textMesh = textBase.gameObject.AddComponent<TextMesh>();
		textBase.textMesh.font = _font;
		textBase.textMesh.characterSize = 0.5f;
		textBase.textMesh.color = textBase.defaultColor;
		return textBase;
	}

	#region Properties
	public TextMesh TextMesh
	{
		get { return textMesh; }
	}

	public string Text
	{
		get { return text; }
		set
		{
			// The raw string, codes included, is what the getter returns and what DefaultColor
			// reapplies.
			text = value;
			string shown = value;
			Color colour = defaultColor;
			// Each pass takes the first "!#" and first "#!", parses the name between and cuts the
			// code out. Example: "!#red#!Hi !#blue#!there" gives end 5, name "red", then "Hi
			// !#blue#!there"; next pass parses "blue", leaving "Hi there" in the colour parsed
			// from blue.
			while (shown.Contains("!#"))
			{
				int start = shown.IndexOf("!#");
				int end = shown.IndexOf("#!");
				colour = TextManager.getTextManager().ParseColor(shown.Substring(start + 2, end - start - 2));
				shown = shown.Remove(start, end - start + 2);
			}
			textMesh.text = shown;
			textMesh.color = colour;
		}
	}

	public Color DefaultColor
	{
		get { return defaultColor; }
		set
		{
			defaultColor = value;
			// Reapplying the text lets uncoded text take the new default at once.
			Text = text;
		}
	}

	public override float Width
	{
		get { return renderer.bounds.size.x; }
	}

	public override float Height
	{
		get { return renderer.bounds.size.y; }
	}
	#endregion
}
