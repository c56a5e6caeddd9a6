/*
 * Defines the Chemist player class. The constructor sets the display text keys, portrait, town
 * building, name-list keys and three trait types. SetupStats then prepares a given player: it adds
 * six mutagen slots, applies those same three traits as live effects, gives a Might glyph whose
 * type is recorded in nonFloorGlyph, and overwrites both potion powers. SetupHandlers registers
 * one class handler with the global EventManager.
 */
using UnityEngine;

public class ClassChemist : PlayerClass {

	public ClassChemist() : base(TextManager.getTextManager().GetText("ClassName_Chemist"), TextManager.getTextManager().GetText("ClassDesc_Chemist"), TextManager.getTextManager().GetText("ClassDesc2_Chemist"), "textures/HeroBase", 15) {
		portraitName = "Chemist";
		buildingName = "TownCrier";
		classTraits.Add(typeof(ChemistMightStackingEffect));
        classTraits.Add(typeof(ChemistPreservativesEffect));
        classTraits.Add(typeof(ChemistColourantsEffect));

		firstNameListKeyMale = "chemistNameList";
		firstNameListKeyFemale = "chemistFemNameList";

		// The Rat Monarch class uses this same building sprite number and the same TownCrier
		// building.
		buildingSpriteNum = 54294;
	}

	public override void SetupStats(PlayerObject _player) {
		//set up stats
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		


        _player.Effects.AddEffect(typeof(ChemistMightStackingEffect));
		_player.Inventory.AddFreeItem(new MightGlyph());
		// nonFloorGlyph stores only the glyph's type; the glyph instance itself went into the
		// inventory on the line above.
		nonFloorGlyph = typeof(MightGlyph);
        _player.Effects.AddEffect(typeof(ChemistPreservativesEffect));
        _player.Effects.AddEffect(typeof(ChemistColourantsEffect));

		// Both potion powers are assigned rather than adjusted, so any earlier value on the player
		// is replaced by -30.
		_player.HealthPotionPower = -30;
		_player.ManaPotionPower = -30;
	}

	public override void SetupHandlers(PlayerObject _player) {
		EventManager.AddHandler(new ClassChemistHandler());
	}
	

}
