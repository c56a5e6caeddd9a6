/*
 * These tests load the startup scene and replace its StartupSystemHandler with a SystemHandler.
 * They then drive that handler with settings, login and logout events and check the results in
 * Carrier, PlayerPrefs, the loaded scene and the recorded events. Where the handler's work spans
 * frames, a test steps frames with Engine.RunFrame or RunUntil before it asserts.
 */
using UnityEngine;
using Xunit;

// Settings, account and navigation through SystemHandler, the settings handler of the other scenes.
public class SystemHandlerTests : GameTest
{
	public SystemHandlerTests()
	{
		Load("StartupScene");
		// The startup scene's own system handler is removed before SystemHandler is added, so the
		// assertions exercise SystemHandler alone.
		EventManager.RemoveHandler(EventManager.GetHandlerByType(typeof(StartupSystemHandler)));
		EventManager.AddHandler(new SystemHandler());
	}

	[Fact]
	public void SettingsChangeTheCarrierAndTheScreen()
	{
		// The button starts with empty text, so after VolumeCycleEvent its "Volume: 75%" must come
		// from the handler filling the text table's "Volume: {0}%" with the new master volume.
		PaperTextButton button = PaperTextButton.CreateNew(3, 1, string.Empty, 0);
		EventManager.AddHandler(new SelectionClickHandler());
		// Starting from RadialMenu lets ToggleSelectionModeEvent be seen switching to Classic,
		// which also leaves a ClickHandler registered.
		Carrier.AttackSelectMode = SelectModeEnum.RadialMenu;
		// Two close events in total are expected once every event has been handled.
		Recorder recorder = Recorder.Add(typeof(CloseRadialSelectionEvent), typeof(CloseSelectedPanelEvent));

		Handle(new ToggleDragModeEvent(DragModeEnum.Off), new ToggleInvertButtonEvent(EnemySelectEnum.Normal), new ToggleDeselectOnMoveEvent(true),
			new SetRadialMenuEnabledEvent(RadialModeEnum.Disabled), new SelectorOpacitySetEvent(0.5f), new FilterModeSetEvent(FilterModeEnum.Bilinear),
			new VolumeCycleEvent(button), new ScreenScaleEvent(2), new SetOnlineStatusEvent(true), new ToggleSelectionModeEvent());

		Assert.Equal(DragModeEnum.Off, Carrier.DragSelectMode);
		Assert.Equal(EnemySelectEnum.Normal, Carrier.EnemySelectButton);
		Assert.True(Carrier.DeselectOnMoveMode);
		Assert.Equal(RadialModeEnum.Disabled, Carrier.RadialMenuMode);
		Assert.Equal(0.5f, Carrier.SelectorOpacity);
		Assert.Equal(FilterMode.Bilinear, RenderManager.TextureFilter);
		Assert.Equal("Volume: 75%", button.Text);
		Assert.Equal(0.75f, Carrier.VolumeMaster);
		// A scale of 2 is expected to give a screen 1600 pixels wide.
		Assert.Equal(1600, Screen.width);
		Assert.True(Carrier.Online);
		Assert.Equal(SelectModeEnum.Classic, Carrier.AttackSelectMode);
		Assert.NotNull(EventManager.GetHandlerByType(typeof(ClickHandler)));
		Assert.Equal(2, recorder.events.Count);
	}

	[Fact]
	public void LoginWithoutAccountLoadsTheKingdom()
	{
		Recorder recorder = Recorder.Add(typeof(LoadKingdomStartEvent));

		// An empty email and password with no account need no server answer and fall back to the
		// "default" profile, while the waiting panel reads "Logging in...".
		Handle(new LoginAttemptEvent(string.Empty, string.Empty, false));

		Assert.Equal("default", ((LoadKingdomStartEvent)Assert.Single(recorder.events)).profileName);
		Assert.Equal("Logging in...", GameObject.Find("WaitingPanel").GetComponent<TextMesh>().text);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void FailedLoginOffersToReturnToStartUp(bool _shortAnswer)
	{
		// Both cases must end in the choice panel: no server answer at all, or an answer holding
		// only the valid token without the rest of the fields.
		if (_shortAnswer)
		{
			Server.Answer(md5.MD5("valid"));
		}
		Handle(new LoginAttemptEvent("hero@example.com", md5.MD5("secret"), false));
		// The email is stored as soon as the attempt is handled, before any answer arrives.
		Assert.Equal("hero@example.com", PlayerPrefs.GetString("dd_user_email"));

		// Frames are stepped until the panel appears; after OK is clicked, one more frame loads
		// StartupScene and removes the panel.
		RunUntil(() => GameObject.Find("ChoicePanel") != null);
		Scenes.Click("PaperTextButton OK");
		Engine.RunFrame();

		Assert.Equal("StartupScene", Application.loadedLevelName);
		Assert.Null(GameObject.Find("ChoicePanel"));
	}

	[Fact]
	public void LoginTakenElsewhereOffersToLogOut()
	{
		string pass = md5.MD5("secret");
		// The answer's space-separated fields are the valid token, the hash of email plus
		// password, two ip fields, then current, next and edition; after logging out, "next"
		// replaces the saved "_03" value.
		Server.Answer(md5.MD5("valid") + " " + md5.MD5("hero@example.com" + pass) + " ip1 ip2 current next edition");
		PlayerPrefs.SetString("dd_user_valid_01", pass);
		PlayerPrefs.SetString("dd_user_valid_03", "saved");

		Handle(new LoginAttemptEvent("hero@example.com", pass, false));
		RunUntil(() => GameObject.Find("ChoicePanel") != null);
		Scenes.Click("PaperTextButton Log out");
		Engine.RunFrame();

		Assert.False(PlayerPrefs.HasKey("dd_user_valid_01"));
		Assert.Equal("next", PlayerPrefs.GetString("dd_user_valid_03"));
	}

	[Fact]
	public void LogoutDropsTheCarrierAndRestarts()
	{
		PlayerPrefs.SetString("dd_user_valid_01", "p");
		Carrier.ProfileName = "other";

		// Logout deletes the stored password and resets the profile to "default"; after one frame
		// exactly one InfoCarrier exists.
		Handle(new LogoutGameEvent());
		Engine.RunFrame();

		Assert.False(PlayerPrefs.HasKey("dd_user_valid_01"));
		Assert.Equal("default", Carrier.ProfileName);
		Assert.Single(Engine.Objects, o => o.name == "InfoCarrier");
	}
}
