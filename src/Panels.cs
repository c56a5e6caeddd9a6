using UnityEngine;
using System.Collections.Generic;

public enum ImageAlign { left, right }

/// <summary>
/// The start-up screen's play panel, with the update button and its text.
/// </summary>
public class StartupPlayPanel : InfoPanelBase
{
	public static string DebugString = string.Empty;
	public string UpdateButtonText = string.Empty;
	public string UpdateURL = string.Empty;
	private PaperTextButton updateButton;

	void Awake()
	{
		UpdateButtonText = TextManager.getTextManager().GetText("System_Button_CheckUpdate");
		updateButton = PaperTextButton.CreateNew(6, 1, UpdateButtonText, 0);
		AddChild(updateButton);
		updateButton.AddEvent(InputEventType.MouseRelease, typeof(CheckForUpdateEvent), new object[] { });
	}

	public override void RefreshPanel()
	{
		updateButton.Text = UpdateButtonText;
	}
}

/// <summary>
/// The daily run's preparations, shown once a daily run is offered.
/// </summary>
public class DailyPreparationPanel : InfoPanelBase
{
	public static InfoPanelBase CreateNew()
	{
		DailyPreparationPanel panel = new GameObject("DailyPreparationPanel").AddComponent<DailyPreparationPanel>();
		panel.Visible = false;
		return panel;
	}
}

/// <summary>
/// Shows the master volume while it is on screen.
/// </summary>
public class VolumeStatusPanel : InfoPanelBase
{
	private static VolumeStatusPanel volumeStatusPanel;
	private TextMeshBase volumeText;

	public static bool Exists
	{
		get { return volumeStatusPanel != null; }
	}

	public static VolumeStatusPanel CreateNew()
	{
		if (!Exists)
		{
			volumeStatusPanel = new GameObject("VolumeStatusPanel").AddComponent<VolumeStatusPanel>();
			volumeStatusPanel.volumeText = volumeStatusPanel.AddText(string.Empty, Vector3.zero);
		}
		return volumeStatusPanel;
	}

	public override void RefreshPanel()
	{
		volumeText.Text = string.Format(TextManager.getTextManager().GetText("System_Volume"), Mathf.Floor(AudioListener.volume * 100));
	}
}

/// <summary>
/// Covers the screen while a scene loads.
/// </summary>
public class LoadingPanel : InfoPanelBase
{
	public static LoadingPanel CreateNew()
	{
		LoadingPanel panel = new GameObject("LoadingPanel").AddComponent<LoadingPanel>();
		panel.AddText(TextManager.getTextManager().GetText("System_Loading"), Vector3.zero);
		return panel;
	}
}

/// <summary>
/// A message with an image beside it and a row of buttons.
/// </summary>
public class ChoicePanel : InfoPanelBase
{
	public static ChoicePanel CreateNew(string _text, List<ButtonBase> _buttons, SpriteBase _image, ImageAlign _imageAlign, bool _modal)
	{
		ChoicePanel panel = new GameObject("ChoicePanel").AddComponent<ChoicePanel>();
		panel.AddChild(_image);
		panel.AddText(_text, new Vector3(_imageAlign == ImageAlign.left ? _image.Width : 0, 0, -0.1f));
		float x = 0;
		foreach (ButtonBase button in _buttons)
		{
			panel.AddChild(button);
			button.transform.localPosition = new Vector3(x, -2, -0.1f);
			x += button.Width;
		}
		return panel;
	}
}

/// <summary>
/// Asks to confirm: its button fires the event that it was given, built with the given arguments.
/// </summary>
public class ConfirmationPanel : InfoPanelBase
{
	public static ConfirmationPanel CreateNew(string _text, System.Type _eventType, object[] _params)
	{
		ConfirmationPanel panel = new GameObject("ConfirmationPanel").AddComponent<ConfirmationPanel>();
		panel.AddText(_text, Vector3.zero);
		PaperTextButton confirm = PaperTextButton.CreateNew(3, 1, TextManager.getTextManager().GetText("System_Button_OK"), 0);
		panel.AddChild(confirm);
		confirm.transform.localPosition = new Vector3(0, -2, -0.1f);
		confirm.AddEvent(InputEventType.MouseRelease, _eventType, _params);
		return panel;
	}
}

/// <summary>
/// A message in the toast manager's queue. It moves to the height that the manager gives it, and
/// acting on it dismisses it.
/// </summary>
public class ToastPanelBase : InfoPanelBase
{
	#region Data vars
	/// <summary>
	/// Units a toast moves per second.
	/// </summary>
	private const float Speed = 30.0f;
	private ToastManager manager;
	private float targetYPos;
	public int SortingBais;
	/// <summary>
	/// The panel that the toast belongs to, if any: at the front it sits on that panel's top edge.
	/// </summary>
	public InfoPanelBase InfoPanel;
	#endregion

	/// <summary>
	/// A toast showing the text, queued on the manager; it starts below the screen, where waiting
	/// toasts are parked.
	/// </summary>
	public static ToastPanelBase CreateNew(ToastManager _manager, string _text, int _sortingBias)
	{
		ToastPanelBase toast = new GameObject("Toast").AddComponent<ToastPanelBase>();
		toast.manager = _manager;
		toast.height = toast.AddText(_text, new Vector3(0, 0, -0.1f)).Height;
		toast.transform.position = new Vector3(0, -20, 0);
		toast.targetYPos = -20;
		toast.SortingBais = _sortingBias;
		_manager.AddToastToQueue(toast);
		return toast;
	}

	public override float TargetYPos
	{
		get { return targetYPos; }
	}

	public void SetTarget(float _targetYPos)
	{
		targetYPos = _targetYPos;
	}

	/// <summary>
	/// Dismisses the toast.
	/// </summary>
	public virtual void Action()
	{
		manager.RemoveToastFromQueue(this);
	}

	/// <summary>
	/// The toast goes at the end of the frame.
	/// </summary>
	public void SetToDestroy()
	{
		Destroy();
	}

	void Update()
	{
		Vector3 position = transform.position;
		float step = Speed * Time.deltaTime;
		position.y = Mathf.Abs(targetYPos - position.y) <= step ? targetYPos : position.y + (targetYPos > position.y ? step : -step);
		transform.position = position;
	}
}
