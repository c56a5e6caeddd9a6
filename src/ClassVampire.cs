/*
 * Defines the Vampire class. It sets its own sprite number, returns that sprite from GetSprite and
 * appends a race description to its class description. SetupStats gives six glyph slots, fixed
 * regeneration values, three vampire effects, parameterized sanguine and life-steal instances and
 * two immunities. No starting glyph is given and no event handler is registered.
 */
using System;

public class ClassVampire : PlayerClass
{
	public ClassVampire()
		: base(TextManager.getTextManager().GetText("ClassName_Vampire"), TextManager.getTextManager().GetText("ClassDesc_Vampire"), TextManager.getTextManager().GetText("ClassDesc2_Vampire"), "textures/HeroBase", 12)
	{
		portraitName = "Vampire";
		buildingName = "Alchemist02";
		// The race text is formatted with 120 as its single argument and joined after a blank
		// line.
		description = description + "\n\n" + String.Format(TextManager.getTextManager().GetText("RaceDesc_Vampire"), 120);
		spriteNumber = 22541;
		classTraits.Add(typeof(VampireConvertEffect));
		classTraits.Add(typeof(VampireUndeadEffect));
		classTraits.Add(typeof(VampireDamnedEffect));
		classTraits.Add(typeof(VampireThirstEffect));
		firstNameListKeyMale = "vampireNameList";

		firstNameListKeyFemale = "vampireFemNameList";




		buildingSpriteNum = 54292;
	}

	public override void SetupStats(PlayerObject _player)
	{
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		// Regeneration is set to fixed values here rather than adjusted from whatever the player
		// already had.
		_player.HealthRegen = 1.0f;
		_player.ManaRegen = 1;
		_player.Effects.AddEffect(typeof(VampireUndeadEffect));
		_player.Effects.AddEffect(typeof(VampireDamnedEffect));
		_player.Effects.AddEffect(typeof(VampireThirstEffect));
		// These two go through AddEffectInstance with objects built here, so their constructor
		// arguments, 0.1f and 1, reach the effect. AddEffect takes only a type.
		_player.Effects.AddEffectInstance(typeof(SanguineEffect), new SanguineEffect(_player.Effects, 0.1f));
		_player.Effects.AddEffectInstance(typeof(PlayerLifeStealEffect), new PlayerLifeStealEffect(_player.Effects, 1));
		_player.Effects.AddEffect(typeof(ImmuneManaBurnEffect_player));
		_player.Effects.AddEffect(typeof(ImmunePoisonEffect_player));
	}

	public override void SetupHandlers(PlayerObject _player)
	{
	}

	/// <summary>
	/// The _human flag is ignored. The sprite always comes from spriteNumber as set in the
	/// constructor.
	/// </summary>
	public override SpriteBase GetSprite(bool _human = false)
	{
		return SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber);
	}
}
