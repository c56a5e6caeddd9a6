/*
 * Builds the hero classes' starting items and glyphs, taking each name and description from the
 * text table as the object is constructed, so the texts are whatever TextManager returns at that
 * moment. The four items hand InventoryItem the same base values, texture path and Physical type
 * and differ only in their text keys; the two glyphs hand GlyphItem the event type that names them
 * and a sprite name.
 */
using UnityEngine;

// The starting items and glyphs that the hero classes hand out and that have no code of their own
// beyond their texts.

public class RationItem : InventoryItem
{
	/// <summary>
	/// Each key joins InvItemName_ or InvItemDescription_ with the item's name without its Item
	/// suffix, and must match the text table's key exactly.
	/// </summary>
	public RationItem() : base(0, 0, TextManager.getTextManager().GetText("InvItemName_Ration"), "textures/Bang", InventoryItemType.Physical)
	{
		description = TextManager.getTextManager().GetText("InvItemDescription_Ration");
	}
}

public class CompressionSealItem : InventoryItem
{
	public CompressionSealItem() : base(0, 0, TextManager.getTextManager().GetText("InvItemName_CompressionSeal"), "textures/Bang", InventoryItemType.Physical)
	{
		description = TextManager.getTextManager().GetText("InvItemDescription_CompressionSeal");
	}
}

public class TransmutationSealItem : InventoryItem
{
	public TransmutationSealItem() : base(0, 0, TextManager.getTextManager().GetText("InvItemName_TransmutationSeal"), "textures/Bang", InventoryItemType.Physical)
	{
		description = TextManager.getTextManager().GetText("InvItemDescription_TransmutationSeal");
	}
}

public class TranslocationSealItem : InventoryItem
{
	public TranslocationSealItem() : base(0, 0, TextManager.getTextManager().GetText("InvItemName_TranslocationSeal"), "textures/Bang", InventoryItemType.Physical)
	{
		description = TextManager.getTextManager().GetText("InvItemDescription_TranslocationSeal");
	}
}

public class DeathProtectionGlyph : GlyphItem
{
	public DeathProtectionGlyph() : base(0, 100, 0, typeof(LoadDeathProtectionGlyphEvent), TextManager.getTextManager().GetText("InvItemName_DeathProtectionGlyph"), "G_DeathProtection")
	{
		// Both glyphs set spendManaImmediately and useType after the GlyphItem constructor has
		// run, so these values replace whatever the base sets.
		spendManaImmediately = false;
		description = TextManager.getTextManager().GetText("InvItemDescription_DeathProtectionGlyph");
		useType = InventoryItemUseInfo.Player;
	}
}

public class BloodPowerGlyph : GlyphItem
{
	public BloodPowerGlyph() : base(0, 100, 0, typeof(LoadBloodPowerGlyphEvent), TextManager.getTextManager().GetText("InvItemName_BloodPowerGlyph"), "G_BloodPower")
	{
		spendManaImmediately = false;
		description = TextManager.getTextManager().GetText("InvItemDescription_BloodPowerGlyph");
		useType = InventoryItemUseInfo.Player;
	}
}
