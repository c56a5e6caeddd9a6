/*
 * A 5-mana heal glyph cast on the player or a blank cell. It also removes player poison, shows
 * healing scaled by level, and refuses to be used when there is nothing to heal or cure.
 */
using UnityEngine;

public class HealGlyph : GlyphItem
{
	public HealGlyph() : base(0, 100, 5, typeof(LoadHealGlyphEvent), TextManager.getTextManager().GetText("InvItemName_HealGlyph"), "G_Heal")
	{
		spendManaImmediately = false;
		spriteNumber = 1028;
		description = TextManager.getTextManager().GetText("InvItemDescription_HealGlyph");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_HealGlyph");
		longDescription = TextManager.getTextManager().GetText("InvItemLongDesc_HealGlyph");
		RemovedEffects.AddEffect(typeof(PoisonPlayerEffect));
		useType = InventoryItemUseInfo.PlayerOrBlank;
	}

	public override string Explanation
	{
		get
		{
			if (owner != null){
				// The class check reads GameManager.player, not owner. A Paladin sees 5 per level
				// and any other class sees 4, so at level 3 the text shows 15 or 12.
				if (GameManager.player.Class.GetType() == typeof(ClassPaladin))
				{
					return string.Format(explanation, owner.Level * 5);
				}
				else{
					return string.Format(explanation, owner.Level * 4);
				}
			}
			else
			{
				return string.Format(explanation, 4);
			}
		}
	}

	public override bool CanUseNow()
	{
		bool returnValue = base.CanUseNow();

        if (owner == null) return false;
        // Use is blocked only when health is full and the player is not poisoned, so a poisoned
        // player at full health can still cast.
        if (Owner.Health >= Owner.HealthMax && !Owner.Effects.CheckEffect(typeof(PoisonPlayerEffect))) returnValue = false;

		return returnValue;
	}
}
