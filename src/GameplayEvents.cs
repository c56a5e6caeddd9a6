/*
 * Each class only carries data: public fields set once by its constructor and read by the
 * handlers. EventManager picks handlers by an event's exact runtime type, so a subclass reaches
 * only handlers whose typeList names that subclass itself, never those that list only its base.
 * Events hold references to live objects such as the hero and enemies, and handlers change those
 * objects in place.
 */
using UnityEngine;

// Events of a run: restarts, the inventory, mana, glyphs and sounds.

#region Restarts
public class RestartWithProfileEvent : GameEvent
{
	public string profileName;
	public RestartWithProfileEvent(string _profileName) { profileName = _profileName; }
}

public class RestartRunEvent : GameEvent
{
	public bool checkMoney;
	public bool wipePreps;

	public RestartRunEvent(bool _checkMoney, bool _wipePreps)
	{
		checkMoney = _checkMoney;
		wipePreps = _wipePreps;
	}
}

public class SaveRunRestartEvent : GameEvent
{
	public string profileName;
	/// <summary>
	/// SaveLoadHandler subtracts this from KingdomGold as it is, stores the whole save under
	/// SaveData.PrefsKey(profileName), and then queues the switch back to GameplayScene.
	/// </summary>
	public int cost;

	public SaveRunRestartEvent(string _profileName, int _cost)
	{
		profileName = _profileName;
		cost = _cost;
	}
}
#endregion

#region Inventory and mana
public class InventoryAddItemEvent : GameEvent
{
	public PlayerObject player;
	/// <summary>
	/// StatsHandler passes this straight to the hero's Inventory.AddItem; the remove event goes to
	/// RemoveItem in the same way.
	/// </summary>
	public InventoryItem item;

	public InventoryAddItemEvent(PlayerObject _player, InventoryItem _item)
	{
		player = _player;
		item = _item;
	}
}

public class InventoryRemoveItemEvent : GameEvent
{
	public PlayerObject player;
	public InventoryItem item;

	public InventoryRemoveItemEvent(PlayerObject _player, InventoryItem _item)
	{
		player = _player;
		item = _item;
	}
}

/// <summary>
/// Spends the mana and fires toFire when the player has enough; fires notEnough otherwise.
/// </summary>
public class SpendManaEvent : GameEvent
{
	public PlayerObject player;
	/// <summary>
	/// StatsHandler compares with &gt;=, so Mana 5 and mana 5 spends down to 0 and fires toFire. A
	/// mana of 6 fires notEnough and leaves Mana at 5.
	/// </summary>
	public int mana;
	/// <summary>
	/// Whichever follow-up is chosen goes through EventManager.AddEvent, so it runs later in the
	/// same frame, after the events already queued.
	/// </summary>
	public GameEvent toFire;
	public GameEvent notEnough;

	public SpendManaEvent(PlayerObject _player, int _mana, GameEvent _toFire, GameEvent _notEnough)
	{
		player = _player;
		mana = _mana;
		toFire = _toFire;
		notEnough = _notEnough;
	}
}

/// <summary>
/// The check of SpendManaEvent without the spending.
/// </summary>
public class CheckManaEvent : SpendManaEvent
{
	/// <summary>
	/// StatsHandler names this type in its typeList beside SpendManaEvent, because dispatch matches
	/// the exact type. Its own overload queues toFire or notEnough by the same &gt;= test but
	/// leaves Mana unchanged.
	/// </summary>
	public CheckManaEvent(PlayerObject _player, int _mana, GameEvent _toFire, GameEvent _notEnough) : base(_player, _mana, _toFire, _notEnough)
	{
	}
}

public class NotEnoughManaEvent : GameEvent
{
	public PlayerObject player;
	public GlyphItem glyph;

	public NotEnoughManaEvent(PlayerObject _player, GlyphItem _glyph)
	{
		player = _player;
		glyph = _glyph;
	}
}

public class CodexAddGlyphEntryEvent : GameEvent
{
	public string entry;
	public CodexAddGlyphEntryEvent(string _entry) { entry = _entry; }
}
#endregion

#region Glyphs
/// <summary>
/// Base of the glyph events: the caster and the glyph, and for enemy-targeted casts the enemy.
/// </summary>
public class GlyphEvent : GameEvent
{
	public PlayerObject player;
	public GlyphItem glyph;
	/// <summary>
	/// These stay null when the two-argument constructor is used, as the Load events do.
	/// </summary>
	public EnemyBase enemy;
	public AttackInfoObject attackInfo;

