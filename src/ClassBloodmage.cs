/*
 * Defines the blood mage player class on PlayerClass. The constructor supplies localized texts,
 * the sprite path, index 10, portrait and building names, three trait types and name-list keys.
 * SetupStats gives six glyph slots, a free BloodPowerGlyph recorded as nonFloorGlyph, the trait
 * effects plus a sanguine effect, reduced mana and a fixed potion power. SetupHandlers registers
 * two handlers.
 */
using UnityEngine;

public class ClassBloodmage : PlayerClass
{
    public ClassBloodmage() :
        base(TextManager.getTextManager().GetText("ClassName_Bloodmage"), // name
        TextManager.getTextManager().GetText("ClassDesc_Bloodmage"),   // description
        TextManager.getTextManager().GetText("ClassDesc2_Bloodmage"),   // description2
        "textures/HeroBase", // hero sprite base
        10 /*index*/)
    {
        portraitName = "Bloodmage";
        buildingName = "WizardsTower03";
        classTraits.Add(typeof(BloodMagePowerHungryEffect));
        classTraits.Add(typeof(BloodMageSanguineEffect));
        classTraits.Add(typeof(BloodMageInsaneEffect));

        firstNameListKeyMale = "bloodmageNameList";
        firstNameListKeyFemale = "bloodmageFemNameList";
        buildingSpriteNum = 54287;
    }

    public override void SetupStats(PlayerObject _player)
    {
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddFreeItem(new BloodPowerGlyph());
        nonFloorGlyph = typeof(BloodPowerGlyph);

        _player.Effects.AddEffect(typeof(BloodMagePowerHungryEffect));
        _player.Effects.AddEffect(typeof(BloodMageSanguineEffect));
        _player.Effects.AddEffect(typeof(BloodMageInsaneEffect));
        // This SanguineEffect instance, built with 0.2, is separate from the
        // BloodMageSanguineEffect trait added above.
        _player.Effects.AddEffectInstance(typeof(SanguineEffect), new SanguineEffect(_player.Effects, 0.2f));
        // Mana is refilled after max mana drops by 3, so a max of 10 becomes 7 and the player
        // starts at 7.
        _player.ManaMax -= 3;
        _player.Mana = _player.ManaMax;
        _player.ManaPotionPower = 20;
    }

    public override void SetupHandlers(PlayerObject _player)
    {
        EventManager.AddHandler(new ClassBloodmageHandler());
        EventManager.AddHandler(new BloodmageManaPotionHandler());
    }
}
