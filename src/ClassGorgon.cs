/*
 * Defines the Gorgon race as a player class. The constructor appends a formatted race text, sets a
 * fixed spriteNumber, four trait types and a male name list. SetupStats adds six mutagen slots and
 * halves damage by assignment. It applies three traits plus several parameterised combat effects
 * and gives a Wall Blast glyph recorded in nonFloorGlyph. One attack handler is registered, and
 * GetSprite always returns the sprite from spriteNumber.
 */
using UnityEngine;

public class ClassGorgon : PlayerClass {
    public ClassGorgon()
		: base(TextManager.getTextManager().GetText("ClassName_Gorgon"), TextManager.getTextManager().GetText("ClassDesc_Gorgon"), TextManager.getTextManager().GetText("ClassDesc2_Gorgon"), "textures/HeroBase", 12) {
        portraitName = "Gorgon";
		buildingName = "Alchemist02";
		// The value 100 fills the race text's {0} placeholder, and the result follows the
		// description after a blank line.
		description = description + "\n\n" + string.Format( TextManager.getTextManager().GetText("RaceDesc_Gorgon"), 100);
		spriteNumber = 22542;

        classTraits.Add(typeof(GorgonConvertEffect));
		classTraits.Add(typeof(GorgonAzureBodyEffect));
        classTraits.Add(typeof(GorgonSapphireLocksEffect));
        classTraits.Add(typeof(GorgonAmethystStareEffect));

		firstNameListKeyMale = "gorgonNameList";
		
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


		// This is an assignment, not a subtraction: any earlier bonus is replaced by -50. The Monk
		// instead subtracts from the current value.
		_player.BonusDamagePercentage = -50;
        // GorgonConvertEffect stays in classTraits without being applied; only the other three
        // traits become effects.
        _player.Effects.AddEffect(typeof(GorgonAzureBodyEffect));
        _player.Effects.AddEffect(typeof(GorgonSapphireLocksEffect));
        _player.Effects.AddEffect(typeof(GorgonAmethystStareEffect));
        // AddEffectInstance takes a prebuilt effect so constructor arguments can be passed; here
        // the numbers 10 and 5 go to those constructors as given.
        _player.Effects.AddEffectInstance(typeof(DeathGazeStrikeEffect_player), new DeathGazeStrikeEffect_player(_player.Effects, 10));
        _player.Effects.AddEffectInstance(typeof(PoisonStackStrikeEffect), new PoisonStackStrikeEffect(_player.Effects, 5));
        // The resist effect reads MaxResistance at this point in setup, so any change to the cap
        // must happen before this line.
        _player.Effects.AddEffectInstance(typeof(PhysicalResistEffect), new PhysicalResistEffect(_player.Effects, 25.0f, _player.MaxResistance));
        _player.Effects.AddEffect(typeof(ImmuneDeathGazeEffect_player));

        // Carry around a Wall Blast
        _player.Inventory.AddItem(new WallBlastGlyph());
        // The glyph enters through AddItem, whereas the Chemist's glyph uses AddFreeItem. In both
        // cases only its type is stored here.
        nonFloorGlyph = typeof(WallBlastGlyph);
    }

	public override void SetupHandlers(PlayerObject _player) {
		EventManager.AddHandler(new GorgonAttackHandler());
	}
	/// <summary>
	/// Ignores _human and always returns the sprite for spriteNumber with 1 and 1 as the other
	/// arguments.
	/// </summary>
	public override SpriteBase GetSprite( bool _human = false){
		return SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, 1,1);
	}
    
}
