/// <summary>
/// Defines the Warlord class. The constructor sets text, portrait, building, three trait types and
/// name-list keys. SetupStats adds six glyph slots, a free DeathProtectionGlyph and the three trait
/// effects, and SetupHandlers registers a ClassWarlordHandler. The class also overrides
/// CalcSpecificDamageBonus to give a flat bonus when health ends low.
/// </summary>
public class ClassWarlord : PlayerClass
{
	public ClassWarlord()
		: base(TextManager.getTextManager().GetText("ClassName_Warlord"), TextManager.getTextManager().GetText("ClassDesc_Warlord"), TextManager.getTextManager().GetText("ClassDesc2_Warlord"), "textures/HeroBase", 8)
	{
		portraitName = "Warlord";
		buildingName = "AdventurersGuild03";
		classTraits.Add(typeof(WarlordCourageousEffect));
		classTraits.Add(typeof(WarlordDeterminedEffect));
		classTraits.Add(typeof(WarlordDefiantEffect));
		firstNameListKeyMale = "warlordNameList";

		firstNameListKeyFemale = "warlordFemNameList";

		buildingSpriteNum = 54284;
	}

	public override void SetupStats(PlayerObject _player)
	{
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));
		_player.Inventory.AddSlot(new InventorySlot(_player.Inventory, InventoryItemType.Glyph));

		_player.Inventory.AddFreeItem(new DeathProtectionGlyph());
		// The starting glyph type is recorded on the class object, not on the player.
		nonFloorGlyph = typeof(DeathProtectionGlyph);
		_player.Effects.AddEffect(typeof(WarlordCourageousEffect));
		_player.Effects.AddEffect(typeof(WarlordDeterminedEffect));
		_player.Effects.AddEffect(typeof(WarlordDefiantEffect));
	}

	public override void SetupHandlers(PlayerObject _player)
	{
		EventManager.AddHandler(new ClassWarlordHandler());
	}

	/// <summary>
	/// Returns 30 when the attack info's playerHealthEnd is at or below half of HealthMax, and 0
	/// otherwise. With HealthMax 100, an end health of 50 gives 30 and an end health of 51 gives 0.
	/// The enemy argument is not read.
	/// </summary>
	public override float CalcSpecificDamageBonus(PlayerObject _player, EnemyBase _enemy, AttackInfoObject _attackInfo)
	{
		if (_attackInfo.playerHealthEnd <= _player.HealthMax / 2)
		{
			return 30.0f;
		}

		return 0.0f;
	}
}
