/*
 * Defines the Sorcerer player class, the only one here built on the textures/HeroWizard texture
 * instead of textures/HeroBase. The constructor sets text keys, portrait, building, name lists and
 * three trait types. SetupStats adds six mutagen slots, raises ManaMax and refills mana, then
 * applies the three traits as effects. SetupHandlers registers one class handler.
 */
using UnityEngine;

public class ClassSorcerer : PlayerClass {
    /// <summary>
    /// The texture argument differs from the other classes, which pass textures/HeroBase.
    /// </summary>
    public ClassSorcerer() : base(TextManager.getTextManager().GetText("ClassName_Sorcerer"), TextManager.getTextManager().GetText("ClassDesc_Sorcerer"), TextManager.getTextManager().GetText("ClassDesc2_Sorcerer"), "textures/HeroWizard", 6) {
		portraitName = "Sorcerer";
        buildingName = "WizardsTower02";

		//traits
		classTraits.Add(typeof(SorcererEssenseTransitEffect));
        classTraits.Add(typeof(SorcererArcaneKnowledgeEffect));
        classTraits.Add(typeof(SorcererManaShieldEffect));

		firstNameListKeyMale = "sorcererNameList";
		firstNameListKeyFemale = "sorcererFemNameList";

		buildingSpriteNum = 54286;
	}

	public override void SetupStats(PlayerObject _player) {
		//set up stats
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
        
		_player.ManaMax += 5;
		// Mana is refilled after ManaMax rises, so the player starts with full mana; a ManaMax of
		// 10 becomes 15, and Mana becomes 15.
		_player.Mana = _player.ManaMax;

        // The three trait types from the constructor become live effects in the same order.
        _player.Effects.AddEffect(typeof(SorcererEssenseTransitEffect));
        _player.Effects.AddEffect(typeof(SorcererArcaneKnowledgeEffect));
        _player.Effects.AddEffect(typeof(SorcererManaShieldEffect));
	}

	/// <summary>
	/// One class handler is registered with the global EventManager.
	/// </summary>
	public override void SetupHandlers(PlayerObject _player) {
		EventManager.AddHandler(new ClassSorcererHandler());
	}
}
