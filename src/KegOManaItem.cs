/*
 * A lockerable physical keg that the player uses on themselves. Using it queues its own removal
 * and then queues three new mana potions to be added to the owner's inventory.
 */
using UnityEngine;

public class KegOManaItem : InventoryItem
{
	public KegOManaItem() : base(25, 70, TextManager.getTextManager().GetText("InvItemName_KegOMana"), "textures/Bang", InventoryItemType.Physical)
	{
		itemType |= InventoryItemType.Lockerable;
		description = TextManager.getTextManager().GetText("InvItemDescription_KegOMana");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_KegOMana");
		SetAllSpriteNumbers(19470);
		usable = true;
		useType = InventoryItemUseInfo.Player;
	}
	
	public override void UseItem()
	{
		// The removal comes before the additions, and each ManaPotionItem is a separate new
		// instance.
		EventManager.AddEvent(new InventoryRemoveItemEvent(owner, this));
		EventManager.AddEvent(new InventoryAddItemEvent(owner, new ManaPotionItem()));
		EventManager.AddEvent(new InventoryAddItemEvent(owner, new ManaPotionItem()));
		EventManager.AddEvent(new InventoryAddItemEvent(owner, new ManaPotionItem()));
		
		base.UseItem();
	}
}
