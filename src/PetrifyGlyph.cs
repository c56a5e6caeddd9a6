/*
 * A 5-mana petrify glyph for non-boss enemies or blank cells, carrying the petrify experience
 * effect. Mana is only checked at use.
 */
using UnityEngine;

public class PetrifyGlyph : GlyphItem
{
	public PetrifyGlyph() : base(0, 100, 5, typeof(LoadPetrifyGlyphEvent), TextManager.getTextManager().GetText("InvItemName_PetrifyGlyph"), "G_Petrify")
	{
		spendManaImmediately = false;
		description = TextManager.getTextManager().GetText("InvItemDescription_PetrifyGlyph");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_PetrifyGlyph");
		longDescription = TextManager.getTextManager().GetText("InvItemLongDesc_PetrifyGlyph");
		spriteNumber = 1031;
		AddedEffects.AddEffect(typeof(PetrifyExperienceEffect));
		
		useType = InventoryItemUseInfo.NonBossEnemyOrBlank;
	}

	public override void DoEnemyPrediction(PlayerObject _player, EnemyBase _enemy)
	{
		base.DoEnemyPrediction(_player, _enemy);
		
		// Bosses get no simulated cast, in line with the NonBossEnemyOrBlank use type. Hovering
		// over a boss adds only what the base prediction queues.
		if (!_enemy.IsBoss)
		{
			EventManager.AddSimulatedEvent(new SpendManaEvent(_player, _player.CalcManaCost(ManaCost), new PetrifyGlyphCastEvent(_player, this, _enemy), new NotEnoughManaEvent(_player, this)));
		}
	}
}
