/*
 * A 2-mana glyph cast on the player or a blank cell that adds the might effect. It refuses a
 * second cast while might is already active.
 */
using UnityEngine;

public class MightGlyph : GlyphItem
{
	public MightGlyph() : base(0, 100, 2, typeof(LoadMightGlyphEvent), TextManager.getTextManager().GetText("InvItemName_MightGlyph"), "G_Might")
	{
		spendManaImmediately = false;
		description = TextManager.getTextManager().GetText("InvItemDescription_MightGlyph");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_MightGlyph");
		longDescription = TextManager.getTextManager().GetText("InvItemLongDesc_MightGlyph");
		spriteNumber = 1030;
		
		AddedEffects.AddEffect(typeof(MightEffect));

		useType = InventoryItemUseInfo.PlayerOrBlank;
	}

	public override bool CanUseNow()
	{
		bool returnValue = base.CanUseNow();

        if (owner == null) return false;

		// Recasting is blocked while MightEffect is active, unless ChemistMightStackingEffect is
		// also present.
		if (Owner.Effects.CheckEffect(typeof(MightEffect)) && !Owner.Effects.CheckEffect(typeof(ChemistMightStackingEffect)))
		{
			returnValue = false;
		}


		return returnValue;
	}
}
