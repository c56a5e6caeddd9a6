/// <summary>
/// Sets up the Transmuter player class. The constructor fills in display text, portrait, building
/// and name-list keys, and lists three trait effect types. SetupStats then gives a player six glyph
/// slots, a free RevealGlyph and live effects of those same three types. SetupHandlers registers
/// one ClassTransmuterHandler with the EventManager.
/// </summary>
public class ClassTransmuter : PlayerClass
{
	public ClassTransmuter()
		: base(TextManager.getTextManager().GetText("ClassName_Transmuter"), TextManager.getTextManager().GetText("ClassDesc_Transmuter"), TextManager.getTextManager().GetText("ClassDesc2_Transmuter"), "textures/HeroBase", 12)
	{
		portraitName = "Transmuter";
		buildingName = "ExplorerGuild";
		// These three types are listed as the class's traits, and SetupStats adds the same three
		// types as live effects on the player, so the two lists mirror each other.
		classTraits.Add(typeof(TransmuterFocusEffect));
		classTraits.Add(typeof(TransmuterDungeonLoreEffect));
		classTraits.Add(typeof(TransmuterSpiritSwordEffect));
		firstNameListKeyMale = "transmuterNameList";

		firstNameListKeyFemale = "transmuterFemNameList";



		buildingSpriteNum = 54291;
	}

	public override void SetupStats(PlayerObject _player)
	{
		// Six glyph slots are added one by one. The free RevealGlyph is given only after all of
		// them exist.
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddFreeItem(new RevealGlyph());
		// The starting glyph type is stored on this class object, not on the player.
		nonFloorGlyph = typeof(RevealGlyph);
		_player.Effects.AddEffect(typeof(TransmuterFocusEffect));
		_player.Effects.AddEffect(typeof(TransmuterDungeonLoreEffect));
		_player.Effects.AddEffect(typeof(TransmuterSpiritSwordEffect));
	}

	public override void SetupHandlers(PlayerObject _player)
	{
		EventManager.AddHandler(new ClassTransmuterHandler());
	}
}
