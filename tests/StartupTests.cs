/*
 * Checks the startup scene: saved logins and the login flow, settings that write to Carrier and
 * PlayerPrefs, volume and screen size, account links, scene switching, external links, update
 * checks and quitting. Most tests write PlayerPrefs first and load the startup scene so its
 * handlers are registered. They then send events through Handle, or use RunUntil to run frames
 * until StartupManager leaves a state. StartupManager.CurrentState reports where the flow stopped,
 * and Carrier holds the login, profile and settings that the tests read back.
 */
using System;
using UnityEngine;
using Xunit;

// Start-up, settings, account and navigation, through the start-up scene's handlers.
public class StartupTests : GameTest
{
	[Fact]
	public void StartWithoutSavedLoginEndsAtTheLoginScreen()
	{
		Load("StartupScene");

		// With no saved login, the flow stops at the login screen, the profile is the default one
		// and the carrier is marked online.
		Assert.Equal(StartupScreenStates.login, StartupManager.CurrentState);
		Assert.Equal("default", Carrier.ProfileName);
		Assert.True(Carrier.TestOnline);
		Assert.Equal("Profiles", MusicManager.GetMusicManager().Track);
		// Each of these handler types is registered once the startup scene is up.
		foreach (Type t in new[] { typeof(StartupSystemHandler), typeof(StartupSaveLoadHandler), typeof(StartupInterfaceHandler), typeof(DailyRunHandler),
			typeof(ToggleGroupHandler), typeof(MouseOverHandler), typeof(CodexHandler), typeof(MusicHandler), typeof(SoundHandler), typeof(CrashHandler) })
		{
			Assert.NotNull(EventManager.GetHandlerByType(t));
		}
	}

	[Fact]
	public void SavedLoginGoesToTheServerAndFailsToConnect()
	{
		PlayerPrefs.SetString("dd_user_email", "hero@example.com");
		PlayerPrefs.SetString("dd_user_valid_01", md5.MD5("secret"));
		// The stored verification doesn't match the name and password hash, so the login goes to
		// the server.
		PlayerPrefs.SetString("dd_user_valid_02", "stale");
		Load("StartupScene");
		Assert.Equal("hero@example.com", Carrier.username);

		// RunUntil runs frames until the state moves on from login_attempt; with no server, it
		// moves to a connection error.
		RunUntil(() => StartupManager.CurrentState != StartupScreenStates.login_attempt);

		Assert.Equal(StartupScreenStates.login_error_connection, StartupManager.CurrentState);

		// An answer too short to read is a connection error too; the login goes out encrypted.
		Server server = Server.Answer(md5.MD5("valid"));
		Handle(new LoginAttemptEvent("hero@example.com", md5.MD5("secret"), false));
		RunUntil(() => StartupManager.CurrentState != StartupScreenStates.login_attempt);
		Assert.Equal(StartupScreenStates.login_error_connection, StartupManager.CurrentState);
		Assert.Equal("https", server.asked.Scheme);
	}

	[Fact]
	public void SilentLoginWithoutServerLoadsTheProfile()
	{
		string pass = md5.MD5("secret");
		PlayerPrefs.SetString("dd_user_email", "hero@example.com");
		PlayerPrefs.SetString("dd_user_valid_01", pass);
		// This verification is the hash of the name followed by the password hash, and it is
		// accepted without a server.
		PlayerPrefs.SetString("dd_user_valid_02", md5.MD5("hero@example.com" + pass));
		PlayerPrefs.SetString(SaveData.PrefsKey("default"), new SaveData { KingdomGold = 250 }.ToString());
		Load("StartupScene", 1);

		// The profile comes from the PlayerPrefs entry for the default profile, and the state
		// stays at login_attempt while it loads.
		RunUntil(() => Carrier.SaveData != null);

		Assert.Equal(StartupScreenStates.login_attempt, StartupManager.CurrentState);
		Assert.Equal(250, Carrier.SaveData.KingdomGold);
	}

