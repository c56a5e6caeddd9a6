/*
 * Defines the Half Dragon race as a player class. The constructor appends a formatted race text,
 * sets a fixed spriteNumber, four trait types and a male name list. SetupStats adds six mutagen
 * slots, raises HealthMax, and applies three traits plus a knockback effect and a
 * MagicDamageEffect. No handlers are registered, and GetSprite always returns the sprite from
 * spriteNumber.
 */
using UnityEngine;

public class ClassHalfDragon : PlayerClass {
    public ClassHalfDragon()
		: base(TextManager.getTextManager().GetText("ClassName_HalfDragon"), TextManager.getTextManager().GetText("ClassDesc_HalfDragon"), TextManager.getTextManager().GetText("ClassDesc2_HalfDragon"), "textures/HeroBase", 12) {
        portraitName = "HalfDragon";
		buildingName = "Alchemist02";
		// string.Format fills 100 into the race text's {0} placeholder before it is appended after
		// a blank line.
		description = description + "\n\n" + string.Format( TextManager.getTextManager().GetText("RaceDesc_HalfDragon"), 100);
		spriteNumber = 22540;

        classTraits.Add(typeof(HalfDragonConvertEffect));
		classTraits.Add(typeof(HalfDragonBreathEffect));
        classTraits.Add(typeof(HalfDragonTailEffect));
        classTraits.Add(typeof(HalfDragonStatureEffect));

		firstNameListKeyMale = "dragonNameList";
		
		// The Gorgon class uses this same building, Alchemist02, and this same sprite number.
		buildingSpriteNum = 54292;
    }

	public override void SetupStats(PlayerObject _player) {
		//set up stats
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.IIT_MUTAGEN));
		
		// Only HealthMax rises by 10; HealthBonus and Health are left untouched, whereas the
		// Priest raises HealthBonus and HealthMax together.
		_player.HealthMax += 10;		

		// HalfDragonConvertEffect is not applied; the other three traits become effects.
		_player.Effects.AddEffect(typeof(HalfDragonBreathEffect));
		_player.Effects.AddEffect(typeof(HalfDragonTailEffect));
		_player.Effects.AddEffect(typeof(HalfDragonStatureEffect));
		// KnockBackEffect is built with 20 through AddEffectInstance because AddEffect takes only
		// a type.
		_player.Effects.AddEffectInstance(typeof(KnockBackEffect), new KnockBackEffect(_player.Effects, 20));
		_player.Effects.AddEffect(typeof(MagicDamageEffect));		
	}

	/// <summary>
	/// Left empty, so this class adds no event handlers.
	/// </summary>
	public override void SetupHandlers(PlayerObject _player) {
	
	}
	/// <summary>
	/// The _human flag is ignored; the result always comes from spriteNumber.
	/// </summary>
	public override SpriteBase GetSprite( bool _human = false){
		return SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, 1,1);
	}
    
}
