/*
 * Declares event classes derived from GameEvent that carry what an animation or display update
 * needs: cells, world points, objects and delays. Every constructor copies its arguments into
 * public fields unchanged, with no check on range or null. The subclasses of AnimCellEvent,
 * AnimStatUpdateEvent, AnimPathEvent and AnimRegenEvent add no members, except the two
 * regeneration events that add an amount, so the runtime type alone says which animation is meant.
 * The fields stay public and writable, so whoever holds an event can change it after construction.
 */
using UnityEngine;

// The animation events: each says what to show, where and after what delay.

public class AnimRevealEvent : GameEvent
{
	/// <summary>
	/// The cell that the reveal is shown at; unlike AnimRevealEdgeEvent and AnimSecretRevealEvent,
	/// no level travels with it.
	/// </summary>
	public GridPos position;
	public SpriteBase revealSprite;

	/// <summary>
	/// A null sprite is stored as given; nothing here tells it apart from a real one.
	/// </summary>
	public AnimRevealEvent(GridPos _position, SpriteBase _revealSprite)
	{
		position = _position;
		revealSprite = _revealSprite;
	}
}

/// <summary>
/// Base of the animations shown on a cell after a delay.
/// </summary>
public class AnimCellEvent : GameEvent
{
	public GridPos position;
	/// <summary>
	/// Kept exactly as passed: zero, negative or very large values are not clamped or rejected.
	/// </summary>
	public float delay;

	public AnimCellEvent(GridPos _position, float _delay)
	{
		position = _position;
		delay = _delay;
	}
}

/// <summary>
/// This subclass and the ones that follow through AnimCorrosionEvent pass both arguments straight
/// to AnimCellEvent and declare nothing of their own. A receiver can only distinguish them by type,
/// so a new cell animation needs a new one-line subclass like these.
/// </summary>
public class AnimCastFailEvent : AnimCellEvent { public AnimCastFailEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimDeathProtectLoadEvent : AnimCellEvent { public AnimDeathProtectLoadEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimBloodPowerOnEvent : AnimCellEvent { public AnimBloodPowerOnEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimBloodPowerOffEvent : AnimCellEvent { public AnimBloodPowerOffEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimWallDestructionEvent : AnimCellEvent { public AnimWallDestructionEvent(GridPos _position, float _delay) : base(_position, _delay) { } }

public class AnimBossKillEvent : AnimCellEvent { public AnimBossKillEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimIllusionKillEvent : AnimCellEvent { public AnimIllusionKillEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimBlinkEvent : AnimCellEvent { public AnimBlinkEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimRetaliateEvent : AnimCellEvent { public AnimRetaliateEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimSlayEvent : AnimCellEvent { public AnimSlayEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimPoisonEvent : AnimCellEvent { public AnimPoisonEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimFirstStrikeEvent : AnimCellEvent { public AnimFirstStrikeEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimLowerResistEvent : AnimCellEvent { public AnimLowerResistEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimWeakenEvent : AnimCellEvent { public AnimWeakenEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimHealEvent : AnimCellEvent { public AnimHealEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimDodgeEvent : AnimCellEvent { public AnimDodgeEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimRevealGlyphEvent : AnimCellEvent { public AnimRevealGlyphEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimRevealBloodPowerGlyphEvent : AnimCellEvent { public AnimRevealBloodPowerGlyphEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimDeathProtectTriggerEvent : AnimCellEvent { public AnimDeathProtectTriggerEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimKnockBackEvent : AnimCellEvent { public AnimKnockBackEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimFireballEvent : AnimCellEvent { public AnimFireballEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimConcealEvent : AnimCellEvent { public AnimConcealEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimPetrifyEffectEvent : AnimCellEvent { public AnimPetrifyEffectEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimFreezeEvent : AnimCellEvent { public AnimFreezeEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimMightLoadEvent : AnimCellEvent { public AnimMightLoadEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimManaBurnEvent : AnimCellEvent { public AnimManaBurnEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimGodDiscoveryEvent : AnimCellEvent { public AnimGodDiscoveryEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimCorrosionEvent : AnimCellEvent { public AnimCorrosionEvent(GridPos _position, float _delay) : base(_position, _delay) { } }

/// <summary>
/// These events have no fields: the type is the whole message, and two instances of one class carry
/// the same content.
/// </summary>
public class AnimResetFrameInfoEvent : GameEvent { }
public class AnimPlayerLeerEvent : GameEvent { }
public class AnimEnemyLeerEvent : GameEvent { }
public class AnimGodAngerEvent : GameEvent { }
public class AnimFireballLoadEvent : GameEvent { }
public class AnimTeleportLoadEvent : GameEvent { }
public class AnimClearMouseEvent : GameEvent { }
public class AnimBuildingBuildEvent : GameEvent { }

public class ResetFrameStateEvent : GameEvent
{
	/// <summary>
	/// Stored as given; the constructor does not compare it with any known set of states.
	/// </summary>
	public string stateToReset;

