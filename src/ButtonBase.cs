using UnityEngine;
using System;
using System.Collections.Generic;

public enum InputEventType { MouseRelease, TouchDown, TouchUp, TouchDoubleTap }

/// <summary>
/// What an enemy panel's button is for.
/// </summary>
public enum EnemyPanelInteractionType { None, Item }

/// <summary>
/// Base of the game's buttons. The events added for an input are built, with their arguments, each
/// time that input reaches the button; a release fires those of MouseRelease.
/// </summary>
public class ButtonBase : DDGameObject
{
	#region Data vars
	protected float buttonWidth;
	protected ButtonAttach buttonAttachment;
	protected string tooltip = string.Empty;
	protected InfoPanelBase windowTooltip;
	protected bool enableTooltip = true;
	protected bool showTooltipsWhenDisabled;
	protected bool buttonEnabled = true;
	protected Color color = Color.white;
	protected SpriteBase normalSprite;
	protected SpriteBase mouseOverSprite;
	protected SpriteBase clickedSprite;
	protected SpriteBase disabledSprite;
	protected SpriteBase currentSprite;
	/// <summary>
	/// While false, the button keeps showing its current sprite whatever happens to it.
	/// </summary>
	public bool SpriteSwitchesEnabled = true;
	/// <summary>
	/// Whether the button's presses make a sound.
	/// </summary>
	public bool PlaySounds = true;
	private Dictionary<InputEventType, List<KeyValuePair<Type, object[]>>> inputEvents = new Dictionary<InputEventType, List<KeyValuePair<Type, object[]>>>();
	#endregion

	/// <summary>
	/// A button whose looks are rectangles of the three textures, for its normal, mouse-over and
	/// pressed states.
	/// </summary>
	public static ButtonBase CreateNew(float _width, float _height, string _normalTexture, string _mouseOverTexture, string _clickedTexture, Vector4 _textureRect)
	{
		ButtonBase button = new GameObject("Button").AddComponent<ButtonBase>();
		button.buttonWidth = _width;
		button.height = _height;
		button.normalSprite = SpriteLoader.GetSpriteLoader().CreateSprite(_normalTexture, _textureRect, _width, _height);
		button.mouseOverSprite = SpriteLoader.GetSpriteLoader().CreateSprite(_mouseOverTexture, _textureRect, _width, _height);
		button.clickedSprite = SpriteLoader.GetSpriteLoader().CreateSprite(_clickedTexture, _textureRect, _width, _height);
		button.AddChild(button.normalSprite);
		button.AddChild(button.mouseOverSprite);
		button.AddChild(button.clickedSprite);
		button.mouseOverSprite.Visible = false;
		button.clickedSprite.Visible = false;
		button.currentSprite = button.normalSprite;
		button.AttachCollider();
		return button;
	}

	/// <summary>
	/// A collider of the button's size, with the attachment that hands it the mouse.
	/// </summary>
	protected void AttachCollider()
	{
		gameObject.AddComponent<BoxCollider>().size = new Vector3(buttonWidth, height, 0);
		buttonAttachment = gameObject.AddComponent<ButtonAttach>();
		buttonAttachment.Button = this;
	}

	/// <summary>
	/// Of the state sprites, only the current one shows.
	/// </summary>
	void Start()
	{
		foreach (SpriteBase sprite in StateSprites)
		{
			if (sprite != null)
			{
				sprite.Visible = visible && sprite == currentSprite;
			}
		}
	}

	#region Properties
	public string ToolTip
	{
		get { return tooltip; }
		set { tooltip = value; }
	}

	/// <summary>
	/// A panel shown instead of the text tooltip, if the button has one.
	/// </summary>
	public InfoPanelBase WindowToolip
	{
		get { return windowTooltip; }
		set { windowTooltip = value; }
	}

	public virtual bool ButtonEnabled
	{
		get { return buttonEnabled; }
		set
		{
			buttonEnabled = value;
			if (buttonEnabled)
			{
				LookEnabled();
			}
			else
			{
				LookDisabled();
			}
		}
	}

