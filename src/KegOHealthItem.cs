/*
 * A lockerable physical keg that the player uses on themselves. Using it queues its own removal
 * and then queues three new health potions to be added to the owner's inventory.
 */
using UnityEngine;

public class KegOHealthItem : InventoryItem
{
	public KegOHealthItem() : base(25, 70, TextManager.getTextManager().GetText("InvItemName_KegOHealth"), "textures/Bang", InventoryItemType.Physical)
	{
		itemType |= InventoryItemType.Lockerable;
		description = TextManager.getTextManager().GetText("InvItemDescription_KegOHealth");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_KegOHealth");
		SetAllSpriteNumbers(19469);
		usable = true;
		useType = InventoryItemUseInfo.Player;
	}
	
	public override void UseItem()
	{
		// The removal is queued before the three additions, and each addition gets its own new
		// HealthPotionItem instance.
		EventManager.AddEvent(new InventoryRemoveItemEvent(owner, this));
		EventManager.AddEvent(new InventoryAddItemEvent(owner, new HealthPotionItem()));
		EventManager.AddEvent(new InventoryAddItemEvent(owner, new HealthPotionItem()));
		EventManager.AddEvent(new InventoryAddItemEvent(owner, new HealthPotionItem()));
		
		base.UseItem();
	}
}