	public GlyphEvent(PlayerObject _player, GlyphItem _glyph)
	{
		player = _player;
		glyph = _glyph;
	}

	/// <summary>
	/// Chains to the two-argument constructor so that player and glyph are set before the enemy and
	/// the attack info.
	/// </summary>
	public GlyphEvent(PlayerObject _player, GlyphItem _glyph, EnemyBase _enemy, AttackInfoObject _attackInfo) : this(_player, _glyph)
	{
		enemy = _enemy;
		attackInfo = _attackInfo;
	}
}

/// <summary>
/// Each glyph has its own event type, so a handler chooses which glyphs it reacts to only by the
/// types it lists; the events themselves differ in nothing but their type.
/// </summary>
public class LoadHealGlyphEvent : GlyphEvent { public LoadHealGlyphEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }
public class LoadMightGlyphEvent : GlyphEvent { public LoadMightGlyphEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }
public class LoadFirstStrikeGlyphEvent : GlyphEvent { public LoadFirstStrikeGlyphEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }
public class LoadFireballGlyphEvent : GlyphEvent { public LoadFireballGlyphEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }
public class LoadPoisonGlyphEvent : GlyphEvent { public LoadPoisonGlyphEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }
public class LoadPetrifyGlyphEvent : GlyphEvent { public LoadPetrifyGlyphEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }
public class LoadKnockBackGlyphEvent : GlyphEvent { public LoadKnockBackGlyphEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }
public class LoadSwapGlyphEvent : GlyphEvent { public LoadSwapGlyphEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }
public class LoadWallBlastGlyphEvent : GlyphEvent { public LoadWallBlastGlyphEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }
public class LoadSummonGlyphEvent : GlyphEvent { public LoadSummonGlyphEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }
public class LoadDeathProtectionGlyphEvent : GlyphEvent { public LoadDeathProtectionGlyphEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }
public class LoadBloodPowerGlyphEvent : GlyphEvent { public LoadBloodPowerGlyphEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }
public class RevealGlyphCastEvent : GlyphEvent { public RevealGlyphCastEvent(PlayerObject _player, GlyphItem _glyph) : base(_player, _glyph) { } }

/// <summary>
/// Only these two cast events carry attack info.
/// </summary>
public class FireballGlyphCastEvent : GlyphEvent { public FireballGlyphCastEvent(PlayerObject _player, GlyphItem _glyph, EnemyBase _enemy, AttackInfoObject _attackInfo) : base(_player, _glyph, _enemy, _attackInfo) { } }
public class KnockBackGlyphCastEvent : GlyphEvent { public KnockBackGlyphCastEvent(PlayerObject _player, GlyphItem _glyph, EnemyBase _enemy, AttackInfoObject _attackInfo) : base(_player, _glyph, _enemy, _attackInfo) { } }
/// <summary>
/// Poison, petrify and swap pass null for attackInfo, so their handlers must not rely on it.
/// </summary>
public class PoisonGlyphCastEvent : GlyphEvent { public PoisonGlyphCastEvent(PlayerObject _player, GlyphItem _glyph, EnemyBase _enemy) : base(_player, _glyph, _enemy, null) { } }
public class PetrifyGlyphCastEvent : GlyphEvent { public PetrifyGlyphCastEvent(PlayerObject _player, GlyphItem _glyph, EnemyBase _enemy) : base(_player, _glyph, _enemy, null) { } }
public class SwapGlyphCastEvent : GlyphEvent { public SwapGlyphCastEvent(PlayerObject _player, GlyphItem _glyph, EnemyBase _enemy) : base(_player, _glyph, _enemy, null) { } }

/// <summary>
/// The preview of the fireball after the one being previewed.
/// </summary>
public class SimulateNextFireballEvent : GameEvent
{
	public PlayerObject player;
	public EnemyBase enemy;
	public GlyphItem glyph;
	public AttackInfoObject attackInfo;

	public SimulateNextFireballEvent(PlayerObject _player, EnemyBase _enemy, GlyphItem _glyph, AttackInfoObject _attackInfo)
	{
		player = _player;
		enemy = _enemy;
		glyph = _glyph;
		attackInfo = _attackInfo;
	}
}
#endregion

#region Sounds
public class AudioEvent : GameEvent
{
	/// <summary>
	/// The delay before the sound plays, in seconds; each subclass is its own type, so the sound
	/// handler can tell them apart.
	/// </summary>
	public float delay;
	public AudioEvent(float _delay) { delay = _delay; }
}

