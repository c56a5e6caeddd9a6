/*
 * A lockerable physical item that raises the holder's maximum health by 10 while it is in the
 * inventory and takes the bonus back on removal.
 */
using UnityEngine;

public class HealthPendantItem : InventoryItem
{
	public HealthPendantItem() : base(15, 35, TextManager.getTextManager().GetText("InvItemName_HealthPendant"), "textures/Bang", InventoryItemType.Physical)
	{
		itemType |= InventoryItemType.Lockerable;
		description = TextManager.getTextManager().GetText("InvItemDescription_HealthPendant");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_HealthPendant");
		SetAllSpriteNumbers(9216);
	}
	
	public override void AddedToInventory(PlayerObject _player)
	{
		_player.HealthMax += 10;
		base.AddedToInventory(_player);
	}
	
	public override void RemovedFromInventory(PlayerObject _player)
	{
		// This must mirror the +10 in AddedToInventory, so that picking the item up and dropping
		// it leaves max health where it started.
		_player.HealthMax -= 10;
		base.RemovedFromInventory(_player);
	}
}
