using System;
using System.Collections;
using UnityEngine;

public class StartupSystemHandler : GameEventHandler
{
	#region Data vars

	public bool switchInitiated;

	#endregion

	#region Constructor

	public StartupSystemHandler () : base(1)
	{
		this.typeList.Add(typeof(ToggleDragModeEvent));
        this.typeList.Add(typeof(ToggleInvertButtonEvent));
        this.typeList.Add(typeof(ToggleSelectionModeEvent));
        this.typeList.Add(typeof(ToggleDeselectOnMoveEvent));
        this.typeList.Add(typeof(VolumeCycleEvent));
	this.typeList.Add(typeof(VolumeSetEvent));
	this.typeList.Add(typeof(SelectorOpacitySetEvent));
        this.typeList.Add(typeof(FilterModeSetEvent));
        this.typeList.Add(typeof(ScreenScaleEvent));
        this.typeList.Add(typeof(FullscreenToggleEvent));
        this.typeList.Add(typeof(QuitGameEvent));
        this.typeList.Add(typeof(LogoutGameEvent));
        this.typeList.Add(typeof(CheckSavedLoginEvent));
        this.typeList.Add(typeof(SetSavedLoginEvent));
        this.typeList.Add(typeof(LoginAttemptEvent));
        this.typeList.Add(typeof(FindSoundTrackEvent));
        this.typeList.Add(typeof(SwitchSceneEvent));
		this.typeList.Add(typeof(UIOpenExternalLinkEvent));
        this.typeList.Add(typeof(UIOpenFolderEvent));
        this.typeList.Add(typeof(CheckForUpdateEvent));
        this.typeList.Add(typeof(UIShowUpdateStatusEvent));
        this.typeList.Add(typeof(LinkAndroidAttemptEvent));
        this.typeList.Add(typeof(LinkIOSAttemptEvent));
        this.typeList.Add(typeof(CleanInfoCarrierEvent));
        this.typeList.Add(typeof(SetRadialMenuEnabledEvent));
	}

	#endregion

	#region Public Game Processes
	public virtual void ProcessGameEvent(ToggleDragModeEvent _event)
	{
		// change dragselectmode.
		InfoCarrier.GetInfoCarrier().DragSelectMode = _event.dragMode;
	}
    public virtual void ProcessGameEvent(SetRadialMenuEnabledEvent _event)
    {
        InfoCarrier.GetInfoCarrier().RadialMenuMode = _event.mode;
    }

    public virtual void ProcessGameEvent(ToggleInvertButtonEvent _event)
    {
        InfoCarrier.GetInfoCarrier().EnemySelectButton = _event.buttonMode;
    }

    public virtual void ProcessGameEvent(ToggleSelectionModeEvent _event)
    {
        InfoCarrier ic = InfoCarrier.GetInfoCarrier();
        if (ic.AttackSelectMode == SelectModeEnum.Classic)
        {
            ic.AttackSelectMode = SelectModeEnum.RadialMenu;

            // only swap if we already have a click handler;
            if (EventManager.GetHandlerByType(typeof(ClickHandler)) != null)
            {
                EventManager.RemoveHandler(EventManager.GetHandlerByType(typeof(ClickHandler)));
                EventManager.AddHandler(new SelectionClickHandler());
            }
        }
        else
        {
            ic.AttackSelectMode = SelectModeEnum.Classic;

            if (EventManager.GetHandlerByType(typeof(SelectionClickHandler)) != null)
            {
                EventManager.RemoveHandler(EventManager.GetHandlerByType(typeof(SelectionClickHandler)));
                EventManager.AddHandler(new ClickHandler());
            }
        }

        EventManager.AddEvent(new CloseRadialSelectionEvent());
    }
    public virtual void ProcessGameEvent(ToggleDeselectOnMoveEvent _event)
    {
        InfoCarrier.GetInfoCarrier().DeselectOnMoveMode = _event.deselectOnMove;
        Debug.Log("Do what on move?: " + InfoCarrier.GetInfoCarrier().DeselectOnMoveMode.ToString());
    }
	public virtual void ProcessGameEvent(VolumeCycleEvent _event)
	{
        float volume = AudioListener.volume;

        volume -= 0.25f;
        if (volume < 0.000f)
        {
            volume = 1.0f;
        }
        
        if (volume > 0.0f)
        {
            _event.button.Text = String.Format(TextManager.getTextManager().GetText("System_Volume"), Mathf.Floor(volume * 100));
        }
        else
        {
            _event.button.Text = TextManager.getTextManager().GetText("System_Volume_mute");
        }
        EventManager.AddEvent(new VolumeSetEvent(volume));
	}

