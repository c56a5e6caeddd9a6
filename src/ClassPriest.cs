/*
 * Defines the Priest player class. The constructor sets text keys, portrait, building, name lists
 * and three trait types. SetupStats adds six mutagen slots, raises health bonus and maximum by 3,
 * sets potion power and applies the traits. CalcSpecificDamageBonus adds a per-enemy bonus that
 * depends only on whether the enemy carries UndeadEffect.
 */
using UnityEngine;

public class ClassPriest : PlayerClass {
	public ClassPriest() : base(TextManager.getTextManager().GetText("ClassName_Priest"), TextManager.getTextManager().GetText("ClassDesc_Priest"), TextManager.getTextManager().GetText("ClassDesc2_Priest"), "textures/HeroBase", 3) {
		portraitName = "Priest";
        buildingName = "Church01";
        
		//traits
		classTraits.Add(typeof(PriestGoodHealthEffect));
		classTraits.Add(typeof(PriestGoodDrinkEffect));
		classTraits.Add(typeof(PriestGoodGollyEffect));

        firstNameListKeyMale = "priestNameList";
		firstNameListKeyFemale = "priestFemNameList";

		buildingSpriteNum = 54288;
	}
	
	public override void SetupStats(PlayerObject _player) {
		//set up stats
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		
		// HealthBonus and HealthMax both rise by 3, but Health is not refilled here, unlike the
		// Rogue and Rat Monarch setups.
		_player.HealthBonus += 3;
		_player.HealthMax += 3;
		// This is an assignment, so any earlier value is replaced by 60; the Chemist assigns -30
		// to the same property.
		_player.HealthPotionPower = 60;

		_player.Effects.AddEffect(typeof(PriestGoodHealthEffect));
		_player.Effects.AddEffect(typeof(PriestGoodDrinkEffect));
		_player.Effects.AddEffect(typeof(PriestGoodGollyEffect));
	}

	public override void SetupHandlers(PlayerObject _player) {
		EventManager.AddHandler(new ClassPriestHandler());
	}
	
	/// <summary>
	/// Returns 100 for any enemy whose effects include UndeadEffect and 0 for every other enemy.
	/// For example, an undead target yields 100f and any other target yields 0f. _player and
	/// _attackInfo are not read.
	/// </summary>
	public override float CalcSpecificDamageBonus(PlayerObject _player, EnemyBase _enemy, AttackInfoObject _attackInfo) {
		if(_enemy.Effects.CheckEffect(typeof(UndeadEffect))) {
			return 100f;
		}
		return 0f;
	}
}
