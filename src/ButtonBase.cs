using UnityEngine;
using System;
using System.Collections.Generic;

public enum InputEventType { MouseRelease, TouchDown, TouchUp, TouchDoubleTap }

/// <summary>
/// Base of the game's buttons. The events added for an input are built, with their arguments, each
/// time that input reaches the button; a release fires those of MouseRelease.
/// </summary>
public class ButtonBase : DDGameObject
{
	#region Data vars
	protected float nn;
	protected ButtonAttach buttonAttachment;
	protected string tooltip = string.Empty;
	protected SpriteBase normalSprite;
	protected SpriteBase mouseOverSprite;
	protected SpriteBase clickedSprite;
	private Dictionary<InputEventType, List<KeyValuePair<Type, object[]>>> inputEvents = new Dictionary<InputEventType, List<KeyValuePair<Type, object[]>>>();
	#endregion

	/// <summary>
	/// A button whose looks are rectangles of the three textures, for its normal, mouse-over and
	/// pressed states.
	/// </summary>
	public static ButtonBase CreateNew(float _width, float _height, string _normalTexture, string _mouseOverTexture, string _clickedTexture, Vector4 _textureRect)
	{
		ButtonBase button = new GameObject("Button").AddComponent<ButtonBase>();
		button.nn = _width;
		button.height = _height;
		button.normalSprite = SpriteLoader.GetSpriteLoader().CreateSprite(_normalTexture, _textureRect, _width, _height);
		button.mouseOverSprite = SpriteLoader.GetSpriteLoader().CreateSprite(_mouseOverTexture, _textureRect, _width, _height);
		button.clickedSprite = SpriteLoader.GetSpriteLoader().CreateSprite(_clickedTexture, _textureRect, _width, _height);
		button.AddChild(button.normalSprite);
		button.AddChild(button.mouseOverSprite);
		button.AddChild(button.clickedSprite);
		button.mouseOverSprite.Visible = false;
		button.clickedSprite.Visible = false;
		button.AttachCollider();
		return button;
	}

	/// <summary>
	/// A collider of the button's size, with the attachment that hands it the mouse.
	/// </summary>
	protected void AttachCollider()
	{
		gameObject.AddComponent<BoxCollider>().size = new Vector3(nn, height, 0);
		buttonAttachment = gameObject.AddComponent<ButtonAttach>();
		buttonAttachment.Button = this;
	}

	public string ToolTip
	{
		get { return tooltip; }
		set { tooltip = value; }
	}

	public override float Width
	{
		get { return nn; }
		set { nn = value; }
	}

	public void AddEvent(InputEventType _inputEvent, Type _eventType, object[] _params)
	{
		if (!inputEvents.ContainsKey(_inputEvent))
		{
			inputEvents[_inputEvent] = new List<KeyValuePair<Type, object[]>>();
		}
		inputEvents[_inputEvent].Add(new KeyValuePair<Type, object[]>(_eventType, _params));
	}

	public virtual void FireEvent(InputEventType _inputEvent)
	{
		if (inputEvents.ContainsKey(_inputEvent))
		{
			foreach (KeyValuePair<Type, object[]> toFire in inputEvents[_inputEvent])
			{
				EventManager.AddEvent((GameEvent)InstanceBuilder.Build(toFire.Key, toFire.Value));
			}
		}
	}

	#region Mouse
	public virtual void MouseDown()
	{
	}

	public virtual void MouseUp()
	{
		FireEvent(InputEventType.MouseRelease);
	}

	public virtual void MouseOver()
	{
	}

	public virtual void MouseOut()
	{
	}
	#endregion
}

/// <summary>
/// Sits beside a button's collider and hands the engine's mouse calls to the button.
/// </summary>
public class ButtonAttach : MonoBehaviour
{
	public ButtonBase Button;

	void OnMouseDown()
	{
		Button.MouseDown();
	}

	void OnMouseUp()
	{
		Button.MouseUp();
	}

	void OnMouseEnter()
	{
		Button.MouseOver();
	}

	void OnMouseExit()
	{
		Button.MouseOut();
	}
}