	[Fact]
	public void ForcedLoginPanelOnlyWhenAsked()
	{
		Load("StartupScene");
		Carrier.TestOnline = false;
		Recorder recorder = Recorder.Add(typeof(LoadProfileEvent));

		Handle(new LoginAttemptEvent(string.Empty, string.Empty, false));

		// Offline, an empty login loads the default profile once. No profile string was saved, so
		// the save data string stays empty.
		Assert.Equal("default", ((LoadProfileEvent)Assert.Single(recorder.events)).profileName);
		Assert.NotNull(Carrier.SaveData);
		Assert.Equal(string.Empty, Carrier.SaveDataString);
	}

	[Fact]
	public void DemoCarrierLogsInAsDemoOffline()
	{
		PlayerPrefs.SetString("dd_user_email", "demo");
		PlayerPrefs.SetString("dd_user_valid_01", "x");
		PlayerPrefs.SetString("dd_user_valid_02", "y");
		Load("StartupScene");
		// A saved name of demo is not taken as the username at load.
		Assert.Equal(string.Empty, Carrier.username);

		Carrier.DemoMode = true;
		Handle(new CheckSavedLoginEvent());

		// In demo mode the password hash is the hash of demo, and the verification hashes demo
		// together with that hash, the same form as a saved login. The carrier goes offline.
		Assert.Equal(md5.MD5("demo"), Carrier.passwordHash);
		Assert.Equal(md5.MD5("demo" + md5.MD5("demo")), Carrier.verificationHash);
		Assert.False(Carrier.TestOnline);
	}

	[Fact]
	public void SettingsChangeTheCarrier()
	{
		Load("StartupScene");

		Handle(new ToggleDragModeEvent(DragModeEnum.On), new ToggleInvertButtonEvent(EnemySelectEnum.Inverted),
			new ToggleDeselectOnMoveEvent(true), new SetRadialMenuEnabledEvent(RadialModeEnum.Enabled),
			new SelectorOpacitySetEvent(0.4f), new FilterModeSetEvent(FilterModeEnum.Point));

		// Each setting event writes its own carrier field, and the filter mode also changes the
		// texture filter that RenderManager uses.
		Assert.Equal(DragModeEnum.On, Carrier.DragSelectMode);
		Assert.Equal(EnemySelectEnum.Inverted, Carrier.EnemySelectButton);
		Assert.True(Carrier.DeselectOnMoveMode);
		Assert.Equal(RadialModeEnum.Enabled, Carrier.RadialMenuMode);
		Assert.Equal(0.4f, Carrier.SelectorOpacity);
		Assert.Equal(FilterModeEnum.Point, Carrier.FilterMode);
		Assert.Equal(FilterMode.Point, RenderManager.TextureFilter);
	}

	[Fact]
	public void SelectionModeSwapsTheClickHandler()
	{
		Load("StartupScene");
		EventManager.AddHandler(new ClickHandler());
		Recorder recorder = Recorder.Add(typeof(CloseRadialSelectionEvent));

		Handle(new ToggleSelectionModeEvent());
		// The first toggle switches to the radial menu and swaps ClickHandler for
		// SelectionClickHandler; the second toggle swaps them back.
		Assert.Equal(SelectModeEnum.RadialMenu, Carrier.AttackSelectMode);
		Assert.Null(EventManager.GetHandlerByType(typeof(ClickHandler)));
		Assert.NotNull(EventManager.GetHandlerByType(typeof(SelectionClickHandler)));

		Handle(new ToggleSelectionModeEvent());
		Assert.Equal(SelectModeEnum.Classic, Carrier.AttackSelectMode);
		Assert.NotNull(EventManager.GetHandlerByType(typeof(ClickHandler)));
		Assert.Null(EventManager.GetHandlerByType(typeof(SelectionClickHandler)));
		// Each toggle sends one CloseRadialSelectionEvent.
		Assert.Equal(2, recorder.events.Count);
	}

