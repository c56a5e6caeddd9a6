/*
 * Defines the Monk player class. The constructor sets text keys, portrait, building, name lists
 * and three trait types. SetupStats adds six mutagen slots and sets the resistance cap, a lower
 * damage bonus, base damage and regeneration. It then applies the three traits and a 50-point
 * physical resist. SetupHandlers registers one class handler.
 */
using UnityEngine;

//class docs:
//monk: better resists, but reduced damage modifier

public class ClassMonk : PlayerClass {
    public ClassMonk() : base(TextManager.getTextManager().GetText("ClassName_Monk"), TextManager.getTextManager().GetText("ClassDesc_Monk"), TextManager.getTextManager().GetText("ClassDesc2_Monk"), "textures/HeroBase", 7) {
        portraitName = "Monk";
		buildingName = "Church02";
        classTraits.Add(typeof(MonkHandToHandEffect));
        classTraits.Add(typeof(MonkDisciplineEffect));
        classTraits.Add(typeof(MonkDiamondBodyEffect));       

        firstNameListKeyMale = "monkNameList";
		firstNameListKeyFemale = "monkFemNameList";

		buildingSpriteNum = 54289;
    }

	public override void SetupStats(PlayerObject _player) {
		//set up stats
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		
		// MaxResistance has to be set before the PhysicalResistEffect below is built, because that
		// effect reads the cap at construction.
		_player.MaxResistance = 75;
		// This subtracts from the current bonus instead of assigning, so a player starting at 0
		// ends at -20.
		_player.BonusDamagePercentage -= 20;
		// Both base damage values are assigned 3, replacing earlier values; the Rat Monarch
		// assigns 1 to the same pair.
		_player.BaseDamage = 3;
		_player.BaseDamageIncrease = 3;
		_player.HealthRegen = 2f;

		_player.Effects.AddEffect(typeof(MonkHandToHandEffect));
		_player.Effects.AddEffect(typeof(MonkDisciplineEffect));
		_player.Effects.AddEffect(typeof(MonkDiamondBodyEffect));
		// The cap is read from GameManager.player rather than _player, so it equals the 75 set
		// above only when both refer to the same player object.
		_player.Effects.AddEffectInstance(typeof(PhysicalResistEffect), new PhysicalResistEffect(_player.Effects, 50.0f, GameManager.player.MaxResistance));
	}

	public override void SetupHandlers(PlayerObject _player) {
		EventManager.AddHandler(new ClassMonkHandler());
	}
}
