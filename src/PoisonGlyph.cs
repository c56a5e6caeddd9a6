/*
 * A 5-mana poison glyph aimed at an enemy or a blank cell, carrying the stacking poison effect.
 * Its tooltip shows a level-scaled amount, and hovering simulates the mana spend around the cast.
 */
using UnityEngine;

public class PoisonGlyph : GlyphItem
{
	public PoisonGlyph() : base(0, 100, 5, typeof(LoadPoisonGlyphEvent), TextManager.getTextManager().GetText("InvItemName_PoisonGlyph"), "G_Poison")
	{
		spendManaImmediately = false;
		description = TextManager.getTextManager().GetText("InvItemDescription_PoisonGlyph");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_PoisonGlyph");
		longDescription = TextManager.getTextManager().GetText("InvItemLongDesc_PoisonGlyph");
		spriteNumber = 1024;
		AddedEffects.AddEffect(typeof(PoisonStackEnemyEffect));
		
		useType = InventoryItemUseInfo.EnemyOrBlank;
	}

	public override string Explanation
	{
		get
		{
			// The figure shown is 10 with no owner, otherwise 10 per owner level; for example, 30
			// at level 3.
			if (owner == null)
			{
				return string.Format(explanation, 10);
			}
			return string.Format(explanation, owner.Level * 10);
		}
	}

	public override void DoEnemyPrediction(PlayerObject _player, EnemyBase _enemy)
	{
		base.DoEnemyPrediction(_player, _enemy);
		
		// No AttackInfoObject is built here. Only the simulated mana spend wrapping the cast is
		// queued, with the not-enough-mana event as the fallback.
		EventManager.AddSimulatedEvent(new SpendManaEvent(_player, _player.CalcManaCost(ManaCost), new PoisonGlyphCastEvent(_player, this, _enemy), new NotEnoughManaEvent(_player, this)));
	}
}
