/*
 * A 3-mana glyph used on the player or a blank cell. It carries a one-off first strike effect and
 * cannot be used while that effect's handler is registered.
 */
using UnityEngine;

public class FirstStrikeGlyph : GlyphItem
{
	public FirstStrikeGlyph() : base(0, 100, 3, typeof(LoadFirstStrikeGlyphEvent), TextManager.getTextManager().GetText("InvItemName_FirstStrikeGlyph"), "G_FirstStrike")
	{
		spendManaImmediately = false;
		description = TextManager.getTextManager().GetText("InvItemDescription_FirstStrikeGlyph");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_FirstStrikeGlyph");
		longDescription = TextManager.getTextManager().GetText("InvItemLongDesc_FirstStrikeGlyph");
		spriteNumber = 1035;
		
		AddedEffects.AddEffect(typeof(OnceOffFirstStrikeEffect));
		useType = InventoryItemUseInfo.PlayerOrBlank;
	}

	public override bool CanUseNow()
	{
		bool returnValue = base.CanUseNow();
		
		// A registered OnceOffFirstStrikeHandler makes the glyph unusable even when the base check
		// returned true.
		GameEventHandler firstStrikeHandler = EventManager.GetHandlerByType(typeof(OnceOffFirstStrikeHandler));
		if (firstStrikeHandler != null) returnValue = false;
		
		return returnValue;
	}
}