public class AudioBuffEvent : AudioEvent { public AudioBuffEvent(float _delay) : base(_delay) { } }
public class AudioDebuffEvent : AudioEvent { public AudioDebuffEvent(float _delay) : base(_delay) { } }

public class AudioPaperShuffleEvent : AudioEvent
{
	public float volume;

	/// <summary>
	/// Plays at volume 1 when no volume is given.
	/// </summary>
	public AudioPaperShuffleEvent(float _delay) : this(_delay, 1)
	{
	}

	public AudioPaperShuffleEvent(float _delay, float _volume) : base(_delay)
	{
		volume = _volume;
	}
}
#endregion

#region Potions, previews and the codex
public class QuaffHealthPotionEvent : GameEvent
{
	public PlayerObject player;
	/// <summary>
	/// StatsHandler heals HealthMax * (100 + HealthPotionPower) / 100 for each potion, in integer
	/// steps, and then caps at HealthMax. With HealthMax 50, power 20 and 2 potions: 50 * 120 / 100
	/// = 60, times 2 is 120, capped to 50. The division comes before the multiply by potions, so
	/// HealthMax 33 with power 10 gives 36 per potion.
	/// </summary>
	public int potions;

	public QuaffHealthPotionEvent(PlayerObject _player, int _potions)
	{
		player = _player;
		potions = _potions;
	}
}

public class PlayerPoisonCureEvent : GameEvent
{
	public PlayerObject player;
	/// <summary>
	/// StatsHandler removes PoisonPlayerEffect one at a time until CheckEffect finds none, so
	/// stacked poisons are all cleared.
	/// </summary>
	public CureTypeEnum cureType;

	public PlayerPoisonCureEvent(PlayerObject _player, CureTypeEnum _cureType)
	{
		player = _player;
		cureType = _cureType;
	}
}

public class AudioPotionQuaffEvent : AudioEvent { public AudioPotionQuaffEvent(float _delay) : base(_delay) { } }

/// <summary>
/// Shows an attack's predicted result on the enemy.
/// </summary>
public class UIProcessAttackInfoEvent : GameEvent
{
	/// <summary>
	/// The predicted result of the attack to show on this enemy.
	/// </summary>
	public AttackInfoObject attackInfo;
	public EnemyBase enemy;

	public UIProcessAttackInfoEvent(AttackInfoObject _attackInfo, EnemyBase _enemy)
	{
		attackInfo = _attackInfo;
		enemy = _enemy;
	}
}
#endregion

#region Volumes, profiles and loading
public class VolumeEvent : GameEvent
{
	public float volume;
	/// <summary>
	/// Each subclass is its own type, so effects volume and music volume go to different handlers,
	/// even though both carry only this one number.
	/// </summary>
	public VolumeEvent(float _volume) { volume = _volume; }
}

public class EffectsVolumeSetEvent : VolumeEvent { public EffectsVolumeSetEvent(float _volume) : base(_volume) { } }
public class MusicSetGlobalVolumeEvent : VolumeEvent { public MusicSetGlobalVolumeEvent(float _volume) : base(_volume) { } }

public class DeleteProfileEvent : GameEvent
{
	/// <summary>
	/// SaveLoadHandler deletes only the PlayerPrefs key built from this name by SaveData.PrefsKey,
	/// so other profiles are left alone.
	/// </summary>
	public string profileName;
	public DeleteProfileEvent(string _profileName) { profileName = _profileName; }
}

/// <summary>
/// Carries no fields; the event's type alone is the message, as with the other empty events below.
/// </summary>
public class UIHideLoadingPanelEvent : GameEvent
{
}
#endregion

#region Tooltips and toasts
public class ShowWindowTooltipEvent : GameEvent
{
	/// <summary>
	/// The panel to show and the button it belongs to.
	/// </summary>
	public InfoPanelBase windowTooltip;
	public ButtonBase button;

	public ShowWindowTooltipEvent(InfoPanelBase _windowTooltip, ButtonBase _button)
	{
		windowTooltip = _windowTooltip;
		button = _button;
	}
}

public class ShowMouseOverButtonEvent : GameEvent
{
	/// <summary>
	/// Text for the mouse-over of this button; HideMouseOverButtonEvent takes it away again.
	/// </summary>
	public string text;
	public ButtonBase button;

	public ShowMouseOverButtonEvent(string _text, ButtonBase _button)
	{
		text = _text;
		button = _button;
	}
}

public class HideMouseOverButtonEvent : GameEvent
{
}

/// <summary>
/// An interface animation has ended: the last toast is gone.
/// </summary>
public class UIAnimationEndedEvent : GameEvent
{
}
#endregion
