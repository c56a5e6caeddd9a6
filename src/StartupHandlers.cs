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

public class MouseOverHandler : GameEventHandler
{
	public MouseOverHandler() : base(10)
	{
	}
}

public class CodexHandler : GameEventHandler
{
	public CodexHandler() : base(10)
	{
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
