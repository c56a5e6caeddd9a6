/*
 * Defines the Goat Man race as a player class. The constructor appends a formatted race text to
 * the description, sets a fixed spriteNumber and four trait types, and sets only the male
 * name-list key. SetupStats adds six mutagen slots, applies three of the four traits as effects
 * and queues a starting ration. SetupHandlers registers an experience handler and a food handler.
 * GetSprite always draws the creature sprite rather than the hero texture.
 */
using UnityEngine;

// Goat Men

public class ClassGoatMan : PlayerClass {
    public ClassGoatMan()
        : base(TextManager.getTextManager().GetText("ClassName_GoatMan"), TextManager.getTextManager().GetText("ClassDesc_GoatMan"), TextManager.getTextManager().GetText("ClassDesc2_GoatMan"), "textures/HeroBase", 12) {
        portraitName = "GoatMan";
		buildingName = "Alchemist02";
		// string.Format puts 100 into the race text's {0} placeholder, and that result follows the
		// class description after a blank line.
		description = description + "\n\n" + string.Format( TextManager.getTextManager().GetText("RaceDesc_GoatMan"), 100);
		spriteNumber = 22538;

        classTraits.Add(typeof(GoatManConvertEffect));
        classTraits.Add(typeof(GoatManDiverEffect));
        classTraits.Add(typeof(GoatManPrototypeEffect));
        classTraits.Add(typeof(GoatManHerbivoreEffect));

        // firstNameListKeyFemale is not assigned here, so it keeps whatever value the base class
        // gives it.
        firstNameListKeyMale = "goatNameList";
		
		buildingSpriteNum = 54293;
    }

	public override void SetupStats(PlayerObject _player) {
		//set up stats
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));

        // GoatManConvertEffect is in classTraits but is not applied here; only the other three
        // traits become effects.
        _player.Effects.AddEffect(typeof(GoatManDiverEffect));
        _player.Effects.AddEffect(typeof(GoatManPrototypeEffect));
        _player.Effects.AddEffect(typeof(GoatManHerbivoreEffect));

        //goatman rations
        // The ration goes through the event queue rather than straight into the inventory, so it
        // arrives when the event is processed.
        EventManager.AddEvent(new InventoryAddItemEvent(_player, new RationItem()));
    }

	public override void SetupHandlers(PlayerObject _player) {
        EventManager.AddHandler(new GoatManExperienceHandler());
        EventManager.AddHandler(new PlayerFoodHandler());
    }
	
	/// <summary>
	/// Ignores _human and always returns the sprite for spriteNumber, passing 1 and 1 as the
	/// remaining arguments.
	/// </summary>
	public override SpriteBase GetSprite( bool _human = false){
		return SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, 1,1);
	}
    
}
