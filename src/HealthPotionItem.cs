/*
 * A single-charge health potion. Using it spends the charge, lowers its value, cures poison if
 * present, and queues the quaff and its sound. Hovering previews the quaff as a simulated event.
 */
using UnityEngine;

public class HealthPotionItem : PotionBaseItem
{	
	public HealthPotionItem() : base(10, 10, TextManager.getTextManager().GetText("InvItemName_HealthPotion"), "textures/HealthPotion", InventoryItemType.Usable)
	{
		description = TextManager.getTextManager().GetText("InvItemDescription_HealthPotion");
		SetAllSpriteNumbers(17408);
		usable = true;
		RemovedEffects.AddEffect(typeof(PoisonPlayerEffect));
		Charges = 1;
		ConvertPerCharge = true;
		// Each use subtracts valuePerCharge, which is taken from val, and Value is clamped at
		// zero.
		valuePerCharge = val;
		useType = InventoryItemUseInfo.PlayerOrBlank;
	}
	
	public override void UseItem()
	{
		Charges--;
		Value -= valuePerCharge;
		if (Value < 0)
			Value = 0;
		
		// Removal is queued once the charges reach zero. The cure, quaff and sound events are
		// still queued after it in the same use.
		if (Charges <= 0)
			EventManager.AddEvent(new InventoryRemoveItemEvent(owner, this));
		
		if (owner.Effects.CheckEffect(typeof(PoisonPlayerEffect)))
		{
			EventManager.AddEvent(new PlayerPoisonCureEvent(owner, CureTypeEnum.HealthPotion));
		}
		
		EventManager.AddEvent(new QuaffHealthPotionEvent(owner, 1));
		EventManager.AddEvent(new AudioPotionQuaffEvent(0f));
		base.UseItem();	
	}
	
	public override void MouseOverItem()
	{
		base.MouseOverItem();
		
		// The simulated quaff uses the same owner and amount as a real use, so the preview matches
		// the real effect.
		EventManager.AddSimulatedEvent(new QuaffHealthPotionEvent(owner, 1));
	}
}
