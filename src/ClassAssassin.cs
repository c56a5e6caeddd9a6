/// <summary>
/// Defines the assassin player class on top of PlayerClass. The constructor passes a localized name
/// and two descriptions, the hero sprite base and index 9, then sets the portrait, building,
/// name-list keys, building sprite number and three trait effect types. SetupStats gives a player
/// six glyph slots and a free PoisonGlyph, records PoisonGlyph as nonFloorGlyph, lowers its bonus
/// damage percentage by 20 and adds the same three trait effects. SetupHandlers registers two event
/// handlers. CalcSpecificDamageBonus returns 40 when the enemy has either poison effect and 0
/// otherwise, so an enemy with only PoisonStackEnemyEffect still yields 40.
/// </summary>
public class ClassAssassin : PlayerClass
{
    public ClassAssassin() :
        base(TextManager.getTextManager().GetText("ClassName_Assassin"), // name
        TextManager.getTextManager().GetText("ClassDesc_Assassin"),   // description
        TextManager.getTextManager().GetText("ClassDesc2_Assassin"),   // description2
        "textures/HeroBase", // hero sprite base
        9 /*index*/)
    {
        portraitName = "Assassin";
        buildingName = "ThiefDen03";
        firstNameListKeyMale = "assassinNameList";
        firstNameListKeyFemale = "assassinFemNameList";

        classTraits.Add(typeof(AssasinPoisonEffect));
        classTraits.Add(typeof(AssasinLightFootEffect));
        classTraits.Add(typeof(AssasinSwiftHandEffect));
        buildingSpriteNum = 54281;
    }

    public override void SetupStats(PlayerObject _player)
    {
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.sgGlyph));
        _player.Inventory.AddFreeItem(new PoisonGlyph());
        nonFloorGlyph = typeof(PoisonGlyph);
        _player.BonusDamagePercentage -= 20;
        _player.Effects.AddEffect(typeof(AssasinPoisonEffect));
        _player.Effects.AddEffect(typeof(AssasinLightFootEffect));
        _player.Effects.AddEffect(typeof(AssasinSwiftHandEffect));
    }

    public override void SetupHandlers(PlayerObject _player)
    {
        EventManager.AddHandler(new ClassAssassinHandler());
        EventManager.AddHandler(new AssassinAttackHandler());
    }

    public override float CalcSpecificDamageBonus(PlayerObject _player, EnemyBase _enemy, AttackInfoObject _attackInfo)
    {
        if (_enemy.Effects.CheckEffect(typeof(PoisonEnemyEffect)) || _enemy.Effects.CheckEffect(typeof(PoisonStackEnemyEffect)))
        {
            return 40;
        }
        return 0;
    }
}
