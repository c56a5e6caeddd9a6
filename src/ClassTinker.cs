/*
 * Defines the Tinker player class. The constructor sets text keys, portrait, building, name lists
 * and three trait types. SetupStats adds six mutagen slots, applies the three traits as effects
 * and hands out five free seal items. SetupHandlers registers one class handler with the global
 * EventManager.
 */
using UnityEngine;

public class ClassTinker : PlayerClass {

    public ClassTinker() : base(TextManager.getTextManager().GetText("ClassName_Tinker"), TextManager.getTextManager().GetText("ClassDesc_Tinker"), TextManager.getTextManager().GetText("ClassDesc2_Tinker"), "textures/HeroBase", 13) {
		portraitName = "Tinker";
		buildingName = "ExplorerGuild";
		
		classTraits.Add(typeof(TinkerMerchantEffect));
		classTraits.Add(typeof(TinkerNegotiatorEffect));
        classTraits.Add(typeof(TinkerMacguyverEffect));
		
		firstNameListKeyMale = "tinkerNameList";
		firstNameListKeyFemale = "tinkerFemNameList";
		
		// The Crusader class uses this same sprite number and the same ExplorerGuild building.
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
		
		// The three trait types from the constructor become effects in the same order, before any
		// items are given.
		_player.Effects.AddEffect(typeof(TinkerMerchantEffect));
		_player.Effects.AddEffect(typeof(TinkerNegotiatorEffect));
        _player.Effects.AddEffect(typeof(TinkerMacguyverEffect));
        // Five separate items are given through AddFreeItem, each a new instance: two compression
        // seals, two transmutation seals and one translocation seal.
        _player.Inventory.AddFreeItem(new CompressionSealItem());
        _player.Inventory.AddFreeItem(new CompressionSealItem());
        _player.Inventory.AddFreeItem(new TransmutationSealItem());
        _player.Inventory.AddFreeItem(new TransmutationSealItem());
        _player.Inventory.AddFreeItem(new TranslocationSealItem());
    }
    
	/// <summary>
	/// One class handler is registered.
	/// </summary>
	public override void SetupHandlers(PlayerObject _player) {
		EventManager.AddHandler(new ClassTinkerHandler());
    }
}
