/// <summary>
/// Defines the tutorial fighter class. It sets localized text, a Guard portrait, a fixed sprite
/// number and fighter name lists, and hides the class from the codex. At setup the player gets six
/// empty glyph slots with no starting glyph and no effects, and a ClassTutorialFighterHandler is
/// registered.
/// </summary>
public class ClassTutorialFighter : PlayerClass
{
	public ClassTutorialFighter()
		: base(TextManager.getTextManager().GetText("ClassName_TutorialFighter"), TextManager.getTextManager().GetText("ClassDesc_TutorialFighter"), TextManager.getTextManager().GetText("ClassDesc2_TutorialFighter"), "textures/HeroBase", 0)
	{
		portraitName = "Guard";

		// Sets an explicit sprite number, as the races do.
		spriteNumber = 22536;
		showCodex = false;
		firstNameListKeyMale = "fighterNameList";

		firstNameListKeyFemale = "fighterFemNameList";



		buildingSpriteNum = 54282;
	}

	public override void SetupStats(PlayerObject _player)
	{
		// Only slots are added here. Unlike the other classes, no item, nonFloorGlyph or effect is
		// set.
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
	}

	public override void SetupHandlers(PlayerObject _player)
	{
		EventManager.AddHandler(new ClassTutorialFighterHandler());
	}
}