	public ResetFrameStateEvent(string _stateToReset)
	{
		stateToReset = _stateToReset;
	}
}

/// <summary>
/// The player object and the position are passed separately, so nothing keeps this position equal
/// to wherever the player object thinks it stands.
/// </summary>
public class AnimPlayerDeathEvent : GameEvent
{
	public PlayerObject player;
	public GridPos position;
	public float delay;

	public AnimPlayerDeathEvent(PlayerObject _player, GridPos _position, float _delay)
	{
		player = _player;
		position = _position;
		delay = _delay;
	}
}

/// <summary>
/// Unlike the death event, a move carries no delay.
/// </summary>
public class AnimPlayerMoveEvent : GameEvent
{
	public PlayerObject player;
	public GridPos position;

	public AnimPlayerMoveEvent(PlayerObject _player, GridPos _position)
	{
		player = _player;
		position = _position;
	}
}

public class AnimEnemyDeathEvent : GameEvent
{
	public EnemyBase enemy;
	public GridPos position;
	/// <summary>
	/// Named as a fraction, but the constructor keeps any float, including values below 0 or above
	/// 1.
	/// </summary>
	public float damageFraction;
	public float delay;

	public AnimEnemyDeathEvent(EnemyBase _enemy, GridPos _position, float _damageFraction, float _delay)
	{
		enemy = _enemy;
		position = _position;
		damageFraction = _damageFraction;
		delay = _delay;
	}
}

/// <summary>
/// Placed by two loose coordinates rather than a GridPos, unlike the cell-based events above.
/// </summary>
public class AnimDragCastEvent : GameEvent
{
	public float mouseX;
	public float mouseY;
	public float delay;

	public AnimDragCastEvent(float _mouseX, float _mouseY, float _delay)
	{
		mouseX = _mouseX;
		mouseY = _mouseY;
		delay = _delay;
	}
}

public class AnimSliceEvent : GameEvent
{
	public GridPos gridPosition;
	public Vector3 truePosition;
	/// <summary>
	/// Chosen by the caller; the event does not create any randomness itself.
	/// </summary>
	public Quaternion randomRotation;
	/// <summary>
	/// The three flags are independent, so any of their eight combinations can be stored.
	/// </summary>
	public bool playerAttack;
	public bool firstStrike;
	public bool slowStrike;
	public float delay;

	public AnimSliceEvent(GridPos _gridPosition, Vector3 _truePosition, Quaternion _randomRotation, bool _playerAttack, bool _firstStrike, bool _slowStrike, float _delay)
	{
		// The grid cell and the exact Vector3 are set separately, and nothing makes them agree.
		gridPosition = _gridPosition;
		truePosition = _truePosition;
		randomRotation = _randomRotation;
		playerAttack = _playerAttack;
		firstStrike = _firstStrike;
		slowStrike = _slowStrike;
		delay = _delay;
	}
}

public class AnimTrophyHighlightEvent : GameEvent
{
	/// <summary>
	/// Holds a reference to the level object itself, so changes to that level after the event is
	/// made are seen through it.
	/// </summary>
	public GridLevel level;
	public GridPos position;
	public float delay;

