/*
 * Defines the Crusader player class. The constructor fills in text keys, portrait, building, name
 * lists and three trait types. SetupStats adds six mutagen slots and applies the three traits as
 * effects. It also adds three immunity effects, for poison, mana burn and curse, that are not in
 * the trait list. SetupHandlers registers one class handler with the global EventManager.
 */
using UnityEngine;

public class ClassCrusader : PlayerClass {
	public ClassCrusader() : base(TextManager.getTextManager().GetText("ClassName_Crusader"), TextManager.getTextManager().GetText("ClassDesc_Crusader"), TextManager.getTextManager().GetText("ClassDesc2_Crusader"), "textures/HeroBase", 14) {
		portraitName = "Crusader";
		buildingName = "ExplorerGuild";
		classTraits.Add(typeof(CrusaderScarsEffect));
        classTraits.Add(typeof(CrusaderMomentumEffect));
        classTraits.Add(typeof(CrusaderMartyrEffect));

		firstNameListKeyMale = "crusaderNameList";
		firstNameListKeyFemale = "crusaderFemNameList";

		// The Tinker class uses this same sprite number and the same ExplorerGuild building.
		buildingSpriteNum = 54291;
	}
	
	public override void SetupStats(PlayerObject _player) {
		//set up stats
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));

        // Each trait type added to classTraits in the constructor becomes a live effect here, in
        // the same order.
        _player.Effects.AddEffect(typeof(CrusaderScarsEffect));
        _player.Effects.AddEffect(typeof(CrusaderMomentumEffect));
        _player.Effects.AddEffect(typeof(CrusaderMartyrEffect));
		// These three immunities are applied only as effects; they are never added to classTraits,
		// so they do not appear in the trait list.
		_player.Effects.AddEffect(typeof(ImmunePoisonEffect_player));
		_player.Effects.AddEffect(typeof(ImmuneManaBurnEffect_player));
		_player.Effects.AddEffect(typeof(ImmuneCurseEffect_player));
	}

	public override void SetupHandlers(PlayerObject _player) {
		EventManager.AddHandler(new ClassCrusaderHandler());
	}
}
