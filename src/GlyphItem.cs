/*
 * The base class for mana-cost spells held as magical inventory items. Using a glyph builds the
 * subclass's event type by reflection, passing (owner, this), and queues it inside a mana event.
 * SpendManaEvent pays the mana at that point, while CheckManaEvent only checks it. Hovering builds
 * the same pair as a simulated event for the preview. Subclasses change spendManaImmediately, text
 * and sprite after this constructor has run.
 */
using UnityEngine;
using System;
using System.Reflection;

public class GlyphItem : InventoryItem
{
	protected int manaCost;
	/// <summary>
	/// Every use and every hover builds an instance of this type, so its constructor must accept
	/// the owner and this item as its arguments.
	/// </summary>
	protected Type useEventType;
	/// <summary>
	/// When true, mana is paid at use; when false, it is only checked there. The constructor sets
	/// it to true.
	/// </summary>
	protected bool spendManaImmediately;
	protected string longDescription;
	
	public int ManaCost
	{
		get
		{
			return manaCost;
		}
		set
		{
			manaCost = value;
		}
	}
	
	public override string Explanation
	{
		get
		{
			return explanation;
		}
	}
	
	public string LongDescription
	{
		get
		{
			return longDescription;
		}
	}
	
	
	public GlyphItem(int _value, int _conversionValue, int _manaCost, Type _useEventType, string _name, string _spriteName) : base(_value, _conversionValue, _name, _spriteName, InventoryItemType.Magical)
	{
		manaCost = _manaCost;
		useEventType = _useEventType;
		spendManaImmediately = true;
		usable = true;


		// Only the default conversion value of 100 is adjusted. Each GlyphMagnet_Extra preparation
		// subtracts 20 and each GlyphMagnet_Defend adds 50, so one of each gives 130.
		if (conversionValue == 100)
		{
			foreach (BuildingSlot slot in InfoCarrier.GetInfoCarrier().Preparations)
			{
				if (slot.GetType() == typeof(GlyphMagnet_Extra))
				{
					conversionValue -= 20;
				}
				if (slot.GetType() == typeof(GlyphMagnet_Defend))
				{
					conversionValue += 50;
				}
			}
		}
	}
	
	
	public override void UseItem()
	{
		// This is the cost after the owner's modifiers, not the raw manaCost.
		int mana = owner.CalcManaCost(manaCost);

		GameEvent toFire = (GameEvent)InstanceBuilder.Build(useEventType, new object[] {owner, this});
		if (spendManaImmediately)
			EventManager.AddEvent(new SpendManaEvent(owner, mana, toFire, new NotEnoughManaEvent(owner, this)));
		else
			EventManager.AddEvent(new CheckManaEvent(owner, mana, toFire, new NotEnoughManaEvent(owner, this)));

		
		base.UseItem();
	}
	
	public override void MouseOverItem()
	{
		base.MouseOverItem();
		
		if (CanUseNow())
		{
			int mana = owner.CalcManaCost(manaCost);
			
			// Unlike UseItem, this takes the first public constructor directly, so that
			// constructor must be the one that accepts the owner and the item.
			ConstructorInfo[] constructors = useEventType.GetConstructors();
			GameEvent toFire = (GameEvent)constructors[0].Invoke(new object[] {owner, this});
			
			if (spendManaImmediately)
				EventManager.AddSimulatedEvent(new SpendManaEvent(owner, mana, toFire, new NotEnoughManaEvent(owner, this)));
			else
				EventManager.AddSimulatedEvent(new CheckManaEvent(owner, mana, toFire, new NotEnoughManaEvent(owner, this)));
		}
	}
	
	public override bool LooksTheSameAs(InventoryItem _item)
	{
		if (!base.LooksTheSameAs(_item))
			return false;

		// The glyph fields are compared only when the other item derives from GlyphItem. An exact
		// GlyphItem instance fails IsSubclassOf and skips these checks.
		if (_item.GetType().IsSubclassOf(typeof(GlyphItem)))
		{
			if (manaCost != ((GlyphItem)_item).manaCost)
				return false;
			if (longDescription != ((GlyphItem)_item).longDescription)
				return false;
		}

		return true;
	}
    public override void AddedToInventory(PlayerObject _player)
    {
        base.AddedToInventory(_player);

        // Adds a codex entry keyed by the glyph's type name, but only when showCodex is set.
        if (showCodex)
        {
            EventManager.AddEvent(new CodexAddGlyphEntryEvent(this.GetType().ToString()));
        }
    }

	public override bool CanUseNow()
	{
		bool returnValue = base.CanUseNow();

        // A glyph with no owner is never usable. Otherwise the modified cost must not exceed
        // current mana; for example, a cost of 5 with 4 mana fails.
        if (owner == null) return false;
        if (Owner.CalcManaCost(ManaCost) > Owner.Mana) returnValue = false;

		return returnValue;
	}
}