	[Fact]
	public void VolumeCyclesDownInQuartersThenMuteThenFull()
	{
		Load("StartupScene");
		PaperTextButton button = PaperTextButton.CreateNew(3, 1, string.Empty, 0);
		VolumeStatusPanel.CreateNew();
		// From full volume each cycle takes a quarter off, then mutes, then returns to 100%. The
		// listener and the carrier follow each step.
		string[] expected = { "Volume: 75%", "Volume: 50%", "Volume: 25%", "Volume: mute", "Volume: 100%" };
		float[] volumes = { 0.75f, 0.5f, 0.25f, 0f, 1f };

		for (int i = 0; i < expected.Length; i++)
		{
			Handle(new VolumeCycleEvent(button));
			Assert.Equal(expected[i], button.Text);
			Assert.Equal(volumes[i], AudioListener.volume);
			Assert.Equal(volumes[i], Carrier.VolumeMaster);
		}
		// The status panel ends on the final 100%.
		Assert.Equal("Volume: 100%", GameObject.Find("VolumeStatusPanel").transform.GetChild(0).GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ScreenScaleAndFullScreenAreSavedAndReadBack()
	{
		Load("StartupScene");

		Handle(new ScreenScaleEvent(1.5f));
		// A scale of 1.5 gives a window 1200 wide, so the base width is 800; the scale of 0.5 set
		// later gives 400.
		Assert.Equal(1200, Screen.width);
		Assert.False(Screen.fullScreen);
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("resMultiplier", 0));

		// Full screen goes to 1920 wide, and turning it off returns to the 800 window. The choice
		// is saved as 1 or 0.
		Handle(new FullscreenToggleEvent());
		Assert.True(Screen.fullScreen);
		Assert.Equal(1920, Screen.width);
		Assert.Equal(1, PlayerPrefs.GetInt("fullscreen", 0));

		Handle(new FullscreenToggleEvent());
		Assert.False(Screen.fullScreen);
		Assert.Equal(800, Screen.width);
		Assert.Equal(0, PlayerPrefs.GetInt("fullscreen", 1));

		// A new start goes full screen, then back to the saved window.
		Load("StartupScene");
		Assert.False(Screen.fullScreen);
		Assert.Equal(800, Screen.width);

		// A new start reads the saved scale back.
		PlayerPrefs.SetFloat("resMultiplier", 0.5f);
		Load("StartupScene");
		Assert.Equal(400, Screen.width);
	}

	[Fact]
	public void SavedLoginIsStoredLoggedOutAndLinksNeedAConnection()
	{
		Load("StartupScene");

		// Saving with the hash of special turns SpecialEdition on at the next saved-login check.
		Handle(new SetSavedLoginEvent("hero@example.com", "p", "v", md5.MD5("special")));
		Handle(new CheckSavedLoginEvent());
		Assert.Equal("hero@example.com", Carrier.username);
		Assert.Equal("v", Carrier.verificationHash);
		Assert.True(Carrier.SpecialEdition);
		Assert.True(Carrier.TestOnline);

		Handle(new LogoutGameEvent());
		// Logging out deletes the saved login, clears the name and returns to the entry screen.
		Assert.False(PlayerPrefs.HasKey("dd_user_valid_01"));
		Assert.Equal(string.Empty, Carrier.username);
		Assert.Equal(StartupScreenStates.entry, StartupManager.CurrentState);

		Handle(new LinkAndroidAttemptEvent());
		Assert.Equal(StartupScreenStates.link_error_notConnected, StartupManager.CurrentState);
		// The state is set back between the attempts, so the second error comes from the iOS link.
		StartupManager.SetState(StartupScreenStates.entry);
		Handle(new LinkIOSAttemptEvent());
		Assert.Equal(StartupScreenStates.link_error_notConnected, StartupManager.CurrentState);
	}

	[Fact]
	public void GooglePlayControllerStoresTheIdOnlyOnSuccess()
	{
		Load("StartupScene");
		GooglePlayController controller = GameObject.Find("GooglePlayController").GetComponent<GooglePlayController>();
		Assert.False(PlayerPrefs.HasKey("dd_user_googleID"));

		SA_Singleton<GooglePlayManager>.instance.player = new GooglePlayer { playerId = "g42" };
		typeof(GooglePlayController).GetMethod("ActionConnectionResultReceived", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.Invoke(controller, new object[] { new GooglePlayConnectionResult(true) });

		Assert.Equal("g42", PlayerPrefs.GetString("dd_user_googleID"));
		// The id is stored together with a hash built from it.
		Assert.Equal(md5.MD5("g42DDg42"), PlayerPrefs.GetString("dd_user_valid_07"));
	}

	[Fact]
	public void SwitchSceneShowsLoadingAndLoadsOnce()
	{
		Load("StartupScene");
		Carrier.ProfileName = "kept";
		SwitchSceneEvent switchEvent = new SwitchSceneEvent("StartupScene") { destroyInfoCarrier = true };

		EventManager.AddEvent(switchEvent);
		// Both switches are queued in one frame and only the first loads, so the scene is still
		// the startup scene. Its destroyInfoCarrier flag resets the profile to default.
		EventManager.AddEvent(new SwitchSceneEvent("Elsewhere"));
		Engine.RunFrame();

		Assert.Equal("StartupScene", Application.loadedLevelName);
		// The loading panel is gone once the switch has finished.
		Assert.Null(GameObject.Find("LoadingPanel"));
		Assert.Equal("default", Carrier.ProfileName);
	}

	[Fact]
	public void LinksLeaveFullScreenFirst()
	{
		Load("StartupScene");
		Screen.fullScreen = true;
		Recorder recorder = Recorder.Add(typeof(FullscreenToggleEvent));

		Handle(new UIOpenExternalLinkEvent("https://example.com/a"));
		// Leaving full screen sends one FullscreenToggleEvent before the link opens.
		Assert.Single(recorder.events);
		Assert.Equal("https://example.com/a", Application.openedURLs[0]);
		Assert.False(Screen.fullScreen);

		Handle(new UIOpenFolderEvent(), new FindSoundTrackEvent());
		// Now that the game is windowed, the folder and soundtrack links add no toggle, and the
		// soundtrack link is the second URL opened.
		Assert.Single(recorder.events);
		Assert.Contains("soundtrack", Application.openedURLs[1]);
	}

	[Fact]
	public void UpdateCheckShowsItsStatusOnThePlayPanel()
	{
		Load("StartupScene");
		StartupPlayPanel panel = GameObject.Find("PlayPanel").GetComponent<StartupPlayPanel>();

		Handle(new CheckForUpdateEvent());
		Assert.Equal("Checking for updates...", panel.UpdateButtonText);
		RunUntil(() => panel.UpdateButtonText != "Checking for updates...");
		// With no update available, the button ends on No update found.
		Assert.Equal("No update found", panel.UpdateButtonText);

		// A two-line status uses its second line as the update link and adds an Update available!
		// button.
		Handle(new UIShowUpdateStatusEvent("New version\nhttps://example.com/get"));
		Assert.Equal("https://example.com/get", panel.UpdateURL);
		Assert.NotNull(GameObject.Find("PaperTextButton Update available!"));
	}

	[Fact]
	public void QuitAndCleanCarrier()
	{
		Load("StartupScene");
		Carrier.CodexEntries = new System.Collections.Generic.List<string> { "x" };

		// Cleaning removes the codex entries from the carrier, and quitting asks the application
		// to quit.
		Handle(new CleanInfoCarrierEvent(), new QuitGameEvent());

		Assert.Null(Carrier.CodexEntries);
		Assert.True(Application.quitRequested);
	}
}
