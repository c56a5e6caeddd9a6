using UnityEngine;

/// <summary>
/// Base of the panels: each shows its data again when asked to refresh.
/// </summary>
public class InfoPanelBase : DDGameObject
{
	public virtual void RefreshPanel()
	{
	}

	/// <summary>
	/// The height at which the panel rests: where it stands, or where it is moving to.
	/// </summary>
	public virtual float TargetYPos
	{
		get { return transform.position.y; }
	}

	/// <summary>
	/// A text child of the panel, at the given place.
	/// </summary>
	protected TextMeshBase AddText(string _text, Vector3 _localPosition)
	{
		TextMeshBase textMesh = TextMeshBase.CreateNew("fonts/Arial 20");
		AddChild(textMesh);
		textMesh.Text = _text;
		textMesh.transform.localPosition = _localPosition;
		return textMesh;
	}
}
