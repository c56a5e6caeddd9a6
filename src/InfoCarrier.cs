/*
 * Holds the input and display setting enums, the accolade flags, the start-up screen states, and
 * one MonoBehaviour kept across scene loads with fields for the profile, the run, the settings and
 * the account. Awake stores the instance in a static field that GetInfoCarrier returns, so callers
 * get the last carrier to wake, or null before any has. LoadPlayerPrefs reads saved screen
 * settings back and turns them into queued events rather than applying them itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public enum SelectModeEnum { Reset, Classic, RadialMenu }
public enum EnemySelectEnum { Reset, Normal, Inverted }
public enum DragModeEnum { Reset, Off, On }
public enum FilterModeEnum { Reset, Point, Bilinear }
public enum RadialModeEnum { Reset, Disabled, Enabled }

/// <summary>
/// Each accolade is its own bit, so several combine in one value; for example Cheeky | Potion is 1
/// + 32 = 33, and VictoryAccolades and AvailableAccolades hold such sets.
/// </summary>
[Flags]
public enum AccoladesEnum
{
	None = 0,
	Cheeky = 1,
	Faithless = 2,
	MaxLevel = 4,
	NoConvert = 8,
	NoSpending = 16,
	Potion = 32,
	Purist = 64,
	Specialist = 128,
	Unstoppable = 256,
	Vicious = 512,
	Warmonger = 1024
}

public enum StartupScreenStates
{
	entry,
	loading,
	login,
	login_attempt,
	login_error_connection,
	login_error_db,
	login_error_invalid,
	login_error_expired,
	login_error_expiredfree,
	login_error_otherlogin,
	link_error_notConnected
}

/// <summary>
/// Kept across scene loads: the settings, the account, the profile and the run that the handlers
/// set and read.
/// </summary>
public class InfoCarrier : MonoBehaviour
{
	/// <summary>
	/// Set by every Awake, so a carrier that wakes later replaces an earlier one here.
	/// </summary>
	private static InfoCarrier infoCarrier;

	#region Profile and run
	public string ProfileName = string.Empty;
	public SaveData SaveData;
	public string SaveDataString = string.Empty;
	public bool IsSaving;
	public bool IgnoreSaveFail;
	public bool DemoMode;
	public bool IsNewGame;
	public bool DailyDungeon;
	public int GoldAllowance;
	public int PuzzleTries;
	public List<Type> Puzzles = new List<Type>();
	public List<Type> VictoryClasses = new List<Type>();
	public AccoladesEnum VictoryAccolades;
	public AccoladesEnum AvailableAccolades;
	/// <summary>
	/// Starts as a wrapper whose type is null, so the field itself is never null until something
	/// assigns it.
	/// </summary>
	public TypeWrapper GoldenMultiplierDungeonType = new TypeWrapper();
	public Type ClassChoice;
	public Type RaceChoice;
	public Type Dungeon;
	public Type ActiveQuest;
	public Type PrevClassChoice;
	public Type PrevRaceChoice;
	public Type PrevDungeon;
	public Type PrevActiveQuest;
	public string ClassName = string.Empty;
	public string RaceName = string.Empty;
	public string DungeonName = string.Empty;
	public LootData LootData = new LootData();
	public List<string> CodexEntries;
	public List<string> CodexEntriesNew;
	public List<BuildingSlot> Preparations = new List<BuildingSlot>();
	/// <summary>
	/// Three entries, each null until a task is put there.
	/// </summary>
	public KillMonsterTask[] ActiveAdvisorTasks = new KillMonsterTask[3];
	public string RunGuid;
	public string RunDataString = string.Empty;
	public DungeonRunSaveData DungeonRunData;
	public List<DungeonRunSaveData> DungeonRunUploadQueue = new List<DungeonRunSaveData>();
	public Dictionary<string, int> MonsterTrophyValues = new Dictionary<string, int>();
	public Dictionary<string, int> EncouragementValues = new Dictionary<string, int>();
	public bool ReturnedFromDungeon;
	public bool ForceQuestRefresh;
	#endregion

	#region Settings
	public SelectModeEnum AttackSelectMode = SelectModeEnum.Classic;
	public EnemySelectEnum EnemySelectButton;
	public DragModeEnum DragSelectMode;
	public FilterModeEnum FilterMode;
	public RadialModeEnum RadialMenuMode;
	public bool DeselectOnMoveMode;
	public float VolumeMaster = 1.0f;
	public float EffectsVolumeMaster = 1.0f;
	public float SelectorOpacity = 1.0f;
	#endregion

	#region Account
	public string username = string.Empty;
	public string passwordHash = string.Empty;
	public string verificationHash = string.Empty;
	public bool TestOnline;
	public bool Online;
	public bool SpecialEdition;
	#endregion

	/// <summary>
	/// DontDestroyOnLoad keeps this object alive through scene loads, which is what lets the fields
	/// outlive each scene.
	/// </summary>
	void Awake()
	{
		infoCarrier = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// A carrier that is destroyed takes its object with it, so that no empty carrier object is
	/// found by name later.
	/// </summary>
	void OnDestroy()
	{
		Destroy(gameObject);
	}

	public static InfoCarrier GetInfoCarrier()
	{
		return infoCarrier;
	}

	/// <summary>
	/// Reads back the screen settings that the system handlers save.
	/// </summary>
	public static void LoadPlayerPrefs()
	{
		// A saved ratio above zero wins: only the scale event is queued and the fullscreen key is
		// not read. With no ratio, which reads as 0, a saved fullscreen value that differs from
		// the current mode, such as 1 while windowed, queues one toggle event to match it; if they
		// already match, nothing is queued.
		float ratio = PlayerPrefs.GetFloat("resMultiplier", 0.0f);
		if (ratio > 0.0f)
		{
			EventManager.AddEvent(new ScreenScaleEvent(ratio));
		}
		else if (PlayerPrefs.HasKey("fullscreen") && (PlayerPrefs.GetInt("fullscreen", 0) == 1) != Screen.fullScreen)
		{
			EventManager.AddEvent(new FullscreenToggleEvent());
		}
	}
}

/// <summary>
/// A type that may be absent.
/// </summary>
public class TypeWrapper
{
	/// <summary>
	/// Null when absent; the parameterless constructor leaves it so.
	/// </summary>
	public Type type;

	public TypeWrapper()
	{
	}

	public TypeWrapper(Type _type)
	{
		type = _type;
	}
}

/// <summary>
/// The loot found in the current run.
/// </summary>
public class LootData
{
}
