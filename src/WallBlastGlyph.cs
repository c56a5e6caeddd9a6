/*
 * A 6-mana wall blast glyph that targets by the RookEnemyOrBlank rule and carries the stone skin
 * effect. Mana is only checked at use, and there is no custom preview.
 */
using UnityEngine;

public class WallBlastGlyph : GlyphItem
{
	public WallBlastGlyph() : base(0, 100, 6, typeof(LoadWallBlastGlyphEvent), TextManager.getTextManager().GetText("InvItemName_WallBlastGlyph"), "G_Endwall")
	{
		spendManaImmediately = false;
		description = TextManager.getTextManager().GetText("InvItemDescription_WallBlastGlyph");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_WallBlastGlyph");
		longDescription = TextManager.getTextManager().GetText("InvItemLongDesc_WallBlastGlyph");
		spriteNumber = 1027;
		AddedEffects.AddEffect(typeof(StoneSkinEffect));
		
		useType = InventoryItemUseInfo.RookEnemyOrBlank;
	}
}
