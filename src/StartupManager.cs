/*
 * Sets up the startup screen scene. Awake reuses or creates the InfoCarrier, resets its per-run
 * fields, creates the render, event, music and sound managers, registers the startup handlers, and
 * queues a saved-login check followed by a login attempt. Start then adds the inspector-assigned
 * panels to a static list, loads player prefs and queues the profile music. Other code calls the
 * static SetState to change the screen state, which refreshes each live panel and prunes destroyed
 * ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartupManager : MonoBehaviour 
{
	/// <summary>
	/// Static, so every instance shares it and reads it through CurrentState; it begins at entry.
	/// </summary>
	protected static StartupScreenStates currentState = StartupScreenStates.entry;
	/// <summary>
	/// Static list filled in Start from myPanels; SetState walks it and removes entries that have
	/// become null.
	/// </summary>
	protected static List<InfoPanelBase> panels = new List<InfoPanelBase>();

	public static InfoCarrier infoCarrier = null;
	public static EventManager eventManager = null;
	public static MusicManager musicManager;
	public static SoundManager soundManager;
	[SerializeField] private List<InfoPanelBase> myPanels;
	public static DailyPreparationPanel dailyPreparationPanel = null;

	public static StartupScreenStates CurrentState
	{
		get { return currentState; }
	}

	void Awake()
	{
		// An existing InfoCarrier object is used when one is found; otherwise a new one is created
		// and given the profile name default.
		if ( GameObject.Find( "InfoCarrier" ) != null )
			infoCarrier = (InfoCarrier)( GameObject.Find( "InfoCarrier" ).GetComponent( typeof( InfoCarrier ) ) );
		else
		{
			infoCarrier = (InfoCarrier)( new GameObject() { name = "InfoCarrier" }).AddComponent( typeof( InfoCarrier ) );
			infoCarrier.ProfileName = "default";
		}

		// These resets, including the scrub below, apply to a found carrier as well as a newly
		// created one.
		infoCarrier.IsSaving = false;
		dailyPreparationPanel = (DailyPreparationPanel)DailyPreparationPanel.CreateNew();
		
		infoCarrier.DemoMode = false;
		ScrubInfoCarrier();

		new GameObject() { name = "RenderManager" }.AddComponent( typeof( RenderManager ) );
		eventManager = (EventManager)( new GameObject() { name = "EventManager" }).AddComponent( typeof( EventManager ) );
		musicManager = (MusicManager)( new GameObject() { name = "MusicManager" }).AddComponent( typeof( MusicManager ) );
		soundManager = (SoundManager)( new GameObject() { name = "Sound Manager" }).AddComponent( typeof( SoundManager ) );
		
		// Handlers are registered before the login events below are queued.
		AddHandlers();
		
		Screen.SetResolution( Screen.width, Screen.height, true );
		
		// check for saved login info and auto-login if found
		EventManager.AddEvent( new CheckSavedLoginEvent() );
		// The login attempt carries empty credentials with true and is queued after
		// CheckSavedLoginEvent.
		EventManager.AddEvent( new LoginAttemptEvent( string.Empty, string.Empty, true ) );
	}
	
	public void Start()
	{
		// AddRange appends rather than replaces, so the static list keeps panels from any earlier
		// instance until SetState removes the destroyed ones.
		panels.AddRange( myPanels );

		// load the player prefs
		InfoCarrier.LoadPlayerPrefs();
		
		EventManager.AddEvent( new MusicReturnToProfilesEvent() );
	}

	/// <summary>
	/// Resets gold, puzzle tries, victory records, accolade flags, golden multiplier dungeon type,
	/// puzzles, loot and codex entries. The current class, race, dungeon and quest are copied into
	/// their Prev fields and then cleared along with their names.
	/// </summary>
	private void ScrubInfoCarrier()
	{
		infoCarrier.GoldAllowance = 0;
		infoCarrier.PuzzleTries = 0;
		infoCarrier.VictoryClasses.Clear();
		infoCarrier.VictoryAccolades = AccoladesEnum.None;
		infoCarrier.AvailableAccolades = AccoladesEnum.None;
		infoCarrier.GoldenMultiplierDungeonType = new TypeWrapper();
		// The Prev copies must come before the nulling below, or the previous choices would be
		// lost.
		infoCarrier.PrevClassChoice = infoCarrier.ClassChoice;
		infoCarrier.PrevRaceChoice = infoCarrier.RaceChoice;
		infoCarrier.PrevDungeon = infoCarrier.Dungeon;
		infoCarrier.PrevActiveQuest = infoCarrier.ActiveQuest;
		infoCarrier.ClassChoice = null;
		infoCarrier.RaceChoice = null;
		infoCarrier.Dungeon = null;
		infoCarrier.ActiveQuest = null;
		infoCarrier.ClassName = string.Empty;
		infoCarrier.RaceName = string.Empty;
		infoCarrier.DungeonName = string.Empty;
		infoCarrier.IgnoreSaveFail = false;
		infoCarrier.Puzzles.Clear();
		infoCarrier.LootData = new LootData();
		infoCarrier.CodexEntries = null;
		infoCarrier.CodexEntriesNew = null;
	}
	
	private void AddHandlers()
	{
		EventManager.AddHandler( new StartupSystemHandler() );
		EventManager.AddHandler( new StartupSaveLoadHandler() );
		EventManager.AddHandler( new StartupInterfaceHandler() );
		EventManager.AddHandler( new DailyRunHandler() );
		EventManager.AddHandler( new ToggleGroupHandler() );
		EventManager.AddHandler( new MouseOverHandler() );
		EventManager.AddHandler( new CodexHandler() );
		EventManager.AddHandler( new MusicHandler() );
		EventManager.AddHandler( new SoundHandler() );
		EventManager.AddHandler( new CrashHandler() );
	}
	
	void Update()
	{
	}

	/// <summary>
	/// Nothing happens when the new state equals the current one, so panels refresh only on a real
	/// change.
	/// </summary>
	public static void SetState( StartupScreenStates _newState )
	{
		if ( _newState != currentState )
		{
			currentState = _newState;
			for ( int i = 0; i < panels.Count; ++i )
			{
				// Unity's overloaded null check also treats destroyed panels as null. Removing one
				// shifts later items down, so i is decremented to revisit the item that moved into
				// slot i.
				if ( panels[i] != null )
					panels[i].RefreshPanel();
				else
				{
					panels.RemoveAt( i );
					--i;
				}
			}
		}
	}
}
