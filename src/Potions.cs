using UnityEngine;

/// <summary>
/// How a poison was cured.
/// </summary>
public enum CureTypeEnum { HealthPotion }

/// <summary>
/// Base of the potions: charges, and a value that may be counted per charge.
/// </summary>
public class PotionBaseItem : InventoryItem
{
	public int Charges;
	public bool ConvertPerCharge;
	protected int valuePerCharge;

	public PotionBaseItem(int _value, int _conversionValue, string _name, string _spriteName, InventoryItemType _itemType) : base(_value, _conversionValue, _name, _spriteName, _itemType)
	{
	}
}

public class ManaPotionItem : PotionBaseItem
{
	public ManaPotionItem() : base(10, 10, TextManager.getTextManager().GetText("InvItemName_ManaPotion"), "textures/ManaPotion", InventoryItemType.Usable)
	{
		description = TextManager.getTextManager().GetText("InvItemDescription_ManaPotion");
		Charges = 1;
	}
}

/// <summary>
/// A hero class whose heal glyph heals more.
/// </summary>
public class ClassPaladin : PlayerClass
{
	public ClassPaladin() : base(TextManager.getTextManager().GetText("ClassName_Paladin"), TextManager.getTextManager().GetText("ClassDesc_Paladin"), TextManager.getTextManager().GetText("ClassDesc2_Paladin"), "textures/HeroBase", 0)
	{
	}
}
