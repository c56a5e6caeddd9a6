/*
 * A 2-mana reveal glyph cast on the player or a blank cell. It keeps GlyphItem's default of paying
 * mana at use, and it fires RevealGlyphCastEvent directly rather than a load event.
 */
using UnityEngine;

public class RevealGlyph : GlyphItem
{
	public RevealGlyph() : base(0, 100, 2, typeof(RevealGlyphCastEvent), TextManager.getTextManager().GetText("InvItemName_RevealGlyph"), "G_Reveal")
	{
		description = TextManager.getTextManager().GetText("InvItemDescription_RevealGlyph");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_RevealGlyph");
		longDescription = TextManager.getTextManager().GetText("InvItemLongDesc_RevealGlyph");
		spriteNumber  = 1025;
		
		useType = InventoryItemUseInfo.PlayerOrBlank;
	}
}
