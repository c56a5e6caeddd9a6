/*
 * Lockerable armor that grants +1 max mana, +5 max health and +2 base damage while held, and
 * reverses all three on removal.
 */
using UnityEngine;

public class HeroHelmetItem : InventoryItem
{
	public HeroHelmetItem() : base(18, 50, TextManager.getTextManager().GetText("InvItemName_HeroHelmet"), "textures/Bang", InventoryItemType.Armor)
	{
		itemType |= InventoryItemType.Lockerable;
		description = TextManager.getTextManager().GetText("InvItemDescription_HeroHelmet");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_HeroHelmet");
		SetAllSpriteNumbers(9229);
	}
	
	public override void AddedToInventory(PlayerObject _player)
	{
		_player.ManaMax += 1;
		_player.HealthMax += 5;
		_player.BaseDamage += 2;
		base.AddedToInventory(_player);
	}
	
	public override void RemovedFromInventory(PlayerObject _player)
	{
		_player.ManaMax -= 1;
		_player.HealthMax -= 5;
		_player.BaseDamage -= 2;
        // This runs after the stats drop, so it works with the reduced values.
        GameManager.player.SetMiniHealthBar();

		// These clamps act on GameManager.player rather than _player. Max mana stays at least 1,
		// and current mana is cut to the new max, so 4 of 4 becomes 3 of 3.
		if (GameManager.player.ManaMax < 1) GameManager.player.ManaMax = 1;
		if (GameManager.player.Mana > GameManager.player.ManaMax) GameManager.player.Mana = GameManager.player.ManaMax;
        
		base.RemovedFromInventory(_player);
	}
}
