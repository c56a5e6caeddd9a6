/*
 * Defines the Fighter player class. The constructor sets text keys, portrait, building, name lists
 * and three trait types. SetupStats adds six mutagen slots and applies the three traits plus a
 * LearningEffect that is not in the trait list. It then overwrites the experience threshold.
 * SetupHandlers registers two handlers, where most of these classes register one or none.
 */
using UnityEngine;

public class ClassFighter : PlayerClass {

	public ClassFighter() : base(TextManager.getTextManager().GetText("ClassName_Fighter"), TextManager.getTextManager().GetText("ClassDesc_Fighter"), TextManager.getTextManager().GetText("ClassDesc2_Fighter"), "textures/HeroBase", 0) {
		portraitName = "Fighter";
		buildingName = "AdventurersGuild01";

		classTraits.Add(typeof(FighterInstinctsEffect));
        classTraits.Add(typeof(FighterVeteranEffect));
        classTraits.Add(typeof(FighterPitDogEffect));

		firstNameListKeyMale = "fighterNameList";
		firstNameListKeyFemale = "fighterFemNameList";

		buildingSpriteNum = 54282;
	}

	public override void SetupStats(PlayerObject _player) {
		//set up stats
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));

        _player.Effects.AddEffect(typeof(FighterInstinctsEffect));
        _player.Effects.AddEffect(typeof(FighterVeteranEffect));
        _player.Effects.AddEffect(typeof(FighterPitDogEffect));
		
		// LearningEffect is applied on top of the three traits and is absent from classTraits.
		_player.Effects.AddEffect(typeof(LearningEffect));

		//level up takes more exp
		_player.ExpNextLevel = 4;
	}

	/// <summary>
	/// Two handlers go to the global EventManager: the class handler first, then a
	/// PlayerDeathProtectionHandler.
	/// </summary>
	public override void SetupHandlers(PlayerObject _player) {
		EventManager.AddHandler(new ClassFighterHandler());
		EventManager.AddHandler(new PlayerDeathProtectionHandler());
	}

}