	/// <summary>
	/// The tint of every state sprite.
	/// </summary>
	public Color Color
	{
		get { return color; }
		set
		{
			color = value;
			foreach (SpriteBase sprite in StateSprites)
			{
				if (sprite != null)
				{
					sprite.SetColor(color);
				}
			}
		}
	}

	public override float Width
	{
		get { return buttonWidth; }
		set { buttonWidth = value; }
	}

	/// <summary>
	/// The sprites that show the button's states, one at a time.
	/// </summary>
	protected virtual SpriteBase[] StateSprites
	{
		get { return new SpriteBase[] { normalSprite, mouseOverSprite, clickedSprite, disabledSprite }; }
	}

	/// <summary>
	/// The look of the enabled button when the pointer is away.
	/// </summary>
	protected virtual SpriteBase RestingSprite
	{
		get { return normalSprite; }
	}

	/// <summary>
	/// The look of the enabled button under the pointer.
	/// </summary>
	protected virtual SpriteBase OverSprite
	{
		get { return mouseOverSprite; }
	}
	#endregion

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

	/// <summary>
	/// A window tooltip that a button builds when first pointed at; a plain button has none and
	/// shows its text tooltip.
	/// </summary>
	protected virtual void CreateDefaultWindowTooltip()
	{
	}

	#region Looks
	/// <summary>
	/// Hides the current sprite and shows the given one in its place.
	/// </summary>
	protected void SwitchOutSprite(SpriteBase _sprite)
	{
		if (!SpriteSwitchesEnabled || _sprite == null)
		{
			return;
		}
		if (currentSprite != null)
		{
			currentSprite.Visible = false;
		}
		currentSprite = _sprite;
		currentSprite.Visible = visible;
	}

	public virtual void LookEnabled()
	{
		SwitchOutSprite(RestingSprite);
	}

	public virtual void LookDisabled()
	{
		SwitchOutSprite(disabledSprite);
	}

	/// <summary>
	/// A glowing button shows its mouse-over look.
	/// </summary>
	public virtual void SetGlow(bool _glow)
	{
		if (buttonEnabled)
		{
			SwitchOutSprite(_glow ? OverSprite : RestingSprite);
		}
	}
	#endregion

	#region Mouse
	public virtual void MouseDown()
	{
		if (buttonEnabled)
		{
			SwitchOutSprite(clickedSprite);
		}
	}

	public virtual void MouseUp()
	{
		if (buttonEnabled)
		{
			FireEvent(InputEventType.MouseRelease);
			SwitchOutSprite(OverSprite);
		}
	}

	public virtual void MouseOver()
	{
		if (buttonEnabled)
		{
			SwitchOutSprite(OverSprite);
		}
	}

	public virtual void MouseOut()
	{
		if (buttonEnabled)
		{
			SwitchOutSprite(RestingSprite);
		}
	}
	#endregion
}

/// <summary>
/// A button that a release switches on or off; while on, it rests on its toggle sprites.
/// </summary>
public class ToggleButton : ButtonBase
{
	#region Data vars
	protected SpriteBase toggleSprite;
	protected SpriteBase mouseOverToggleSprite;
	protected bool toggledOn;
	#endregion

	protected override SpriteBase[] StateSprites
	{
		get { return new SpriteBase[] { normalSprite, mouseOverSprite, clickedSprite, disabledSprite, toggleSprite, mouseOverToggleSprite }; }
	}

	protected override SpriteBase RestingSprite
	{
		get { return toggledOn ? toggleSprite : normalSprite; }
	}

	protected override SpriteBase OverSprite
	{
		get { return toggledOn ? mouseOverToggleSprite : mouseOverSprite; }
	}

	public override void FireEvent(InputEventType _inputEvent)
	{
		if (_inputEvent == InputEventType.MouseRelease)
		{
			toggledOn = !toggledOn;
		}
		base.FireEvent(_inputEvent);
	}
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
