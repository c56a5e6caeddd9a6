/*
 * Defines the berserker player class on PlayerClass. The constructor supplies localized texts, the
 * sprite path, index 4, portrait and building names, three trait types and name-list keys.
 * SetupStats outfits a player with six glyph slots, stat changes and effects. SetupHandlers
 * registers the class handler, and CalcSpecificDamageBonus adds a flat bonus against higher-level
 * enemies.
 */
using UnityEngine;

public class ClassBerserker : PlayerClass
{
    public ClassBerserker() :
        base(TextManager.getTextManager().GetText("ClassName_Berserker"), // name
        TextManager.getTextManager().GetText("ClassDesc_Berserker"),   // description
        TextManager.getTextManager().GetText("ClassDesc2_Berserker"),   // description2
        "textures/HeroBase", // hero sprite base
        4 /*index*/)
    {
        portraitName = "Berserker";
        buildingName = "AdventurersGuild02";

        classTraits.Add(typeof(BeserkerBloodlustEffect));
        classTraits.Add(typeof(BeserkerMageslayEffect));
        classTraits.Add(typeof(BerserkerSpellkillEffect));

        firstNameListKeyMale = "berserkerNameList";
        firstNameListKeyFemale = "berserkerFemNameList";
        buildingSpriteNum = 54283;
    }

    public override void SetupStats(PlayerObject _player)
    {
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        // Bonus damage is adjusted by +20 relative to its current value, while the mana cost
        // modifier is overwritten with 2.
        _player.BonusDamagePercentage += 20;
        _player.ManaCostModifier = 2;

        _player.Effects.AddEffect(typeof(BeserkerBloodlustEffect));
        _player.Effects.AddEffect(typeof(BeserkerMageslayEffect));
        _player.Effects.AddEffect(typeof(BerserkerSpellkillEffect));
        // Unlike the three traits, this effect is built with arguments: 50 and the maximum
        // resistance read from GameManager.player rather than from _player.
        _player.Effects.AddEffectInstance( typeof( MagicResistEffect ), new MagicResistEffect( _player.Effects, 50f, GameManager.player.MaxResistance ) );
    }

    public override void SetupHandlers(PlayerObject _player)
    {
        EventManager.AddHandler(new ClassBerserkerHandler());
    }

    public override float CalcSpecificDamageBonus(PlayerObject _player, EnemyBase _enemy, AttackInfoObject _attackInfo)
    {
        // The comparison is strict: a level 6 enemy against a level 5 player returns 20, and an
        // equal-level enemy returns 0.
        if (_enemy.Level > _player.Level)
        {
            return 20;
        }
        return 0;
    }
}
