/*
 * Defines the Rogue player class. The constructor sets text keys, portrait, building, name lists
 * and three trait types. SetupStats adds six mutagen slots, applies the traits and a dodge effect,
 * lowers health and refills it, and raises the damage bonus. It then adds a FirstStrikeEffect.
 * SetupHandlers registers one class handler.
 */
using UnityEngine;

public class ClassRogue : PlayerClass {
    public ClassRogue() : base(TextManager.getTextManager().GetText("ClassName_Rogue"), TextManager.getTextManager().GetText("ClassDesc_Rogue"), TextManager.getTextManager().GetText("ClassDesc2_Rogue"), "textures/HeroBase", 5) {
        portraitName = "Rogue";
		buildingName = "ThiefDen02";

        classTraits.Add(typeof(RogueDangerousEffect));
        classTraits.Add(typeof(RogueDexterousEffect));
        classTraits.Add(typeof(RogueEvasiveEffect));

        firstNameListKeyMale = "rogueNameList";
		firstNameListKeyFemale = "rogueFemNameList";

		buildingSpriteNum = 54280;
    }

	public override void SetupStats(PlayerObject _player) {
		//set up stats
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));

        _player.Effects.AddEffect(typeof(RogueDangerousEffect));
        _player.Effects.AddEffect(typeof(RogueDexterousEffect));
        _player.Effects.AddEffect(typeof(RogueEvasiveEffect));
		// DodgeEffect is built with 20 through AddEffectInstance, since AddEffect takes only a
		// type.
		_player.Effects.AddEffectInstance(typeof(DodgeEffect), new DodgeEffect(_player.Effects, 20));
		
		_player.HealthBonus -= 5;
		_player.HealthMax -= 5;
		// Health is reset after both health values drop by 5, so it cannot stay above the new
		// maximum; a HealthMax of 10 becomes 5, and Health becomes 5.
		_player.Health = _player.HealthMax;
		
		// This adds to the existing bonus rather than assigning, so a player starting at 0 ends at
		// 40.
		_player.BonusDamagePercentage += 40;
        // FirstStrikeEffect is applied without being listed in classTraits.
        _player.Effects.AddEffect(typeof(FirstStrikeEffect));
    }

	public override void SetupHandlers(PlayerObject _player) {
        EventManager.AddHandler(new ClassRogueHandler());
    }
}
