using UnityEngine;
using System;
using System.Collections.Generic;

[Flags]
public enum InventoryItemType
{
	None = 0,
	Physical = 1,
	Magical = 2,
	Usable = 4,
	Armor = 8,
	Lockerable = 16,
	Glyph = 32,
	sgGlyph = 64,
	IIT_MUTAGEN = 128
}

/// <summary>
/// What an item is used on.
/// </summary>
public enum InventoryItemUseInfo
{
	Player,
	PlayerOrBlank,
	EnemyOrBlank,
	NonBossEnemyOrBlank,
	RookEnemyOrBlank,
	SwappableMonsterFromRoom
}

/// <summary>
/// Items' shared values.
/// </summary>
public class Item
{
	/// <summary>
	/// Border styles of effect icons.
	/// </summary>
	public static class AffixSetBand
	{
		public const int QUEST = 2;
	}
}

/// <summary>
/// The hero's slots, each holding at most one item.
/// </summary>
public class Inventory
{
	private PlayerObject owner;
	private List<InventorySlot> slots = new List<InventorySlot>();

	public Inventory(PlayerObject _owner)
	{
		owner = _owner;
	}

	public List<InventorySlot> Slots
	{
		get { return slots; }
	}

	public void AddSlot(InventorySlot _slot)
	{
		slots.Add(_slot);
	}

	/// <summary>
	/// Puts the item in the first empty slot; false when every slot is full.
	/// </summary>
	public bool AddItem(InventoryItem _item)
	{
		InventorySlot slot = slots.Find(s => s.Item == null);
		if (slot == null)
		{
			return false;
		}
		slot.Item = _item;
		_item.AddedToInventory(owner);
		return true;
	}

	/// <summary>
	/// Adds an item that the hero is given: it is worth nothing.
	/// </summary>
	public bool AddFreeItem(InventoryItem _item)
	{
		_item.Value = 0;
		return AddItem(_item);
	}

	public bool RemoveItem(InventoryItem _item)
	{
		InventorySlot slot = slots.Find(s => s.Item == _item);
		if (slot == null)
		{
			return false;
		}
		slot.Item = null;
		_item.RemovedFromInventory(owner);
		return true;
	}

	public List<InventoryItem> Items
	{
		get { return slots.FindAll(s => s.Item != null).ConvertAll(s => s.Item); }
	}
}

public class InventorySlot
{
	public Inventory Inventory;
	public InventoryItemType SlotType;
	public InventoryItem Item;

	public InventorySlot(Inventory _inventory, InventoryItemType _slotType)
	{
		Inventory = _inventory;
		SlotType = _slotType;
	}
}
