/*
 * A button labelled with a child text mesh; CreateNew sets size and style, builds the label, then
 * sets the text, and Text changes both label and object name.
 */
using UnityEngine;

/// <summary>
/// A button with a text label.
/// </summary>
public class PaperTextButton : ButtonBase
{
	private TextMeshBase label;
	public int style;

	public static PaperTextButton CreateNew(float _width, float _height, string _text, int _style)
	{
		PaperTextButton button = new GameObject("PaperTextButton").AddComponent<PaperTextButton>();
		button.buttonWidth = _width;
		button.height = _height;
		button.style = _style;
		button.label = TextMeshBase.CreateNew("fonts/Arial 20");
		button.AddChild(button.label);
		// The label must exist first, since the Text setter writes straight into it.
		button.Text = _text;
		button.AttachCollider();
		return button;
	}

	public string Text
	{
		get { return label.Text; }
		set
		{
			label.Text = value;
			name = "PaperTextButton " + value;
		}
	}
}
