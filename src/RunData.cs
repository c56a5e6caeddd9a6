using UnityEngine;
using System;

/// <summary>
/// A preparation bought for a run, and what it costs.
/// </summary>
public class BuildingSlot
{
	public int Cost;
}

public class PotionSlot : BuildingSlot
{
}

public class GlyphMagnet_Extra : BuildingSlot
{
}

public class GlyphMagnet_Defend : BuildingSlot
{
}

/// <summary>
/// How a run went, kept to be recorded.
/// </summary>
public class DungeonRunSaveData
{
	public string RunGuid;
	public string UniqueSaveID;
	public TypeWrapper Class;
	public TypeWrapper Race;
	public TypeWrapper DungeonType;
	public bool Escape;
	public bool Victory;
	public float Time;
	public int Badges;
	public bool DailyRun;

	public DungeonRunSaveData(string _runGuid, string _uniqueSaveID)
	{
		RunGuid = _runGuid;
		UniqueSaveID = _uniqueSaveID;
	}
}

/// <summary>
/// An advisor's task: kill a number of monsters of a type.
/// </summary>
public class KillMonsterTask
{
	public int Target;
	public int Killed;
	public TypeWrapper Monster;

	public KillMonsterTask(int _target, int _killed, TypeWrapper _monster)
	{
		Target = _target;
		Killed = _killed;
		Monster = _monster;
	}
}

public class Goblin : EnemyBase
{
}

// The tutorial dungeons, where runs record no encouragement.
public class TutorialDungeon01 { }
public class TutorialDungeon02 { }
public class TutorialDungeon03 { }
public class TutorialDungeon04 { }
public class TutorialDungeonLiveFire { }
