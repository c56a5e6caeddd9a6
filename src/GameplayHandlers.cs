using UnityEngine;

/// <summary>
/// Keeps the profile's save: loads it for the kingdom, saves a restarted run, records stats and
/// deletes profiles.
/// </summary>
public class SaveLoadHandler : GameEventHandler
{
	public SaveLoadHandler() : base(40)
	{
		typeList.Add(typeof(LoadKingdomStartEvent));
		typeList.Add(typeof(SaveRunRestartEvent));
		typeList.Add(typeof(SaveStatEvent));
		typeList.Add(typeof(DeleteProfileEvent));
	}

	public virtual void ProcessGameEvent(DeleteProfileEvent _event)
	{
		PlayerPrefs.DeleteKey(SaveData.PrefsKey(_event.profileName));
	}

	public virtual void ProcessGameEvent(LoadKingdomStartEvent _event)
	{
		SaveData.Load(_event.profileName);
	}

	/// <summary>
	/// The kept preparations are paid for again; the save is stored and the run starts anew.
	/// </summary>
	public virtual void ProcessGameEvent(SaveRunRestartEvent _event)
	{
		InfoCarrier carrier = InfoCarrier.GetInfoCarrier();
		carrier.SaveData.KingdomGold -= _event.cost;
		carrier.SaveDataString = carrier.SaveData.ToString();
		PlayerPrefs.SetString(SaveData.PrefsKey(_event.profileName), carrier.SaveDataString);
		EventManager.AddEvent(new SwitchSceneEvent("GameplayScene"));
	}

	/// <summary>
	/// Each stat is added, as a "name;value" line, to the stats kept in the preferences.
	/// </summary>
	public virtual void ProcessGameEvent(SaveStatEvent _event)
	{
		PlayerPrefs.SetString("dd_stats", PlayerPrefs.GetString("dd_stats") + _event.statName + ";" + _event.statValue + "\n");
	}
}

/// <summary>
/// Changes the hero's stats and inventory: mana spent and checked, healing potions, poison cures,
/// piety, and items added and removed.
/// </summary>
public class StatsHandler : GameEventHandler
{
	public StatsHandler() : base(20)
	{
		typeList.Add(typeof(InventoryAddItemEvent));
		typeList.Add(typeof(InventoryRemoveItemEvent));
		typeList.Add(typeof(PlayerPietyEvent));
		typeList.Add(typeof(SpendManaEvent));
		typeList.Add(typeof(CheckManaEvent));
		typeList.Add(typeof(QuaffHealthPotionEvent));
		typeList.Add(typeof(PlayerPoisonCureEvent));
	}

	public virtual void ProcessGameEvent(InventoryAddItemEvent _event)
	{
		_event.player.Inventory.AddItem(_event.item);
	}

	public virtual void ProcessGameEvent(InventoryRemoveItemEvent _event)
	{
		_event.player.Inventory.RemoveItem(_event.item);
	}

	public virtual void ProcessGameEvent(PlayerPietyEvent _event)
	{
		_event.player.Piety += _event.amount;
	}

	/// <summary>
	/// With enough mana it is spent and the event fires; otherwise the not-enough event fires.
	/// </summary>
	public virtual void ProcessGameEvent(SpendManaEvent _event)
	{
		if (_event.player.Mana >= _event.mana)
		{
			_event.player.Mana -= _event.mana;
			EventManager.AddEvent(_event.toFire);
		}
		else
		{
			EventManager.AddEvent(_event.notEnough);
		}
	}

	public virtual void ProcessGameEvent(CheckManaEvent _event)
	{
		EventManager.AddEvent(_event.player.Mana >= _event.mana ? _event.toFire : _event.notEnough);
	}

	/// <summary>
	/// Each potion heals the hero's maximum health, changed by the hero's potion power in percent.
	/// </summary>
	public virtual void ProcessGameEvent(QuaffHealthPotionEvent _event)
	{
		PlayerObject player = _event.player;
		int heal = player.HealthMax * (100 + player.HealthPotionPower) / 100 * _event.potions;
		player.Health = Mathf.Min(player.HealthMax, player.Health + heal);
		player.SetMiniHealthBar();
	}

	public virtual void ProcessGameEvent(PlayerPoisonCureEvent _event)
	{
		while (_event.player.Effects.CheckEffect(typeof(PoisonPlayerEffect)))
		{
			_event.player.Effects.RemoveEffect(typeof(PoisonPlayerEffect));
		}
	}
}