	public AnimTrophyHighlightEvent(GridLevel _level, GridPos _position, float _delay)
	{
		level = _level;
		position = _position;
		delay = _delay;
	}
}

public class AnimTextFadeEvent : GameEvent
{
	public string text;
	public Vector3 position;
	/// <summary>
	/// A plain float; the constructor does not fix its unit or normalise it into any range.
	/// </summary>
	public float angle;
	public float delay;

	public AnimTextFadeEvent(string _text, Vector3 _position, float _angle, float _delay)
	{
		text = _text;
		position = _position;
		angle = _angle;
		delay = _delay;
	}
}

public class AnimWallBlastSparkEvent : GameEvent
{
	/// <summary>
	/// Carries only a delay, with no cell or point.
	/// </summary>
	public float delay;

	public AnimWallBlastSparkEvent(float _delay)
	{
		delay = _delay;
	}
}

public class AnimSpellLoadEvent : GameEvent
{
	/// <summary>
	/// Holds a reference to the animation, not a copy; calling Play on it through this field starts
	/// the same AnimBase, and with it each of its child animations.
	/// </summary>
	public AnimBase anim;

	public AnimSpellLoadEvent(AnimBase _anim)
	{
		anim = _anim;
	}
}

public class AnimRevealEdgeEvent : GameEvent
{
	/// <summary>
	/// Compared with AnimRevealEvent, this adds the level that the cell belongs to.
	/// </summary>
	public GridLevel parentLevel;
	public GridPos position;
	public SpriteBase revealSprite;

	public AnimRevealEdgeEvent(GridLevel _parentLevel, GridPos _position, SpriteBase _revealSprite)
	{
		parentLevel = _parentLevel;
		position = _position;
		revealSprite = _revealSprite;
	}
}

public class AnimSecretRevealEvent : GameEvent
{
	public GridLevel parentLevel;
	public GridPos position;
	public float delay;

	public AnimSecretRevealEvent(GridLevel _parentLevel, GridPos _position, float _delay)
	{
		parentLevel = _parentLevel;
		position = _position;
		delay = _delay;
	}
}

public class AnimEnemyBurnEvent : GameEvent
{
	public EnemyBase enemy;
	public GridPos enemyPos;
	/// <summary>
	/// Stored alongside the enemy rather than derived from it, so the caller decides whether the
	/// burn counts as damaging.
	/// </summary>
	public bool damaged;
	public float delay;

	public AnimEnemyBurnEvent(EnemyBase _enemy, GridPos _enemyPos, bool _damaged, float _delay)
	{
		enemy = _enemy;
		enemyPos = _enemyPos;
		damaged = _damaged;
		delay = _delay;
	}
}

public class AnimLevelUpEvent : GameEvent
{
	/// <summary>
	/// Two separate ints instead of a GridPos; nothing checks them against the level's bounds.
	/// </summary>
	public int gridPosX;
	public int gridPosY;
	public float delay;

	public AnimLevelUpEvent(int _gridPosX, int _gridPosY, float _delay)
	{
		gridPosX = _gridPosX;
		gridPosY = _gridPosY;
		delay = _delay;
	}
}

public class AnimEnemyHealthRegenEvent : GameEvent
{
	public EnemyBase enemy;
	public GridPos enemyPos;
	/// <summary>
	/// An int kept as given, so zero or a negative amount is stored unchanged.
	/// </summary>
	public int healthRegened;
	/// <summary>
	/// Independent of the amount; both can be set in the same event.
	/// </summary>
	public bool poisoned;
	public float delay;

	public AnimEnemyHealthRegenEvent(EnemyBase _enemy, GridPos _enemyPos, int _healthRegened, bool _poisoned, float _delay)
	{
		enemy = _enemy;
		enemyPos = _enemyPos;
		healthRegened = _healthRegened;
		poisoned = _poisoned;
		delay = _delay;
	}
}

public class AnimGoldPickupEvent : GameEvent
{
	/// <summary>
	/// Like AnimSliceEvent, the grid cell and the exact position travel side by side without being
	/// checked against each other.
	/// </summary>
	public GridPos gridPosition;
	public Vector3 truePosition;
	public float delay;

