using UnityEngine;

/// <summary>
/// Loads a profile's save into the info carrier; a profile with no save starts a new one.
/// </summary>
public class StartupSaveLoadHandler : GameEventHandler
{
	public StartupSaveLoadHandler() : base(5)
	{
		typeList.Add(typeof(LoadProfileEvent));
	}

	public virtual void ProcessGameEvent(LoadProfileEvent _event)
	{
		SaveData.Load(_event.profileName);
		Debug.Log("Profile loaded: " + _event.profileName);
	}
}

/// <summary>
/// Shows and hides the start-up screen's waiting text.
/// </summary>
public class StartupInterfaceHandler : GameEventHandler
{
	private TextMeshBase waitingText;

	public StartupInterfaceHandler() : base(10)
	{
		typeList.Add(typeof(UIUpdateWaitingPanelEvent));
		typeList.Add(typeof(UIHideWaitingPanelEvent));
	}

	public virtual void ProcessGameEvent(UIUpdateWaitingPanelEvent _event)
	{
		if (waitingText == null)
		{
			waitingText = TextMeshBase.CreateNew("fonts/Arial 20");
			waitingText.name = "WaitingPanel";
		}
		waitingText.Text = _event.text;
		waitingText.Visible = true;
	}

	public virtual void ProcessGameEvent(UIHideWaitingPanelEvent _event)
	{
		if (waitingText != null)
		{
			waitingText.Visible = false;
		}
	}
}

/// <summary>
/// No daily-run server is reached here, so no daily run is offered.
/// </summary>
public class DailyRunHandler : GameEventHandler
{
	public DailyRunHandler() : base(10)
	{
		typeList.Add(typeof(CheckDailyRunEvent));
	}

	public virtual void ProcessGameEvent(CheckDailyRunEvent _event)
	{
		InfoCarrier.GetInfoCarrier().DailyDungeon = false;
	}
}

/// <summary>
/// Shows the text that EventManager.ShowCrashPanel is given.
/// </summary>
public class CrashHandler : GameEventHandler
{
	public CrashHandler() : base(0)
	{
	}

	public void ShowCrashPanel(string _text)
	{
		TextMeshBase crashText = TextMeshBase.CreateNew("fonts/Arial 20");
		crashText.name = "CrashPanel";
		crashText.Text = _text;
	}
}

public class ToggleGroupHandler : GameEventHandler
{
	public ToggleGroupHandler() : base(10)
	{
	}
}

/// <summary>
/// The mouse-over display: the tooltip of the pointed-at button, and the previews of what the
/// pointed-at action would do, kept until the mouse leaves.
/// </summary>
public class MouseOverHandler : GameEventHandler
{
	private TextMeshBase tooltipText;
	private InfoPanelBase windowTooltip;

	public MouseOverHandler() : base(10)
	{
		typeList.Add(typeof(SimulateNextFireballEvent));
		typeList.Add(typeof(UIProcessAttackInfoEvent));
		typeList.Add(typeof(ShowWindowTooltipEvent));
		typeList.Add(typeof(ShowMouseOverButtonEvent));
		typeList.Add(typeof(HideMouseOverButtonEvent));
		typeList.Add(typeof(UIHideLoadingPanelEvent));
	}

	/// <summary>
	/// A scene that has loaded takes away the loading cover, if one is shown.
	/// </summary>
	public virtual void ProcessGameEvent(UIHideLoadingPanelEvent _event)
	{
		GameObject loadingPanel = GameObject.Find("LoadingPanel");
		if (loadingPanel != null)
		{
			Object.Destroy(loadingPanel);
		}
	}

	public virtual void ProcessGameEvent(ShowWindowTooltipEvent _event)
	{
		windowTooltip = _event.windowTooltip;
		ShowAbove(windowTooltip, _event.button);
	}

	public virtual void ProcessGameEvent(ShowMouseOverButtonEvent _event)
	{
		if (tooltipText == null)
		{
			tooltipText = TextMeshBase.CreateNew("fonts/Arial 20");
			tooltipText.name = "Tooltip";
		}
		tooltipText.Text = _event.text;
		ShowAbove(tooltipText, _event.button);
	}

	public virtual void ProcessGameEvent(HideMouseOverButtonEvent _event)
	{
		if (tooltipText != null)
		{
			tooltipText.Visible = false;
		}
		if (windowTooltip != null)
		{
			windowTooltip.Visible = false;
		}
		EventManager.SimulatedEvents.Clear();
	}

	public virtual void ProcessGameEvent(SimulateNextFireballEvent _event)
	{
		EventManager.AddSimulatedEvent(_event);
	}

	public virtual void ProcessGameEvent(UIProcessAttackInfoEvent _event)
	{
		EventManager.AddSimulatedEvent(_event);
	}

	/// <summary>
	/// Shows the tooltip on top of the button's upper edge, in front of it.
	/// </summary>
	private void ShowAbove(DDGameObject _tooltip, ButtonBase _button)
	{
		_tooltip.transform.position = _button.transform.position + new Vector3(0, _button.Height, -1);
		_tooltip.Visible = true;
	}
}

/// <summary>
/// Adds the codex entries that the hero meets; an entry met for the first time is also new.
/// </summary>
public class CodexHandler : GameEventHandler
{
	public CodexHandler() : base(10)
	{
		typeList.Add(typeof(CodexAddGlyphEntryEvent));
	}

	public virtual void ProcessGameEvent(CodexAddGlyphEntryEvent _event)
	{
		InfoCarrier carrier = InfoCarrier.GetInfoCarrier();
		carrier.CodexEntries = carrier.CodexEntries ?? new System.Collections.Generic.List<string>();
		carrier.CodexEntriesNew = carrier.CodexEntriesNew ?? new System.Collections.Generic.List<string>();
		if (!carrier.CodexEntries.Contains(_event.entry))
		{
			carrier.CodexEntries.Add(_event.entry);
			carrier.CodexEntriesNew.Add(_event.entry);
		}
	}
}

/// <summary>
/// The click handler of the classic select mode.
/// </summary>
public class ClickHandler : GameEventHandler
{
	public ClickHandler() : base(10)
	{
	}
}

/// <summary>
/// The click handler of the radial-menu select mode.
/// </summary>
public class SelectionClickHandler : GameEventHandler
{
	public SelectionClickHandler() : base(10)
	{
	}
}
