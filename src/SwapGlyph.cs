/*
 * An 8-mana swap glyph aimed at a swappable monster in the room. Mana is only checked at use, and
 * hovering previews the cast.
 */
using UnityEngine;

public class SwapGlyph : GlyphItem
{
	public SwapGlyph() : base(0, 100, 8, typeof(LoadSwapGlyphEvent), TextManager.getTextManager().GetText("InvItemName_SwapGlyph"), "G_TeleSelf")
	{
		spendManaImmediately = false;
		description = TextManager.getTextManager().GetText("InvItemDescription_SwapGlyph");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_SwapGlyph");
		longDescription = TextManager.getTextManager().GetText("InvItemLongDesc_SwapGlyph");
		spriteNumber = 1036;
		useType = InventoryItemUseInfo.SwappableMonsterFromRoom;
	}
	
	public override void DoEnemyPrediction(PlayerObject _player, EnemyBase _enemy)
	{
		base.DoEnemyPrediction(_player, _enemy);
		
		// Hovering over a target simulates the mana spend wrapping the swap cast. If mana runs
		// short, the not-enough-mana event is the fallback.
		EventManager.AddSimulatedEvent(new SpendManaEvent(_player, _player.CalcManaCost(ManaCost), new SwapGlyphCastEvent(_player, this, _enemy), new NotEnoughManaEvent(_player, this)));
	}
}