	public AnimGoldPickupEvent(GridPos _gridPosition, Vector3 _truePosition, float _delay)
	{
		gridPosition = _gridPosition;
		truePosition = _truePosition;
		delay = _delay;
	}
}

public class AnimLoseHealthBarEvent : GameEvent
{
	public StatBar bar;
	/// <summary>
	/// Both ends of the change are stored rather than the difference: for example 30 and 22 for a
	/// loss of 8. Nothing requires the new value to be lower than the old one.
	/// </summary>
	public int oldHealth;
	/// <summary>
	/// There is no delay field, so the event carries no timing of its own.
	/// </summary>
	public int newHealth;

	public AnimLoseHealthBarEvent(StatBar _bar, int _oldHealth, int _newHealth)
	{
		bar = _bar;
		oldHealth = _oldHealth;
		newHealth = _newHealth;
	}
}

public class AnimLoseManaBarEvent : GameEvent
{
	public StatBar bar;
	/// <summary>
	/// Same pattern as the health bar event: old 12 and new 5 describe a loss of 7, and any pair of
	/// ints is accepted.
	/// </summary>
	public int oldMana;
	public int newMana;

	public AnimLoseManaBarEvent(StatBar _bar, int _oldMana, int _newMana)
	{
		bar = _bar;
		oldMana = _oldMana;
		newMana = _newMana;
	}
}

public class AnimConversionTrailEvent : GameEvent
{
	/// <summary>
	/// World positions, not grid cells, so either end can lie off the board.
	/// </summary>
	public Vector3 positionFrom;
	public Vector3 positionTo;

	public AnimConversionTrailEvent(Vector3 _positionFrom, Vector3 _positionTo)
	{
		positionFrom = _positionFrom;
		positionTo = _positionTo;
	}
}

public class AnimAllowStatUpdatesEvent : GameEvent
{
	/// <summary>
	/// A single flag; each event sets the permission to the given value rather than toggling it.
	/// </summary>
	public bool allow;

	public AnimAllowStatUpdatesEvent(bool _allow)
	{
		allow = _allow;
	}
}

/// <summary>
/// Base of the stat updates: a floating number for the amount that a stat changed by.
/// </summary>
public class AnimStatUpdateEvent : GameEvent
{
	/// <summary>
	/// Signed, so one class covers gains and losses: for example +5 and -5 differ only in this
	/// field.
	/// </summary>
	public int amount;
	public float delay;

	public AnimStatUpdateEvent(int _amount, float _delay)
	{
		amount = _amount;
		delay = _delay;
	}
}

public class AnimAttackStatUpdateEvent : AnimStatUpdateEvent
{
	/// <summary>
	/// Set on top of the amount, so a bonus and a non-bonus change of equal size are told apart
	/// only by this flag.
	/// </summary>
	public bool bonus;

	public AnimAttackStatUpdateEvent(int _amount, bool _bonus, float _delay) : base(_amount, _delay)
	{
		bonus = _bonus;
	}
}

public class AnimPietyTrailEvent : GameEvent
{
	public GridPos startPosition;
	/// <summary>
	/// The same type that AnimVelocityTrail steers toward, while the start is a grid cell rather
	/// than a world point.
	/// </summary>
	public InterfaceAnchor targetAnchor;
	/// <summary>
	/// An int kept as given; the event does not check its sign.
	/// </summary>
	public int pietyAmount;
	public float delay;

	public AnimPietyTrailEvent(GridPos _startPosition, InterfaceAnchor _targetAnchor, int _pietyAmount, float _delay)
	{
		startPosition = _startPosition;
		targetAnchor = _targetAnchor;
		pietyAmount = _pietyAmount;
		delay = _delay;
	}
}

public class AnimSetActionButtonEvent : GameEvent
{
	/// <summary>
	/// A reference to the object that the action button belongs to; null is stored as given.
	/// </summary>
	public DDGameObject parent;
	public float delay;

