/*
 * Defines the Rat Monarch race as a player class. The constructor appends a formatted race text,
 * sets a fixed spriteNumber, four trait types and both name-list keys. SetupStats adds six mutagen
 * slots and applies three traits plus a CorrosiveEffect. It then lowers damage, health and mana
 * and refills health and mana to the new maxima. No handlers are registered, and GetSprite always
 * returns the sprite from spriteNumber.
 */
using UnityEngine;

public class ClassRatMonarch : PlayerClass {
    /// <summary>
    /// Rat Monarch race. Its race text gets 80 in its placeholder; the other races get 100, the Vampire 120.
    /// </summary>
    public ClassRatMonarch()
		: base(TextManager.getTextManager().GetText("ClassName_RatMonarch"), TextManager.getTextManager().GetText("ClassDesc_RatMonarch"), TextManager.getTextManager().GetText("ClassDesc2_RatMonarch"), "textures/HeroBase", 15) {
        portraitName = "RatMonarch";
		buildingName = "TownCrier";
		// The formatted race text follows the class description after a blank line.
		description = description + "\n\n" + string.Format( TextManager.getTextManager().GetText("RaceDesc_RatMonarch"), 80);
		spriteNumber = 22539;

        classTraits.Add(typeof(RatConvertEffect));
		classTraits.Add(typeof(RatBreedingEffect));
        classTraits.Add(typeof(RatLoyaltyEffect));
        classTraits.Add(typeof(RatAusterityEffect));

		// Like the Vampire, and unlike the other races, this one has a female name list too.
		firstNameListKeyMale = "ratMonarchNameList";
		firstNameListKeyFemale = "ratMonarchFemNameList";
		
		// The Chemist class uses the same building, TownCrier, and the same sprite number.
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
		
		// RatConvertEffect is not applied here, while CorrosiveEffect is added even though it is
		// not a trait.
		_player.Effects.AddEffect(typeof(RatBreedingEffect));
		_player.Effects.AddEffect(typeof(RatLoyaltyEffect));		
        _player.Effects.AddEffect(typeof(RatAusterityEffect));
		_player.Effects.AddEffect(typeof(CorrosiveEffect));
		
        // Both damage values are assigned 1, replacing earlier values rather than adjusting them.
        _player.BaseDamage = 1;
        _player.BaseDamageIncrease = 1;
        _player.HealthBonus -= 2;
        _player.HealthMax -= 2;
        // Health is reset after HealthMax is lowered, so current health matches the reduced
        // maximum; a HealthMax of 10 becomes 8 and Health becomes 8.
        _player.Health = _player.HealthMax;
        _player.ManaMax -= 2;
        // Mana follows the same order, so it ends equal to the lowered ManaMax.
        _player.Mana = _player.ManaMax;
    }

	/// <summary>
	/// Left empty, so this class adds no event handlers.
	/// </summary>
	public override void SetupHandlers(PlayerObject _player) {
        
    }
	/// <summary>
	/// The _human flag is ignored; the sprite always comes from spriteNumber with 1 and 1 as the
	/// other arguments.
	/// </summary>
	public override SpriteBase GetSprite( bool _human = false){
		return SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, 1,1);
	}
    
}
