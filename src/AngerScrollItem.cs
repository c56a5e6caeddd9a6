/*
 * A single-use physical item that the player uses on themselves. Using it adds three corroded
 * effects to every enemy found on the current grid, then queues the scroll's own removal from the
 * owner's inventory.
 */
using UnityEngine;

public class AngerScrollItem : InventoryItem
{
	public AngerScrollItem() : base(1, 10, TextManager.getTextManager().GetText("InvItemName_AngerScroll"), "textures/Bang", InventoryItemType.Physical)
	{
		itemType |= InventoryItemType.Lockerable;
		description = TextManager.getTextManager().GetText("InvItemDescription_AngerScroll");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_AngerScroll");
		SetAllSpriteNumbers(25606);
		usable = true;
		useType = InventoryItemUseInfo.Player;
	}
	
	public override void UseItem()
	{
		GridLevel currentLevel = GameManager.gridManager.CurrentGrid;
		// The nested loops visit every cell of the grid, so each enemy gets the effect once per
		// AddEffect call.
		for (int i = 0; i < currentLevel.xBlocks; i++)
		{
			for (int j = 0; j < currentLevel.yBlocks; j++)
			{
				EnemyBase enemy = currentLevel.GetEnemy(i, j);
				if (enemy != null)
				{
					enemy.Effects.AddEffect(typeof(CorrodedEffect));
					enemy.Effects.AddEffect(typeof(CorrodedEffect));
					enemy.Effects.AddEffect(typeof(CorrodedEffect));
				}
			}
		}
		
		// The removal is queued as an event, so the scroll is taken out when the event manager
		// processes it.
		EventManager.AddEvent(new InventoryRemoveItemEvent(owner, this));
		
		base.UseItem();
	}
}
