/*
 * Defines the Thief player class. The constructor sets text keys, portrait, building, name lists
 * and three trait types. SetupStats adds six mutagen slots and applies the three traits as
 * effects. SetupHandlers registers one class handler. CalcSpecificDamageBonus grants a fixed bonus
 * only against enemies that were at full health when the attack began.
 */
using UnityEngine;

public class ClassThief : PlayerClass {
	public ClassThief() : base(TextManager.getTextManager().GetText("ClassName_Thief"), TextManager.getTextManager().GetText("ClassDesc_Thief"), TextManager.getTextManager().GetText("ClassDesc2_Thief"), "textures/HeroBase", 1) {
		portraitName = "Thief";
		buildingName = "ThiefDen01";
		
		//traits
		classTraits.Add(typeof(ThiefStabberEffect));
		classTraits.Add(typeof(ThiefHoarderEffect));
		classTraits.Add(typeof(ThiefSurvivorEffect));
		
		firstNameListKeyMale = "thiefNameList";
		firstNameListKeyFemale = "theifFemNameList";
		
		buildingSpriteNum = 54279;
	}
	
	public override void SetupStats(PlayerObject _player) {
		//set up stats
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
        
		// Each trait listed in the constructor becomes an effect here, with no extra stat changes.
		_player.Effects.AddEffect(typeof(ThiefStabberEffect));
		_player.Effects.AddEffect(typeof(ThiefHoarderEffect));
		_player.Effects.AddEffect(typeof(ThiefSurvivorEffect));
	}

	public override void SetupHandlers(PlayerObject _player) {
		EventManager.AddHandler(new ClassThiefHandler());
	}
	
	/// <summary>
	/// Compares the enemy's health at the start of the attack with its HealthMax. A HealthMax of 12
	/// with a starting health of 12 returns 30f, while a starting health of 11 returns 0f. _player
	/// is not read.
	/// </summary>
	public override float CalcSpecificDamageBonus(PlayerObject _player, EnemyBase _enemy, AttackInfoObject _attackInfo) {
		if (_attackInfo.enemyHealthStart >= _enemy.HealthMax) {
			return 30f;
		}
		return 0f;
	}
}
