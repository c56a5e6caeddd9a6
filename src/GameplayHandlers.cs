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
/// Changes the hero's stats and inventory.
/// </summary>
public class StatsHandler : GameEventHandler
{
	public StatsHandler() : base(20)
	{
		typeList.Add(typeof(InventoryAddItemEvent));
		typeList.Add(typeof(InventoryRemoveItemEvent));
		typeList.Add(typeof(PlayerPietyEvent));
	}

	public virtual void ProcessGameEvent(PlayerPietyEvent _event)
	{
		_event.player.Piety += _event.amount;
	}

	public virtual void ProcessGameEvent(InventoryAddItemEvent _event)
	{
		_event.player.Inventory.AddItem(_event.item);
	}

	public virtual void ProcessGameEvent(InventoryRemoveItemEvent _event)
	{
		_event.player.Inventory.RemoveItem(_event.item);
	}
}

/// <summary>
/// Loads and casts the glyphs.
/// </summary>
public class GlyphCastHandler : GameEventHandler
{
	public int fireballDamagePerLevel = 4;

	public GlyphCastHandler() : base(20)
	{
	}
}
