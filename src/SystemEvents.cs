/*
 * Event types for settings, account, start-up and scene changes; each holds its constructor
 * arguments in public fields, and many carry none, the type alone being the message. Handlers
 * subscribe by type: LoadProfileEvent reaches StartupSaveLoadHandler, the waiting-panel events
 * reach StartupInterfaceHandler and CheckDailyRunEvent reaches DailyRunHandler.
 */
using UnityEngine;

// Events of the settings, the account, the start-up screen and scene changes.

#region Settings
public class ToggleDragModeEvent : GameEvent
{
	public DragModeEnum dragMode;
	public ToggleDragModeEvent(DragModeEnum _dragMode) { dragMode = _dragMode; }
}

public class ToggleInvertButtonEvent : GameEvent
{
	public EnemySelectEnum buttonMode;
	public ToggleInvertButtonEvent(EnemySelectEnum _buttonMode) { buttonMode = _buttonMode; }
}

public class ToggleSelectionModeEvent : GameEvent
{
}

public class ToggleDeselectOnMoveEvent : GameEvent
{
	public bool deselectOnMove;
	public ToggleDeselectOnMoveEvent(bool _deselectOnMove) { deselectOnMove = _deselectOnMove; }
}

public class SetRadialMenuEnabledEvent : GameEvent
{
	public RadialModeEnum mode;
	public SetRadialMenuEnabledEvent(RadialModeEnum _mode) { mode = _mode; }
}

public class VolumeCycleEvent : GameEvent
{
	public PaperTextButton button;
	public VolumeCycleEvent(PaperTextButton _button) { button = _button; }
}

public class VolumeSetEvent : GameEvent
{
	public float volume;
	public VolumeSetEvent(float _volume) { volume = _volume; }
}

public class SelectorOpacitySetEvent : GameEvent
{
	public float opacity;
	public SelectorOpacitySetEvent(float _opacity) { opacity = _opacity; }
}

public class FilterModeSetEvent : GameEvent
{
	public FilterModeEnum filter;
	public FilterModeSetEvent(FilterModeEnum _filter) { filter = _filter; }
}

public class ScreenScaleEvent : GameEvent
{
	public float ratio;
	public ScreenScaleEvent(float _ratio) { ratio = _ratio; }
}

public class FullscreenToggleEvent : GameEvent
{
}

public class CloseRadialSelectionEvent : GameEvent
{
}

public class CloseSelectedPanelEvent : GameEvent
{
}
#endregion

#region Account
public class CheckSavedLoginEvent : GameEvent
{
}

/// <summary>
/// The constructor leaves newGame false; a sender must assign it after construction.
/// </summary>
public class LoginAttemptEvent : GameEvent
{
	public string username;
	public string passworHash;
	public bool forceLoginPanel;
	public bool newGame;

	public LoginAttemptEvent(string _username, string _passwordHash, bool _forceLoginPanel)
	{
		username = _username;
		passworHash = _passwordHash;
		forceLoginPanel = _forceLoginPanel;
	}
}

public class SetSavedLoginEvent : GameEvent
{
	public string username;
	public string passworHash;
	public string verificationHash;
	public string editionHash;

	public SetSavedLoginEvent(string _username, string _passwordHash, string _verificationHash, string _editionHash)
	{
		username = _username;
		passworHash = _passwordHash;
		verificationHash = _verificationHash;
		editionHash = _editionHash;
	}
}

public class LogoutGameEvent : GameEvent
{
}

public class SetOnlineStatusEvent : GameEvent
{
	public bool onlineStatus;
	public SetOnlineStatusEvent(bool _onlineStatus) { onlineStatus = _onlineStatus; }
}

public class LinkAndroidAttemptEvent : GameEvent
{
}

public class LinkIOSAttemptEvent : GameEvent
{
}

/// <summary>
/// SaveData.Load stores the profile under the preference key "dd_profile_" plus this name, so
/// profile "main" reads "dd_profile_main"; an empty stored string gives a fresh SaveData.
/// </summary>
public class LoadProfileEvent : GameEvent
{
	public string profileName;
	public LoadProfileEvent(string _profileName) { profileName = _profileName; }
}

public class LoadKingdomStartEvent : GameEvent
{
	public string profileName;
	public LoadKingdomStartEvent(string _profileName) { profileName = _profileName; }
}

/// <summary>
/// DailyRunHandler sets InfoCarrier.DailyDungeon to false whatever showPanel and startRun hold.
/// </summary>
public class CheckDailyRunEvent : GameEvent
{
	public bool showPanel;
	public bool startRun;

	public CheckDailyRunEvent(bool _showPanel, bool _startRun)
	{
		showPanel = _showPanel;
		startRun = _startRun;
	}
}

public class SaveStatEvent : GameEvent
{
	public string statName;
	public string statValue;

	public SaveStatEvent(string _statName, string _statValue)
	{
		statName = _statName;
		statValue = _statValue;
	}
}
#endregion

#region Navigation
/// <summary>
/// The constructor leaves destroyInfoCarrier false; a sender must assign it after construction.
/// </summary>
public class SwitchSceneEvent : GameEvent
{
	public string sceneName;
	public bool destroyInfoCarrier;
	public SwitchSceneEvent(string _sceneName) { sceneName = _sceneName; }
}

public class QuitGameEvent : GameEvent
{
}

public class FindSoundTrackEvent : GameEvent
{
}

public class UIOpenExternalLinkEvent : GameEvent
{
	public string url;
	public UIOpenExternalLinkEvent(string _url) { url = _url; }
}

public class UIOpenFolderEvent : GameEvent
{
}

public class CheckForUpdateEvent : GameEvent
{
}

public class UIShowUpdateStatusEvent : GameEvent
{
	public string updateText;
	public UIShowUpdateStatusEvent(string _updateText) { updateText = _updateText; }
}

public class CleanInfoCarrierEvent : GameEvent
{
}

/// <summary>
/// StartupInterfaceHandler makes the waiting text on the first such event and reuses it after,
/// replacing its text and showing it; a hide event before any update finds no text and does
/// nothing.
/// </summary>
public class UIUpdateWaitingPanelEvent : GameEvent
{
	public string text;
	public UIUpdateWaitingPanelEvent(string _text) { text = _text; }
}

public class UIHideWaitingPanelEvent : GameEvent
{
}

public class MusicReturnToProfilesEvent : GameEvent
{
}

/// <summary>
/// All four values are kept as given; direction and distance are not recomputed from the two
/// positions.
/// </summary>
public class TouchSwipeEvent : GameEvent
{
	public Vector2 direction;
	public float distance;
	public Vector2 startPosition;
	public Vector2 endPosition;

	public TouchSwipeEvent(Vector2 _direction, float _distance, Vector2 _startPosition, Vector2 _endPosition)
	{
		direction = _direction;
		distance = _distance;
		startPosition = _startPosition;
		endPosition = _endPosition;
	}
}
#endregion
