/*
 * Applies system-level settings and actions raised as game events: input and selection modes,
 * volume, resolution and fullscreen, scene changes, quitting, logout, saved credentials and the
 * online login. Most handlers write a value into the InfoCarrier singleton, and some also persist
 * it to PlayerPrefs, reporting a failed save through the crash panel. A login attempt starts the
 * WWWLogin coroutine on the InfoCarrier object. That coroutine posts the credentials, waits for
 * the server reply, and then either stores the session and queues the kingdom start or shows an
 * error panel. Several handlers queue further events instead of acting directly, such as
 * VolumeCycleEvent queuing VolumeSetEvent.
 */
using UnityEngine;
using System;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class SystemHandler : GameEventHandler
{
	/// <summary>
	/// Set by the first SwitchSceneEvent so that repeated requests do not start a second
	/// asynchronous load; this handler never clears it.
	/// </summary>
	public bool switchInitiated;
	
	public SystemHandler() : base((int)EVENT_ORDER.EventHandlerSystem) {
		typeList.Add(typeof(ToggleDragModeEvent));
		typeList.Add(typeof(ToggleInvertButtonEvent));
		typeList.Add(typeof(ToggleSelectionModeEvent));
        typeList.Add(typeof(ToggleDeselectOnMoveEvent));
		typeList.Add(typeof(VolumeCycleEvent));
		typeList.Add(typeof(VolumeSetEvent));
		typeList.Add(typeof(SelectorOpacitySetEvent));
		typeList.Add(typeof(FilterModeSetEvent));
		typeList.Add(typeof(ScreenScaleEvent));
		typeList.Add(typeof(FullscreenToggleEvent));
		typeList.Add(typeof(QuitGameEvent));
		typeList.Add(typeof(LogoutGameEvent));
		typeList.Add(typeof(SetSavedLoginEvent));
		typeList.Add(typeof(LoginAttemptEvent));
		typeList.Add(typeof(FindSoundTrackEvent));
		typeList.Add(typeof(SwitchSceneEvent));
		typeList.Add(typeof(SetOnlineStatusEvent));
		typeList.Add(typeof(UIOpenExternalLinkEvent));
		typeList.Add(typeof(UIOpenFolderEvent));
		typeList.Add(typeof(SetRadialMenuEnabledEvent));
	}
	public virtual void ProcessGameEvent(SetRadialMenuEnabledEvent _event){
		InfoCarrier.GetInfoCarrier().RadialMenuMode = _event.mode;
	}
	public virtual void ProcessGameEvent(ToggleDragModeEvent _event) {
		InfoCarrier.GetInfoCarrier().DragSelectMode = _event.dragMode;
	}
	
	public virtual void ProcessGameEvent(ToggleInvertButtonEvent _event) {
		InfoCarrier.GetInfoCarrier().EnemySelectButton = _event.buttonMode;
	}
    public virtual void ProcessGameEvent(ToggleDeselectOnMoveEvent _event) {
        InfoCarrier.GetInfoCarrier().DeselectOnMoveMode = _event.deselectOnMove;
        Debug.Log("Do what on move?: " + InfoCarrier.GetInfoCarrier().DeselectOnMoveMode.ToString());
    }

	/// <summary>
	/// Flips between Classic and RadialMenu selection and swaps the click handler to match:
	/// ClickHandler goes with Classic and SelectionClickHandler with RadialMenu. The swap happens
	/// only if the outgoing handler is currently registered, so the mode can change with no handler
	/// change. Close events for the radial selection and the selected panel are queued in either
	/// case.
	/// </summary>
	public virtual void ProcessGameEvent(ToggleSelectionModeEvent _event) {
		InfoCarrier _carrier = InfoCarrier.GetInfoCarrier();
		if(_carrier.AttackSelectMode == SelectModeEnum.Classic) {
			_carrier.AttackSelectMode = SelectModeEnum.RadialMenu;
			if(EventManager.GetHandlerByType(typeof(ClickHandler)) != null) {
				EventManager.RemoveHandler(EventManager.GetHandlerByType(typeof(ClickHandler)));
				EventManager.AddHandler(new SelectionClickHandler());
			}
		} else {
			_carrier.AttackSelectMode = SelectModeEnum.Classic;
			if(EventManager.GetHandlerByType(typeof(SelectionClickHandler)) != null) {
				EventManager.RemoveHandler(EventManager.GetHandlerByType(typeof(SelectionClickHandler)));
				EventManager.AddHandler(new ClickHandler());
			}
		}
		EventManager.AddEvent(new CloseRadialSelectionEvent());
		EventManager.AddEvent(new CloseSelectedPanelEvent());
	}
	
	/// <summary>
	/// Steps the master volume down by a quarter and wraps to full. At 1 it becomes 0.75 and the
	/// button reads 75. At 0.25 it becomes 0 and the button shows the mute text. At 0 it drops to
	/// -0.25 and wraps back to 1. The new level is applied through a queued VolumeSetEvent, not set
	/// here.
	/// </summary>
	public virtual void ProcessGameEvent(VolumeCycleEvent _event) {
		float volume = AudioListener.volume;
		volume -= 0.25f;
		if(volume < 0) {
			volume = 1;
		}
		if(volume > 0) {
			_event.button.Text = string.Format(TextManager.getTextManager().GetText("System_Volume"), Mathf.Floor(volume*100));
		} else {
			_event.button.Text = TextManager.getTextManager().GetText("System_Volume_mute"); 
		}
		EventManager.AddEvent(new VolumeSetEvent(volume));
	}
	
	/// <summary>
	/// Applies the level to the audio listener and stores it in InfoCarrier; the status panel is
	/// refreshed only when one already exists.
	/// </summary>
	public virtual void ProcessGameEvent(VolumeSetEvent _event) {
		AudioListener.volume = _event.volume;
		InfoCarrier.GetInfoCarrier().VolumeMaster = _event.volume;
        if (VolumeStatusPanel.Exists)
        {
            VolumeStatusPanel.CreateNew().RefreshPanel();
        }
	}
	
	public virtual void ProcessGameEvent(SelectorOpacitySetEvent _event) {
		InfoCarrier.GetInfoCarrier().SelectorOpacity = _event.opacity;
	}
	
	public virtual void ProcessGameEvent(FilterModeSetEvent _event) {
		InfoCarrier.GetInfoCarrier().FilterMode = _event.filter;
		RenderManager.SetRenderScaling(_event.filter);
	}
	/// <summary>
	/// The guard lets only the first request start a load, and the loading panel is created before
	/// the asynchronous load begins.
	/// </summary>
	public virtual void ProcessGameEvent(SwitchSceneEvent _event) {
		if(!switchInitiated){
			switchInitiated = true;
			//Display loading screen.
			LoadingPanel.CreateNew();
			Application.LoadLevelAsync(_event.sceneName);
		}
	}
	
	
	/// <summary>
	/// Sizes a window as a multiple of 800x600, rounding each side, so a ratio of 1.5 gives
	/// 1200x900. The multiplier is saved and the fullscreen preference set to 0, matching the
	/// windowed mode set here.
	/// </summary>
	public virtual void ProcessGameEvent(ScreenScaleEvent _event) {
		Screen.SetResolution(Mathf.RoundToInt(800 * _event.ratio), Mathf.RoundToInt(600 * _event.ratio), false);
		try
		{
			PlayerPrefs.SetFloat("resMultiplier", _event.ratio);
			PlayerPrefs.SetInt("fullscreen", 0);
		}
		catch(PlayerPrefsException exc)
		{
			EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + exc.ToString());
		}
		
	}
	/// <summary>
	/// Toggles between a windowed 800x600 and fullscreen, saving the fullscreen flag and resetting
	/// the saved multiplier to 0 in both directions.
	/// </summary>
	public virtual void ProcessGameEvent(FullscreenToggleEvent _event){
		if(Screen.fullScreen){
			Screen.SetResolution(800,600,false);
			try
			{
				PlayerPrefs.SetInt("fullscreen", 0);
				PlayerPrefs.SetFloat("resMultiplier", 0f);
			}
			catch(PlayerPrefsException exc)
			{
				EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + exc.ToString());
			}		
		}else{
			// Compares the display's aspect ratio with 4:3. A 1920x1080 display gives about 1.78
			// and goes fullscreen at its native size, while 1280x1024 gives 1.25 and falls back to
			// 800x600 fullscreen.
			float currentRatio = ((float)Screen.currentResolution.width/Screen.currentResolution.height);
			float targetRatio = 4.0f / 3.0f;
			if(currentRatio < targetRatio){
				Screen.SetResolution(800,600,true);
			}else{
				Screen.SetResolution(Screen.currentResolution.width,Screen.currentResolution.height,true);
			}
			try
			{
				PlayerPrefs.SetInt("fullscreen", 1);
				PlayerPrefs.SetFloat("resMultiplier", 0f);
			}
			catch(PlayerPrefsException exc)
			{
				EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + exc.ToString());
			}
		}
		
		Screen.SetResolution(Screen.width, Screen.height, Screen.fullScreen);
   }
	
	public virtual void ProcessGameEvent(QuitGameEvent _event) {
		Application.Quit();
	}
	
	/// <summary>
	/// Deletes the two saved hash keys but keeps the saved email, destroys the InfoCarrier object
	/// along with the settings and session held on it, and reloads the startup scene.
	/// </summary>
	public virtual void ProcessGameEvent(LogoutGameEvent _event) {
		PlayerPrefs.DeleteKey("dd_user_valid_01");
		PlayerPrefs.DeleteKey("dd_user_valid_02");

		UnityEngine.Object.Destroy(InfoCarrier.GetInfoCarrier().gameObject);

		Application.LoadLevel("StartupScene");
	}
	

	
	public virtual void ProcessGameEvent(FindSoundTrackEvent _event) {
		bool did_thing_work = false;
		if(!did_thing_work) {
			Application.OpenURL("https://soundtrack.example/album/desktop-dungeons-original-soundtrack");
		}
	}


	/// <summary>
	/// If a write fails part way, the keys written before it stay saved and the crash panel is
	/// shown.
	/// </summary>
	public virtual void ProcessGameEvent(SetSavedLoginEvent _event) {
    	try{
		PlayerPrefs.SetString("dd_user_email", _event.username);
		PlayerPrefs.SetString("dd_user_valid_01", _event.passworHash);
		PlayerPrefs.SetString("dd_user_valid_02", _event.verificationHash);
			PlayerPrefs.SetString("dd_user_edition", _event.editionHash);
		}catch(PlayerPrefsException exc){
			EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + exc.ToString());
		}
	}
	
	/// <summary>
	/// Shows the waiting panel, then takes one of three paths. An empty email or password skips the
	/// server and loads the kingdom at once. If the stored verification hash equals md5.MD5 of
	/// email plus password hash, the kingdom loads at once and a silent login runs in the
	/// background. Otherwise a full login runs and the kingdom loads only if it succeeds. IsNewGame
	/// is cleared on every path, after the coroutine starts but before it finishes.
	/// </summary>
	public virtual void ProcessGameEvent(LoginAttemptEvent _event) {
		if(!InfoCarrier.GetInfoCarrier().DemoMode){
			EventManager.AddEvent(new UIUpdateWaitingPanelEvent(TextManager.getTextManager().GetText("System_LoggingIn")));
		}else{
			EventManager.AddEvent(new UIUpdateWaitingPanelEvent("Loading..."));
		}
		
		if(_event.username != string.Empty && _event.passworHash != string.Empty) {
			try
			{
			PlayerPrefs.SetString("dd_user_email", _event.username);
			}
			catch(PlayerPrefsException exc)
			{
				EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + exc.ToString());
			}
			if(InfoCarrier.GetInfoCarrier().verificationHash != md5.MD5(_event.username + _event.passworHash)) {
				InfoCarrier.GetInfoCarrier().StartCoroutine(WWWLogin(_event.username, _event.passworHash, _event.newGame, false));
			} else {
				InfoCarrier.GetInfoCarrier().StartCoroutine(WWWLogin(_event.username, _event.passworHash, _event.newGame, true));
				EventManager.AddEvent(new LoadKingdomStartEvent(InfoCarrier.GetInfoCarrier().ProfileName));
			}
		} else {
			EventManager.AddEvent(new LoadKingdomStartEvent(InfoCarrier.GetInfoCarrier().ProfileName));
		}
		
		InfoCarrier.GetInfoCarrier().IsNewGame = false;
	}
	
	/// <summary>
	/// Posts the credentials, and a Google Play ID when one is available, to the login server and
	/// then polls for the reply. A silent login suppresses the panels for connection failures and
	/// rejected credentials, but not the panel shown when another session is active.
	/// </summary>
	private IEnumerator WWWLogin(string _user, string _pass, bool newGame, bool _silentLogin)
	{
		WWWForm loginform = new WWWForm();
		loginform.AddField("user", _user);
		loginform.AddField("pass", _pass);
		//Google Play login
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
			string googleID = SA_Singleton<GooglePlayManager>.instance.player.playerId;
			loginform.AddField("googleID", googleID);
			try
			{
				PlayerPrefs.SetString("dd_user_googleID", googleID);
				PlayerPrefs.SetString("dd_user_valid_07", md5.MD5(googleID + "DD" + googleID));
			}
			catch(PlayerPrefsException exc)
			{
				EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + exc.ToString());
			}
		}else{
			if(PlayerPrefs.HasKey("dd_user_googleID") && PlayerPrefs.HasKey("dd_user_valid_07")){
				string googleID = PlayerPrefs.GetString("dd_user_googleID");
				if(PlayerPrefs.GetString("dd_user_valid_07") == md5.MD5(googleID + "DD" + googleID)){
					loginform.AddField("googleID", googleID);
				}
			}
		}

		// A fresh GUID is appended to the query string, so each request URL differs.
		string url = "https://www.login-server.example/login.php?junkData=";
		url = url + Guid.NewGuid().ToString();

		WWW webConnection = new WWW(url, loginform);
		
		// Polls every 0.2 seconds for about 10 seconds, roughly 50 checks. Setting counter to 25
		// once the request is done ends the loop after that pass.
		float counter = 0;
		
		while(counter < 10) {
			yield return new WaitForSeconds(0.2f);
			counter += 0.2f;
			if(webConnection.isDone) {
				counter = 25;
				// The reply is split on spaces with empty pieces dropped; a transport error or
				// fewer than seven pieces counts as a connection failure.
				string[] loginStrings = webConnection.text.Split(new string[]{" "} , StringSplitOptions.RemoveEmptyEntries);
				if(webConnection.error != null || loginStrings.Length < 7) {
					if(!_silentLogin){
						List<ButtonBase> buttonList = new List<ButtonBase>();
						
						SpriteBase errorSprite = SpriteLoader.GetSpriteLoader().CreateSprite("textures/Error", 64, 64,  2.133333333333f, 2.133333333333f);
						errorSprite.Visible = false;
						PaperTextButton retryButton = PaperTextButton.CreateNew(3, 1, TextManager.getTextManager().GetText("System_Button_OK"), 0);
						retryButton.AddEvent(InputEventType.MouseRelease, typeof(SwitchSceneEvent), new object[]{"StartupScene"});
						
						buttonList.Add(retryButton);
						
						ChoicePanel.CreateNew(TextManager.getTextManager().GetText("System_ServerConnectionError"), buttonList, errorSprite, ImageAlign.left, true);
					}
				} else {
					EventManager.AddEvent(new UIHideWaitingPanelEvent());
					string validationHash = loginStrings[0];
					string securityHash = loginStrings[1];
					string ipHash_old = loginStrings[2];
					string ipHash_new = loginStrings[3];
					string veriHash_current = loginStrings[4];
					string veriHash_next = loginStrings[5];
					string editionHash = loginStrings[6];

					// The saved verification hash is read before it is overwritten with the
					// server's next one, so this login compares against the value stored by the
					// previous reply; a missing key reads as "NULL".
					string veriHash_saved = PlayerPrefs.GetString("dd_user_valid_03", "NULL");

					try
					{
						PlayerPrefs.SetString("dd_user_valid_03", veriHash_next);
					}
					catch(PlayerPrefsException exc)
					{
						EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + exc.ToString());
					}
					
					// Acceptance needs three checks to pass. The validation token must match, and
					// the security hash must equal md5.MD5 of user plus password hash. In
					// addition, the IP hashes must agree, the current verification hash must match
					// the saved one, or this must be a new game.
					if(validationHash == md5.MD5("valid")) {
						if(securityHash == md5.MD5(_user + _pass)) {
							if(ipHash_old == ipHash_new || veriHash_current == veriHash_saved || newGame){
								InfoCarrier.GetInfoCarrier().username = _user;
								InfoCarrier.GetInfoCarrier().passwordHash = _pass;
								InfoCarrier.GetInfoCarrier().verificationHash = securityHash;
								InfoCarrier.GetInfoCarrier().TestOnline = true;
								if(editionHash == md5.MD5("special")){
									InfoCarrier.GetInfoCarrier().SpecialEdition = true;
								}
								// The kingdom start is queued only for a non-silent login, because
								// LoginAttempt queues it itself before starting a silent one.
								EventManager.AddEvent(new SetSavedLoginEvent(_user, _pass, securityHash,editionHash));
								if(!_silentLogin){
									EventManager.AddEvent(new LoadKingdomStartEvent(InfoCarrier.GetInfoCarrier().ProfileName));
								}
							} else {
								
								// Shown even for a silent login: Log in returns to the startup
								// scene, and Log out clears the saved hashes through
								// LogoutGameEvent.
								List<ButtonBase> buttonList = new List<ButtonBase>();
								
								SpriteBase errorSprite = SpriteLoader.GetSpriteLoader().CreateSprite("textures/Error", 64, 64,  2.133333333333f, 2.133333333333f);
								errorSprite.Visible = false;
								PaperTextButton retryButton = PaperTextButton.CreateNew(3, 1, "Log in", 0);
								retryButton.AddEvent(InputEventType.MouseRelease, typeof(SwitchSceneEvent), new object[]{"StartupScene"});
								PaperTextButton continueButton = PaperTextButton.CreateNew(3, 1, "Log out", 0);
								continueButton.AddEvent(InputEventType.MouseRelease, typeof(LogoutGameEvent), new object[]{});
								
								buttonList.Add(retryButton);
								buttonList.Add(continueButton);
								ChoicePanel.CreateNew("Someone else logged in while you were playing, you need to log in again, or log out and continue without cloud saves", buttonList, errorSprite, ImageAlign.left, true);
							}
						} else {
							if(!_silentLogin){
								List<ButtonBase> buttonList = new List<ButtonBase>();
								
								SpriteBase errorSprite = SpriteLoader.GetSpriteLoader().CreateSprite("textures/Error", 64, 64,  2.133333333333f, 2.133333333333f);
								errorSprite.Visible = false;
								PaperTextButton retryButton = PaperTextButton.CreateNew(3, 1, TextManager.getTextManager().GetText("System_Button_OK"), 0);
								retryButton.AddEvent(InputEventType.MouseRelease, typeof(SwitchSceneEvent), new object[]{"StartupScene"});
								
								buttonList.Add(retryButton);
								
								ChoicePanel.CreateNew(TextManager.getTextManager().GetText("System_ServerConnectionError"), buttonList, errorSprite, ImageAlign.left, true);
							}
						}
					} else if(!_silentLogin){
						List<ButtonBase> buttonList = new List<ButtonBase>();
						
						SpriteBase errorSprite = SpriteLoader.GetSpriteLoader().CreateSprite("textures/Error", 64, 64, 2.133333333333f, 2.133333333333f);
						errorSprite.Visible = false;
						PaperTextButton retryButton = PaperTextButton.CreateNew(3, 1, TextManager.getTextManager().GetText("System_Button_OK"), 0);
						retryButton.AddEvent(InputEventType.MouseRelease, typeof(SwitchSceneEvent), new object[]{"StartupScene"});
						
						buttonList.Add(retryButton);
						
						ChoicePanel.CreateNew(TextManager.getTextManager().GetText("System_ServerConnectionError"), buttonList, errorSprite, ImageAlign.left, true);
					}
				}
			}
			
			
		}
		// A request still pending here has run past the roughly 10 second limit, and a non-silent
		// login reports it with the same error panel.
		if(!webConnection.isDone && !_silentLogin) {
			List<ButtonBase> buttonList = new List<ButtonBase>();
			
			SpriteBase errorSprite = SpriteLoader.GetSpriteLoader().CreateSprite("textures/Error", 64, 64,  2.133333333333f, 2.133333333333f);
			errorSprite.Visible = false;
			PaperTextButton retryButton = PaperTextButton.CreateNew(3, 1, TextManager.getTextManager().GetText("System_Button_OK"), 0);
			retryButton.AddEvent(InputEventType.MouseRelease, typeof(SwitchSceneEvent), new object[]{"StartupScene"});
			
			buttonList.Add(retryButton);
			
			ChoicePanel.CreateNew(TextManager.getTextManager().GetText("System_ServerConnectionError"), buttonList, errorSprite, ImageAlign.left, true);
		}
	}
	
	
	

	
	public virtual void ProcessGameEvent(SetOnlineStatusEvent _event) {
		InfoCarrier.GetInfoCarrier().Online = _event.onlineStatus;
	}
	
	/// <summary>
	/// Queues a fullscreen toggle when in fullscreen, then opens the link.
	/// </summary>
	public virtual void ProcessGameEvent(UIOpenExternalLinkEvent _event) {
		if(Screen.fullScreen) {
			EventManager.AddEvent(new FullscreenToggleEvent());
		}
		Application.OpenURL(_event.url);
	}
	
	public virtual void ProcessGameEvent(UIOpenFolderEvent _event) {
		if(Screen.fullScreen) {
			EventManager.AddEvent(new FullscreenToggleEvent());
		}
	}
}
