/// <summary>
/// Defines the Wizard class. Setup gives six glyph slots, sets ManaCostModifier to -1, hands over a
/// FireballGlyph with Value 0 and adds three magic trait effects. SetupHandlers registers a
/// ClassWizardHandler.
/// </summary>
public class ClassWizard : PlayerClass
{
	public ClassWizard()
		: base(TextManager.getTextManager().GetText("ClassName_Wizard"), TextManager.getTextManager().GetText("ClassDesc_Wizard"), TextManager.getTextManager().GetText("ClassDesc2_Wizard"), "textures/HeroBase", 2)
	{
		portraitName = "Wizard";
		buildingName = "WizardsTower01";
		classTraits.Add(typeof(WizardMagicSenseEffect));
		classTraits.Add(typeof(WizardMagicAffinityEffect));
		classTraits.Add(typeof(WizardMagicAttunementEffect));
		firstNameListKeyMale = "wizardNameList";

		firstNameListKeyFemale = "wizardFemNameList";



		buildingSpriteNum = 54285;
	}

	public override void SetupStats(PlayerObject _player)
	{
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));

		_player.ManaCostModifier = -1;
		// Unlike the AddFreeItem calls in the other classes, this glyph has its Value set to 0 and
		// is sent as an InventoryAddItemEvent, so it goes through the EventManager's event path
		// instead of a direct inventory call.
		InventoryItem item = new FireballGlyph();
		item.Value = 0;
		EventManager.AddEvent(new InventoryAddItemEvent(_player, item));
		nonFloorGlyph = typeof(FireballGlyph);
		_player.Effects.AddEffect(typeof(WizardMagicSenseEffect));
		_player.Effects.AddEffect(typeof(WizardMagicAffinityEffect));
		_player.Effects.AddEffect(typeof(WizardMagicAttunementEffect));
	}

	public override void SetupHandlers(PlayerObject _player)
	{
		EventManager.AddHandler(new ClassWizardHandler());
	}
}
