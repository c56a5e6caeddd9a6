/*
 * A 4-mana knockback glyph aimed at an enemy or a blank cell. Hovering over an enemy simulates the
 * mana spend and cast, then queues an event that passes the attack info and the enemy to the UI.
 */
using UnityEngine;

public class KnockBackGlyph : GlyphItem
{
	public KnockBackGlyph() : base(0, 100, 4, typeof(LoadKnockBackGlyphEvent), TextManager.getTextManager().GetText("InvItemName_KnockBackGlyph"), "G_TeleMonster")
	{
		spendManaImmediately = false;
		description = TextManager.getTextManager().GetText("InvItemDescription_KnockBackGlyph");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_KnockBackGlyph");
		longDescription = TextManager.getTextManager().GetText("InvItemLongDesc_KnockBackGlyph");
		spriteNumber = 1029;
		useType = InventoryItemUseInfo.EnemyOrBlank;
	}
	
	public override void DoEnemyPrediction(PlayerObject _player, EnemyBase _enemy)
	{
		base.DoEnemyPrediction(_player, _enemy);
		
		// The same AttackInfoObject goes to the simulated cast and to the UI event, so both refer
		// to one attack record. The cost uses _player's modifiers, not GameManager.player's.
		AttackInfoObject temp = new AttackInfoObject(_player, _enemy);
		
		// spend mana event, kockback event
		EventManager.AddSimulatedEvent(new SpendManaEvent(_player, _player.CalcManaCost(ManaCost), new KnockBackGlyphCastEvent(_player, this, _enemy, temp), new NotEnoughManaEvent(_player, this)));
		
		//knockback prediction events
		EventManager.AddEvent(new UIProcessAttackInfoEvent(temp, _enemy));
	}
}