	public AnimSetActionButtonEvent(DDGameObject _parent, float _delay)
	{
		parent = _parent;
		delay = _delay;
	}
}
/// <summary>
/// This subclass and the four that follow add no members; which stat changed is known only from the
/// class.
/// </summary>
public class AnimHealthStatUpdateEvent : AnimStatUpdateEvent { public AnimHealthStatUpdateEvent(int _amount, float _delay) : base(_amount, _delay) { } }
public class AnimManaStatUpdateEvent : AnimStatUpdateEvent { public AnimManaStatUpdateEvent(int _amount, float _delay) : base(_amount, _delay) { } }
public class AnimConversionStatUpdateEvent : AnimStatUpdateEvent { public AnimConversionStatUpdateEvent(int _amount, float _delay) : base(_amount, _delay) { } }
public class AnimPietyStatUpdateEvent : AnimStatUpdateEvent { public AnimPietyStatUpdateEvent(int _amount, float _delay) : base(_amount, _delay) { } }
public class AnimGoldStatUpdateEvent : AnimStatUpdateEvent { public AnimGoldStatUpdateEvent(int _amount, float _delay) : base(_amount, _delay) { } }

/// <summary>
/// Base of the animations that go from one cell to another.
/// </summary>
public class AnimPathEvent : GameEvent
{
	public GridPos fromPosition;
	/// <summary>
	/// Nothing requires the destination to differ from the start; equal cells are stored as given.
	/// </summary>
	public GridPos toPosition;
	public float delay;

	public AnimPathEvent(GridPos _fromPosition, GridPos _toPosition, float _delay)
	{
		fromPosition = _fromPosition;
		toPosition = _toPosition;
		delay = _delay;
	}
}

/// <summary>
/// Both subclasses only forward their three arguments to AnimPathEvent.
/// </summary>
public class AnimRetreatEvent : AnimPathEvent { public AnimRetreatEvent(GridPos _fromPosition, GridPos _toPosition, float _delay) : base(_fromPosition, _toPosition, _delay) { } }
public class AnimTeleportEvent : AnimPathEvent { public AnimTeleportEvent(GridPos _fromPosition, GridPos _toPosition, float _delay) : base(_fromPosition, _toPosition, _delay) { } }

/// <summary>
/// Base of the regeneration animations: what the hero regains flies from a revealed cell to the
/// hero's display.
/// </summary>
public class AnimRegenEvent : GameEvent
{
	/// <summary>
	/// The player's cell and the revealed cell are separate arguments; nothing keeps playerPos
	/// equal to where the player actually stands.
	/// </summary>
	public GridPos playerPos;
	public GridPos revealPos;
	public float delay;

	public AnimRegenEvent(GridPos _playerPos, GridPos _revealPos, float _delay)
	{
		playerPos = _playerPos;
		revealPos = _revealPos;
		delay = _delay;
	}
}

/// <summary>
/// Neither of these two subclasses carries an amount, unlike the health and mana regeneration
/// events.
/// </summary>
public class AnimPoisonRegenEvent : AnimRegenEvent { public AnimPoisonRegenEvent(GridPos _playerPos, GridPos _revealPos, float _delay) : base(_playerPos, _revealPos, _delay) { } }
public class AnimManaburnRegenEvent : AnimRegenEvent { public AnimManaburnRegenEvent(GridPos _playerPos, GridPos _revealPos, float _delay) : base(_playerPos, _revealPos, _delay) { } }

public class AnimHealthRegenEvent : AnimRegenEvent
{
	public int healthRegened;
	/// <summary>
	/// The amount comes third and the delay last, so the base constructor's delay argument is not
	/// in the same position; a caller moving between these constructors must reorder.
	/// </summary>
	public AnimHealthRegenEvent(GridPos _playerPos, GridPos _revealPos, int _healthRegened, float _delay) : base(_playerPos, _revealPos, _delay) { healthRegened = _healthRegened; }
}

public class AnimManaRegenEvent : AnimRegenEvent
{
	public int manaRegened;
	/// <summary>
	/// Same layout as the health version: for example (player cell, revealed cell, 3, 0.5f) stores
	/// 3 as manaRegened and 0.5 as the delay.
	/// </summary>
	public AnimManaRegenEvent(GridPos _playerPos, GridPos _revealPos, int _manaRegened, float _delay) : base(_playerPos, _revealPos, _delay) { manaRegened = _manaRegened; }
}