    public virtual void ProcessGameEvent(VolumeSetEvent _event)
    {
        InfoCarrier.GetInfoCarrier().VolumeMaster = _event.volume;
        AudioListener.volume = _event.volume;
        if (VolumeStatusPanel.Exists)
        {
            VolumeStatusPanel.CreateNew().RefreshPanel();
        }
    }

    public virtual void ProcessGameEvent(SelectorOpacitySetEvent _event)
    {
        InfoCarrier.GetInfoCarrier().SelectorOpacity = _event.opacity;
    }

	public virtual void ProcessGameEvent(FilterModeSetEvent _event)
	{
        InfoCarrier.GetInfoCarrier().FilterMode = _event.filter;
        RenderManager.SetRenderScaling(_event.filter);
	}

	public virtual void ProcessGameEvent(SwitchSceneEvent _event)
	{
		if (!switchInitiated)
		{
			switchInitiated = true;
			LoadingPanel.CreateNew();
            if (_event.destroyInfoCarrier)
            {
                GameObject.Destroy(InfoCarrier.GetInfoCarrier());
			}
			Application.LoadLevelAsync(_event.sceneName);
		}
	}

    public virtual void ProcessGameEvent(ScreenScaleEvent _event)
    {
        Screen.SetResolution(Mathf.RoundToInt(800 * _event.ratio), Mathf.RoundToInt(600 * _event.ratio), false);
		try
		{
			PlayerPrefs.SetFloat("resMultiplier", _event.ratio);
			PlayerPrefs.SetInt("fullscreen", 0);
		}
		catch (PlayerPrefsException e)
		{
			EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + e);
		}
    }

    public virtual void ProcessGameEvent(FullscreenToggleEvent _event)
    {
        if (Screen.fullScreen)
        {
            Screen.SetResolution(800, 600, false);
			try
			{
				PlayerPrefs.SetInt("fullscreen", 0);
				PlayerPrefs.SetFloat("resMultiplier", 0.0f);
			}
			catch (PlayerPrefsException e)
			{
				EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + e);
			}
        }
        else
        {
            float aspectRatio = (float)Screen.currentResolution.width / Screen.currentResolution.height;
            float targetRatio = 4.0f / 3.0f;
            if (aspectRatio < targetRatio)
            {
                Screen.SetResolution(800, 600, true);
            }
            else
            {
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            }            
			PlayerPrefs.SetInt("fullscreen", 1);
			PlayerPrefs.SetFloat("resMultiplier", 0.0f);
        }
        Screen.SetResolution(Screen.width, Screen.height, Screen.fullScreen);
    }

    public virtual void ProcessGameEvent(QuitGameEvent _event)
    {
        Application.Quit();
    }

    public virtual void ProcessGameEvent(LogoutGameEvent _event)
    {
        StartupManager.SetState(StartupScreenStates.loading);
        
        PlayerPrefs.DeleteKey("dd_user_valid_01");
        PlayerPrefs.DeleteKey("dd_user_valid_02");

        InfoCarrier.GetInfoCarrier().username = String.Empty;
        InfoCarrier.GetInfoCarrier().passwordHash = String.Empty;
        InfoCarrier.GetInfoCarrier().verificationHash = String.Empty;

        InfoCarrier.GetInfoCarrier().TestOnline = false;

        StartupManager.SetState(StartupScreenStates.entry);
    }

    public virtual void ProcessGameEvent(FindSoundTrackEvent _event)
    {
        bool useURL = false;
        #if UNITY_WEBPLAYER
        useURL = true;
        #endif
        #if UNITY_DESKTOP
        useURL = true;
        #endif

        if (useURL)
        {
            // bandcamp
            Application.OpenURL("https://soundtrack.example/album/desktop-dungeons-original-soundtrack");
        }
    }

    public virtual void ProcessGameEvent(CheckSavedLoginEvent _event)
    {
        // check to see if user is currently saved against account.
        
        InfoCarrier.GetInfoCarrier().TestOnline = false;

        InfoCarrier.GetInfoCarrier().username = String.Empty;
        InfoCarrier.GetInfoCarrier().passwordHash = String.Empty;

        if (PlayerPrefs.HasKey("dd_user_email") && PlayerPrefs.HasKey("dd_user_valid_01") && PlayerPrefs.HasKey("dd_user_valid_02"))
        {
            InfoCarrier.GetInfoCarrier().username = PlayerPrefs.GetString("dd_user_email");
            InfoCarrier.GetInfoCarrier().passwordHash = PlayerPrefs.GetString("dd_user_valid_01");
            InfoCarrier.GetInfoCarrier().verificationHash = PlayerPrefs.GetString("dd_user_valid_02");

			if (PlayerPrefs.GetString("dd_user_edition") == md5.MD5("special"))
			{
				InfoCarrier.GetInfoCarrier().SpecialEdition = true;
			}

            if (InfoCarrier.GetInfoCarrier().username != String.Empty)
            {
                InfoCarrier.GetInfoCarrier().TestOnline = true;
            }
        }

        if (InfoCarrier.GetInfoCarrier().DemoMode)
        {
            // only set when instanced for demo mode
            InfoCarrier.GetInfoCarrier().username = String.Empty;
            InfoCarrier.GetInfoCarrier().passwordHash = md5.MD5("demo");
            InfoCarrier.GetInfoCarrier().verificationHash = md5.MD5("demo" + InfoCarrier.GetInfoCarrier().passwordHash);
            InfoCarrier.GetInfoCarrier().TestOnline = false;
        }
        else
        {
            if (InfoCarrier.GetInfoCarrier().username == "demo")
            {
                InfoCarrier.GetInfoCarrier().username = String.Empty;
                InfoCarrier.GetInfoCarrier().passwordHash = String.Empty;
                InfoCarrier.GetInfoCarrier().verificationHash = String.Empty;
            }
        }
    }

	public virtual void ProcessGameEvent(SetSavedLoginEvent _event)
	{
		// save user data for future logins
		try
		{
			PlayerPrefs.SetString("dd_user_email", _event.username);
			PlayerPrefs.SetString("dd_user_valid_01", _event.passworHash);
			PlayerPrefs.SetString("dd_user_valid_02", _event.verificationHash);
			PlayerPrefs.SetString("dd_user_edition", _event.editionHash);
		}
		catch (PlayerPrefsException e)
		{
			EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + e);
		}
	}

    public virtual void ProcessGameEvent(LoginAttemptEvent _event)
    {
        StartupManager.SetState(StartupScreenStates.loading);
		if (_event.username != String.Empty)
		{
			InfoCarrier.GetInfoCarrier().username = _event.username;
			InfoCarrier.GetInfoCarrier().passwordHash = _event.passworHash;
		}

        if (InfoCarrier.GetInfoCarrier().username != String.Empty && InfoCarrier.GetInfoCarrier().passwordHash != String.Empty)
        {
			try
			{
				PlayerPrefs.SetString("dd_user_email", InfoCarrier.GetInfoCarrier().username);
			}
			catch (PlayerPrefsException e)
			{
				EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + e);
			}
            StartupManager.SetState(StartupScreenStates.login_attempt);
            if (InfoCarrier.GetInfoCarrier().verificationHash != md5.MD5(InfoCarrier.GetInfoCarrier().username + InfoCarrier.GetInfoCarrier().passwordHash))
            {
                InfoCarrier.GetInfoCarrier().StartCoroutine(WWWLogin(InfoCarrier.GetInfoCarrier().username, InfoCarrier.GetInfoCarrier().passwordHash, InfoCarrier.GetInfoCarrier().IsNewGame, false));
            }
            else
            {
                InfoCarrier.GetInfoCarrier().StartCoroutine(WWWLogin(InfoCarrier.GetInfoCarrier().username, InfoCarrier.GetInfoCarrier().passwordHash, InfoCarrier.GetInfoCarrier().IsNewGame, true));
            }
        }
        else
        {
            if (_event.forceLoginPanel)
            {
                InfoCarrier.GetInfoCarrier().TestOnline = true;
            }
            if (InfoCarrier.GetInfoCarrier().TestOnline)
            {
                StartupManager.SetState(StartupScreenStates.login);
            }
            else
            {
                EventManager.AddEvent(new LoadProfileEvent("default"));
            }
        }
        InfoCarrier.GetInfoCarrier().IsNewGame = false;
    }

    private IEnumerator WWWLogin(String _user, String _pass, bool newGame, bool _silentLogin)
    {
        WWWForm loginform = new WWWForm();

        loginform.AddField("user", _user);
        loginform.AddField("pass", _pass);

        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            string googleID = GooglePlayManager.instance.player.playerId;

            loginform.AddField("googleID", googleID);

            try
            {
                PlayerPrefs.SetString("dd_user_googleID", googleID);
                PlayerPrefs.SetString("dd_user_valid_07", md5.MD5(googleID + "DD" + googleID));
            }
            catch (PlayerPrefsException e)
            {
                EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + e);
            }
        }
        else
        {
            if (PlayerPrefs.HasKey("dd_user_googleID") && PlayerPrefs.HasKey("dd_user_valid_07"))
            {
                string googleID = PlayerPrefs.GetString("dd_user_googleID");

                if (PlayerPrefs.GetString("dd_user_valid_07") == md5.MD5(googleID + "DD" + googleID))
                {
                    loginform.AddField("googleID", googleID);
                }
            }
        }

        WWW webConnection = new WWW("https://www.gameserver.example/login.php?junkData=" + Guid.NewGuid().ToString(), loginform);

        float counter = 0.0f;
        while (counter < 10.0f)
        {
            yield return new WaitForSeconds(0.2f);
            counter += 0.2f;
            if (webConnection.isDone)
            {
                counter = 25.0f;
                string[] loginStrings = webConnection.text.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                if (webConnection.error != null || loginStrings.Length < 7)
                {
                    if (!_silentLogin)
                    {
                        StartupManager.SetState(StartupScreenStates.login_error_connection);
                    }
                    else
                    {
                        if (newGame)
                        {
                            EventManager.AddEvent(new LoadProfileEvent("default"));
                        }
                        else
                        {
                            EventManager.AddEvent(new LoadProfileEvent(InfoCarrier.GetInfoCarrier().ProfileName));
                        }
                        EventManager.AddEvent(new CheckDailyRunEvent(false, false));
                    }
                }
                else
                {
                    string validationHash = loginStrings[0];
                    string securityHash = loginStrings[1];
                    string ipHash_old = loginStrings[2];
                    string ipHash_new = loginStrings[3];
                    string veriHash_current = loginStrings[4];
                    string veriHash_next = loginStrings[5];
                    string editionHash = loginStrings[6];

                    string veriHash_saved = PlayerPrefs.GetString("dd_user_valid_03", "NULL");


                    try
                    {
                        PlayerPrefs.SetString("dd_user_valid_03", veriHash_next);
                    }
                    catch (PlayerPrefsException e)
                    {
                        EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + e);
                    }

                    if (validationHash == md5.MD5("valid") && securityHash == md5.MD5(_user + _pass))
                    {
                        if (ipHash_old == ipHash_new || veriHash_current == veriHash_saved || veriHash_saved == "NULL" || newGame)
                        {
                            InfoCarrier.GetInfoCarrier().username = _user;
                            InfoCarrier.GetInfoCarrier().passwordHash = _pass;
                            InfoCarrier.GetInfoCarrier().verificationHash = securityHash;
                            InfoCarrier.GetInfoCarrier().TestOnline = true;

                            if (editionHash == md5.MD5("special"))
                            {
                                InfoCarrier.GetInfoCarrier().SpecialEdition = true;
                            }

                            EventManager.AddEvent(new SetSavedLoginEvent(_user, _pass, securityHash, editionHash));

                            StartupManager.SetState(StartupScreenStates.loading);
                            if (newGame)
                            {
                                EventManager.AddEvent(new LoadProfileEvent("default"));
                            }
                            else
                            {
                                EventManager.AddEvent(new LoadProfileEvent(InfoCarrier.GetInfoCarrier().ProfileName));
                            }
                            EventManager.AddEvent(new CheckDailyRunEvent(false, false));
                        }
                        else
                        {
                            StartupManager.SetState(StartupScreenStates.login_error_otherlogin);
                        }
                    }
                    else
                    {
                        try
                        {
                            PlayerPrefs.SetString("dd_user_valid_02", validationHash);
                        }
                        catch (PlayerPrefsException e)
                        {
                            EventManager.ShowCrashPanel("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + e);
                        }

                        if (validationHash == md5.MD5("error"))
                        {
                            if (!_silentLogin)
                            {
                                StartupManager.SetState(StartupScreenStates.login_error_db);
                            }
                            else
                            {
                                if (newGame)
                                {
                                    EventManager.AddEvent(new LoadProfileEvent("default"));
                                }
                                else
                                {
                                    EventManager.AddEvent(new LoadProfileEvent(InfoCarrier.GetInfoCarrier().ProfileName));
                                }
                                EventManager.AddEvent(new CheckDailyRunEvent(false, false));
                            }
                        }
                        else if (validationHash == md5.MD5("invalid"))
                        {
                            InfoCarrier.GetInfoCarrier().passwordHash = String.Empty;
                            StartupManager.SetState(StartupScreenStates.login_error_invalid);
                        }
                        else if (validationHash == md5.MD5("expired"))
                        {
                            InfoCarrier.GetInfoCarrier().passwordHash = String.Empty;
                            StartupManager.SetState(StartupScreenStates.login_error_expired);
                        }
                        else if (validationHash == md5.MD5("expired_free"))
                        {
                            InfoCarrier.GetInfoCarrier().passwordHash = String.Empty;
                            StartupManager.SetState(StartupScreenStates.login_error_expiredfree);
                        }
                        else
                        {
                            if (!_silentLogin)
                            {
                                StartupManager.SetState(StartupScreenStates.login_error_db);
                            }
                            else
                            {
                                if (newGame)
                                {
                                    EventManager.AddEvent(new LoadProfileEvent("default"));
                                }
                                else
                                {
                                    EventManager.AddEvent(new LoadProfileEvent(InfoCarrier.GetInfoCarrier().ProfileName));
                                }
                            }
                        }
                    }
                }
            }
        }

        if (!webConnection.isDone)
        {
            if (!_silentLogin)
            {
                StartupManager.SetState(StartupScreenStates.login_error_connection);
            }
            else
            {
                if (newGame)
                {
                    EventManager.AddEvent(new LoadProfileEvent("default"));
                }
                else
                {
                    EventManager.AddEvent(new LoadProfileEvent(InfoCarrier.GetInfoCarrier().ProfileName));
                }
            }
        }
    }

    public virtual void ProcessGameEvent(UIOpenExternalLinkEvent _event)
    {
        if (Screen.fullScreen)
        {
            EventManager.AddEvent(new FullscreenToggleEvent());
        }
        Application.OpenURL(_event.url);
    }

    public virtual void ProcessGameEvent(UIOpenFolderEvent _event)
    {
        if (Screen.fullScreen)
        {
            EventManager.AddEvent(new FullscreenToggleEvent());
        }
    }

    public virtual void ProcessGameEvent(CheckForUpdateEvent _event)
    {
        FileIO FIO = new FileIO();
        StartupPlayPanel SPP = GameObject.Find("PlayPanel").GetComponent<StartupPlayPanel>();
        SPP.UpdateButtonText = TextManager.getTextManager().GetText("System_CheckingUpdate");
        SPP.RefreshPanel();
        FIO.CheckForUpdate();
    }

    public virtual void ProcessGameEvent(UIShowUpdateStatusEvent _event)
    {
        StartupPlayPanel SPP = GameObject.Find("PlayPanel").GetComponent<StartupPlayPanel>();
        string[] MarkupText = _event.updateText.Split('\n');

        if (MarkupText.Length == 2)
        {
            SPP.UpdateURL = MarkupText[1];
            SPP.UpdateButtonText = TextManager.getTextManager().GetText("System_Button_UpdateAvailable");
        }
        else
        {
            SPP.UpdateURL = String.Empty;
            SPP.UpdateButtonText = TextManager.getTextManager().GetText("System_Button_NoUpdate");
        }

        SPP.RefreshPanel();
    }

    public virtual void ProcessGameEvent(LinkAndroidAttemptEvent _event)
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            string googleID = GooglePlayManager.instance.player.playerId;

            EventManager.AddEvent(new UIOpenExternalLinkEvent("http://www.gameserver.example/linkandroidaccount?action=validateGoogleID&googleID=" + googleID + "&googleID_auth=" + md5.MD5("YOUR_LINK_SALT" + googleID + "YOUR_LINK_SALT")));
        }
        else
        {
            StartupManager.SetState(StartupScreenStates.link_error_notConnected);
        }
    }

    public virtual void ProcessGameEvent(LinkIOSAttemptEvent _event)
    {
        if (GameCenterManager.IsInited && GameCenterManager.IsPlayerAuthed)
        {
            if (GameCenterManager.player != null)
            {
                string appleID = GameCenterManager.player.playerId;

                EventManager.AddEvent(new UIOpenExternalLinkEvent("http://www.gameserver.example/linkappleaccount?action=validateAppleID&appleID=" + appleID + "&appleID_auth=" + md5.MD5("YOUR_LINK_SALT" + appleID + "YOUR_LINK_SALT")));
            }
            else
            {
                StartupManager.SetState(StartupScreenStates.link_error_notConnected);
            }
        }
        else
        {
            StartupManager.SetState(StartupScreenStates.link_error_notConnected);
        }
    }

	public virtual void ProcessGameEvent(CleanInfoCarrierEvent _event)
	{
		InfoCarrier.GetInfoCarrier().CodexEntries = null;
		InfoCarrier.GetInfoCarrier().CodexEntriesNew = null;
	}

	#endregion
}
