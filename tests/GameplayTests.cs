/*
 * Checks that choosing a hero class and loading the gameplay scene gives a player set up for that
 * class. Play is the entry point the other test classes also call. It loads the startup scene,
 * stores the class type on Carrier, then loads the gameplay scene and returns the player held by
 * GameManager, so the choice has to be made between the two loads. The tests read the player's
 * inventory, stats and effects and the handlers registered with EventManager, and call class
 * methods on fresh instances for damage bonuses and sprites.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The gameplay scene starts with a hero of the chosen class, set up by its class.
public class GameplayTests : GameTest
{
	/// <summary>
	/// Starts the game, chooses the class and loads the gameplay scene, as the host's play command does.
	/// </summary>
	public static PlayerObject Play(Type _class)
	{
		Load("StartupScene");
		// Set between the two loads, so the gameplay scene can read the choice when it makes the
		// hero.
		Carrier.ClassChoice = _class;
		Load("GameplayScene");
		return GameManager.player;
	}

	/// <summary>
	/// Gives the objects' type names sorted and joined by commas, so inventory order doesn't
	/// matter. Duplicates stay, so the tinker's two CompressionSealItem entries show twice. No
	/// objects give an empty string, which the theory rows use for an empty inventory.
	/// </summary>
	private static string Names(System.Collections.Generic.IEnumerable<object> _objects)
	{
		return string.Join(",", _objects.Select(o => o.GetType().Name).OrderBy(n => n));
	}

	[Fact]
	public void GameplaySceneStartsWithTheChosenHeroOnTheGrid()
	{
		PlayerObject player = Play(typeof(ClassFighter));

		Assert.Equal("GameplayScene", Application.loadedLevelName);
		Assert.IsType<ClassFighter>(player.Class);
		// The hero is a child of the current grid's transform. Cell 10,10 is the start cell that
		// the glyph tests build on; the swap test, for example, finds the enemy there afterwards.
		Assert.Same(GameManager.gridManager.CurrentGrid.transform, player.transform.parent);
		Assert.Equal(new Vector3(10, 10, -1), player.transform.localPosition);
		Assert.Equal(6, player.Inventory.Slots.Count);
		// Read before any frame runs, because the theory below expects every class to be under 4
		// once one frame has run.
		Assert.Equal(4, player.ExpNextLevel);
		// A fighter start registers each of these handler types, and GetHandlerByType returns null
		// for a type that isn't registered.
		foreach (Type t in new[] { typeof(GameHandler), typeof(SystemHandler), typeof(StatsHandler), typeof(GlyphCastHandler), typeof(ClickHandler),
			typeof(SoundHandler), typeof(MusicHandler), typeof(MouseOverHandler), typeof(CodexHandler), typeof(SaveLoadHandler),
			typeof(ClassFighterHandler), typeof(PlayerDeathProtectionHandler) })
		{
			Assert.NotNull(EventManager.GetHandlerByType(t));
		}
		Assert.True(player.Effects.CheckEffect(typeof(LearningEffect)));
	}

	/// <summary>
	/// Each row gives the class, the slot type that all six slots must have, the sorted item type
	/// names, max health, max mana, bonus damage percentage and comma-separated handler type names.
	/// An empty string means none: the half-dragon, for example, starts with no items, 20 health
	/// and no extra handler. The bloodmage's 7 max mana matches the full mana of 7 checked in the
	/// next fact.
	/// </summary>
	[Theory]
	[InlineData(typeof(ClassAssassin), InventoryItemType.sgGlyph, "PoisonGlyph", 10, 10, -20, "AssassinAttackHandler,ClassAssassinHandler")]
	[InlineData(typeof(ClassBerserker), InventoryItemType.sgGlyph, "", 10, 10, 20, "ClassBerserkerHandler")]
	[InlineData(typeof(ClassBloodmage), InventoryItemType.sgGlyph, "BloodPowerGlyph", 10, 7, 0, "BloodmageManaPotionHandler,ClassBloodmageHandler")]
	[InlineData(typeof(ClassChemist), InventoryItemType.IIT_MUTAGEN, "MightGlyph", 10, 10, 0, "ClassChemistHandler")]
	[InlineData(typeof(ClassCrusader), InventoryItemType.IIT_MUTAGEN, "", 10, 10, 0, "ClassCrusaderHandler")]
	[InlineData(typeof(ClassGoatMan), InventoryItemType.IIT_MUTAGEN, "RationItem", 10, 10, 0, "GoatManExperienceHandler,PlayerFoodHandler")]
	[InlineData(typeof(ClassGorgon), InventoryItemType.IIT_MUTAGEN, "WallBlastGlyph", 10, 10, -50, "GorgonAttackHandler")]
	[InlineData(typeof(ClassHalfDragon), InventoryItemType.IIT_MUTAGEN, "", 20, 10, 0, "")]
	[InlineData(typeof(ClassMonk), InventoryItemType.IIT_MUTAGEN, "", 10, 10, -20, "ClassMonkHandler")]
	[InlineData(typeof(ClassPriest), InventoryItemType.IIT_MUTAGEN, "", 13, 10, 0, "ClassPriestHandler")]
	[InlineData(typeof(ClassRatMonarch), InventoryItemType.IIT_MUTAGEN, "", 8, 8, 0, "")]
	[InlineData(typeof(ClassRogue), InventoryItemType.IIT_MUTAGEN, "", 5, 10, 40, "ClassRogueHandler")]
	[InlineData(typeof(ClassSorcerer), InventoryItemType.IIT_MUTAGEN, "", 10, 15, 0, "ClassSorcererHandler")]
	[InlineData(typeof(ClassThief), InventoryItemType.IIT_MUTAGEN, "", 10, 10, 0, "ClassThiefHandler")]
	[InlineData(typeof(ClassTinker), InventoryItemType.IIT_MUTAGEN, "CompressionSealItem,CompressionSealItem,TranslocationSealItem,TransmutationSealItem,TransmutationSealItem", 10, 10, 0, "ClassTinkerHandler")]
	[InlineData(typeof(ClassTransmuter), InventoryItemType.Glyph, "RevealGlyph", 10, 10, 0, "ClassTransmuterHandler")]
	[InlineData(typeof(ClassTutorialFighter), InventoryItemType.Glyph, "", 10, 10, 0, "ClassTutorialFighterHandler")]
	[InlineData(typeof(ClassVampire), InventoryItemType.Glyph, "", 10, 10, 0, "")]
	[InlineData(typeof(ClassWarlord), InventoryItemType.Glyph, "DeathProtectionGlyph", 10, 10, 0, "ClassWarlordHandler")]
	[InlineData(typeof(ClassWizard), InventoryItemType.Glyph, "FireballGlyph", 10, 10, 0, "ClassWizardHandler")]
	public void EachClassSetsUpItsHero(Type _class, InventoryItemType _slotType, string _items, int _healthMax, int _manaMax, int _bonusDamage, string _handlers)
	{
		PlayerObject player = Play(_class);
		// One frame runs before the checks, and the ExpNextLevel check below is only expected to
		// hold after it.
		Engine.RunFrame();

		// All six inventory slots carry the row's slot type.
		Assert.Equal(6, player.Inventory.Slots.Count(s => s.SlotType == _slotType));
		Assert.Equal(_items, Names(player.Inventory.Items));
		Assert.Equal(_healthMax, player.HealthMax);
		Assert.Equal(_manaMax, player.ManaMax);
		Assert.Equal(_bonusDamage, player.BonusDamagePercentage);
		Assert.True(player.ExpNextLevel < 4);
		// RemoveEmptyEntries turns an empty handler column into no checks at all, instead of a
		// lookup of an empty name.
		foreach (string handler in _handlers.Split(',', StringSplitOptions.RemoveEmptyEntries))
		{
			// Assembly.GetType takes a full type name, so these plain names only resolve for types
			// declared outside any namespace.
			Assert.NotNull(EventManager.GetHandlerByType(typeof(GameManager).Assembly.GetType(handler)));
		}
		// Every trait but a race's conversion trait is on the hero from the start.
		foreach (Type trait in player.Class.ClassTraits.Where(t => !t.Name.Contains("Convert")))
		{
			// The trait name is passed as the failure message, so a missing trait names itself.
			Assert.True(player.Effects.CheckEffect(trait), trait.Name);
		}
		Assert.False(string.IsNullOrEmpty(player.Class.Name));
		Assert.NotEqual(string.Empty, player.Class.GetNameListKey(false));
		Assert.NotNull(player.Class.GetSprite());
	}

	[Fact]
	public void ClassStatsWithArgumentsKeepThem()
	{
		// Each Play reloads both scenes, so the monk, the wizard and the bloodmage are three
		// separate heroes, checked one after another.
		PlayerObject monk = Play(typeof(ClassMonk));
		PhysicalResistEffect resist = (PhysicalResistEffect)monk.Effects.GetEffect(typeof(PhysicalResistEffect));
		Assert.Equal(50f, resist.resist);
		Assert.Equal(75, resist.maxResistance);
		Assert.Equal(3, monk.BaseDamage);

		PlayerObject wizard = Play(typeof(ClassWizard));
		// The wizard pays 5 mana for a cost of 6, and NonFloorGlyph is FireballGlyph, the glyph
		// among its starting items.
		Assert.Equal(5, wizard.CalcManaCost(6));
		Assert.Equal(typeof(FireballGlyph), wizard.Class.NonFloorGlyph);

		PlayerObject bloodmage = Play(typeof(ClassBloodmage));
		// Mana 7 equals the bloodmage's ManaMax in the theory data, so it starts full. The short
		// description prints the sanguine amount after the effect name.
		Assert.Equal(7, bloodmage.Mana);
		Assert.Equal(0.2f, ((SanguineEffect)bloodmage.Effects.GetEffect(typeof(SanguineEffect))).amount);
		Assert.Equal("Sanguine 0.2", bloodmage.Effects.GetEffect(typeof(SanguineEffect)).ShortDescription);
	}

	[Fact]
	public void ClassDamageBonusRules()
	{
		// The classes below are fresh instances, each used only for its calculation against this
		// fighter and a goblin.
		PlayerObject player = Play(typeof(ClassFighter));
		EnemyBase enemy = new GameObject("Enemy").AddComponent<Goblin>();
		enemy.Health = 10;
		enemy.HealthMax = 10;
		enemy.Level = 2;
		// With the goblin at full health and level 2, only the berserker (20) and the thief (30)
		// add a bonus.
		AttackInfoObject full = new AttackInfoObject(player, enemy);

		Assert.Equal(0, new ClassFighter().CalcSpecificDamageBonus(player, enemy, full));
		Assert.Equal(20, new ClassBerserker().CalcSpecificDamageBonus(player, enemy, full));
		Assert.Equal(30, new ClassThief().CalcSpecificDamageBonus(player, enemy, full));
		Assert.Equal(0, new ClassWarlord().CalcSpecificDamageBonus(player, enemy, full));
		Assert.Equal(0, new ClassAssassin().CalcSpecificDamageBonus(player, enemy, full));
		Assert.Equal(0, new ClassPriest().CalcSpecificDamageBonus(player, enemy, full));

		// Several things change at once. The goblin drops to level 1 and 9 of 10 health, the hero
		// drops to 5 health, and the goblin gains poison and undead effects. A new
		// AttackInfoObject is built after these changes instead of reusing the first one.
		enemy.Level = 1;
		enemy.Health = 9;
		player.Health = 5;
		enemy.Effects.AddEffect(typeof(PoisonStackEnemyEffect));
		enemy.Effects.AddEffect(typeof(UndeadEffect));
		AttackInfoObject hurt = new AttackInfoObject(player, enemy);
		Assert.Equal(0, new ClassBerserker().CalcSpecificDamageBonus(player, enemy, hurt));
		Assert.Equal(0, new ClassThief().CalcSpecificDamageBonus(player, enemy, hurt));
		Assert.Equal(30, new ClassWarlord().CalcSpecificDamageBonus(player, enemy, hurt));
		Assert.Equal(40, new ClassAssassin().CalcSpecificDamageBonus(player, enemy, hurt));
		Assert.Equal(100, new ClassPriest().CalcSpecificDamageBonus(player, enemy, hurt));
	}

	[Fact]
	public void RacesDrawTheirHeroFromTheirSpriteNumber()
	{
		// Only the startup scene is loaded, with no hero, before the class sprites and the
		// description are read.
		Load("StartupScene");
		Assert.Equal(22538, new ClassGoatMan().GetSprite().spriteNumber);
		SpriteBase fighter = new ClassFighter().GetSprite();
		// The fighter is drawn from a 30 by 30 texture region at the origin, while the goat man is
		// drawn by sprite number.
		Assert.Equal("textures/HeroBase", fighter.texturePath);
		Assert.Equal(new Vector4(0, 0, 30, 30), fighter.textureRect);
		Assert.Contains("100", new ClassGorgon().Description);
	}
}
