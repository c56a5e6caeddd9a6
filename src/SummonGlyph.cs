/*
 * A 5-mana summon glyph that can only be used on the player. It checks mana at use rather than
 * paying it, and adds no preview or use check beyond GlyphItem's.
 */
using UnityEngine;

public class SummonGlyph : GlyphItem
{
	public SummonGlyph() : base(0, 100, 5, typeof(LoadSummonGlyphEvent), TextManager.getTextManager().GetText("InvItemName_SummonGlyph"), "G_Summon")
	{
		spendManaImmediately = false;
		description = TextManager.getTextManager().GetText("InvItemDescription_SummonGlyph");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_SummonGlyph");
		longDescription = TextManager.getTextManager().GetText("InvItemLongDesc_SummonGlyph");
		spriteNumber = 1026;
		useType = InventoryItemUseInfo.Player;
	}
}
