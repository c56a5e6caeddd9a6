/*
 * Uses each glyph from the hero's inventory in a started gameplay scene and checks health, mana,
 * effects, grid cells and the glyph held by the cast handler. Enemy places a goblin at full health
 * on the current grid, and Caster looks up the registered GlyphCastHandler. A targeted glyph goes
 * through two steps. Use loads it into the handler, then CastAt names the target, and a frame must
 * run before damage, effects and mana changes show. Some tests pass a cast event straight to
 * Handle to check the handler's rules without the loading step.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Each glyph used from the hero's inventory, in a started gameplay scene, down to its result.
public class GlyphTests : GameTest
{
	/// <summary>
	/// Health and HealthMax are both set, so the goblin starts full. The default of 20 survives a
	/// level 3 fireball.
	/// </summary>
	private static EnemyBase Enemy(int _x, int _y, int _health = 20, bool _boss = false)
	{
		EnemyBase enemy = new GameObject("Enemy").AddComponent<Goblin>();
		enemy.Health = _health;
		enemy.HealthMax = _health;
		enemy.IsBoss = _boss;
		GameManager.gridManager.CurrentGrid.PlaceEnemy(enemy, _x, _y);
		return enemy;
	}

	/// <summary>
	/// Looked up on each read, so it gives whichever cast handler is registered at that moment.
	/// </summary>
	private static GlyphCastHandler Caster
	{
		get { return (GlyphCastHandler)EventManager.GetHandlerByType(typeof(GlyphCastHandler)); }
	}

	[Fact]
	public void HealRestoresFourPerLevelAndCuresPoison()
	{
		HealGlyph heal = Give<HealGlyph>();
		// Without poison the heal can't be used yet, and adding poison alone makes it usable.
		Assert.False(heal.CanUseNow());
		player.Effects.AddEffect(typeof(PoisonPlayerEffect));
		Assert.True(heal.CanUseNow());
		player.Health = 1;
		// Level 2 gives 2 times 4, so the heal is 8 and the hero goes from 1 to 9 health.
		player.Level = 2;
		// The hover previews one heal, inside the mana check.
		heal.MouseOverItem();
		Assert.IsType<CheckManaEvent>(Assert.Single(EventManager.SimulatedEvents));
		Assert.Equal("Heals 8 health and cures poison.", heal.Explanation);

		Use(heal);

		Assert.Equal(9, player.Health);
		Assert.Equal(5, player.Mana);
		Assert.False(player.Effects.CheckEffect(typeof(PoisonPlayerEffect)));
	}

	[Fact]
	public void PaladinsHealFivePerLevel()
	{
		HealGlyph heal = Give<HealGlyph>(typeof(ClassPaladin));
		player.Health = 1;
		// The explanation shows 5, one level's worth, and health rises from 1 to 6.
		Assert.Equal("Heals 5 health and cures poison.", heal.Explanation);
		Use(heal);
		Assert.Equal(6, player.Health);
	}

	[Fact]
	public void MightStacksOnlyForTheChemist()
	{
		MightGlyph might = Give<MightGlyph>();
		Use(might);
		Assert.True(player.Effects.CheckEffect(typeof(MightEffect)));
		// While MightEffect is on the hero, the glyph can't be used.
		Assert.False(might.CanUseNow());

		// A second might that gets through is refused, and costs nothing.
		Handle(new LoadMightGlyphEvent(player, might));
		Assert.Equal(1, player.Effects.GetEffect(typeof(MightEffect)).EffectCount);
		// Mana stays at 8, the value left by the first use.
		Assert.Equal(8, player.Mana);

		// ChemistMightStackingEffect lifts the refusal, so a second use raises the count to 2.
		player.Effects.AddEffect(typeof(ChemistMightStackingEffect));
		Assert.True(might.CanUseNow());
		Use(might);
		Assert.Equal(2, player.Effects.GetEffect(typeof(MightEffect)).EffectCount);
	}

	[Fact]
	public void FirstStrikeWaitsWithItsHandlerAndCannotBeRecast()
	{
		FirstStrikeGlyph strike = Give<FirstStrikeGlyph>();
		Assert.True(strike.CanUseNow());
		Use(strike);

		// After one use the effect and its handler are both in place, the glyph reports that it
		// can't be used again, and mana drops to 7.
		Assert.True(player.Effects.CheckEffect(typeof(OnceOffFirstStrikeEffect)));
		Assert.NotNull(EventManager.GetHandlerByType(typeof(OnceOffFirstStrikeHandler)));
		Assert.False(strike.CanUseNow());
		Assert.Equal(7, player.Mana);
	}

	[Fact]
	public void FireballIsLoadedThenCastAtThePickedEnemy()
	{
		FireballGlyph fireball = Give<FireballGlyph>(typeof(ClassWizard));
		player.Level = 3;
		// At level 3 the fireball deals 3 times 4, so 12 damage. The tough goblin goes from 20 to
		// 8 health, and the weak one, at 12, dies.
		Assert.Equal("Deals 12 damage to the target.", fireball.Explanation);
		EnemyBase tough = Enemy(12, 10, 20);
		EnemyBase weak = Enemy(8, 10, 12);

		Use(fireball);
		// Loading only holds the glyph in the cast handler; mana stays at 10 until the cast.
		Assert.Same(fireball, Caster.LoadedGlyph);
		Assert.Equal(10, player.Mana);
		Caster.CastAt(tough);
		Engine.RunFrame();
		Assert.Equal(8, tough.Health);
		Assert.Equal(5, player.Mana);
		// A finished cast empties the handler, so the second fireball has to be loaded again with
		// Use.
		Assert.Null(Caster.LoadedGlyph);

		Use(fireball);
		Caster.CastAt(weak);
		Engine.RunFrame();
		Assert.False(GameManager.gridManager.CurrentGrid.IsEnemy(8, 10));
		// A destroyed Unity object compares equal to null, so this checks that the goblin was
		// destroyed as well as taken off the grid.
		Assert.True(weak == null);
	}

	[Fact]
	public void WithoutEnoughManaNothingIsSpentOrLoaded()
	{
		FireballGlyph fireball = Give<FireballGlyph>();
		Recorder recorder = Recorder.Add(typeof(NotEnoughManaEvent), typeof(AnimCastFailEvent));
		// At 5 mana this hero can't use the fireball, though the wizard's cast in the test above
		// spent exactly 5.
		player.Mana = 5;
		Assert.False(fireball.CanUseNow());

		Use(fireball);

		Assert.Equal(5, player.Mana);
		Assert.Null(Caster.LoadedGlyph);
		// The recorder keeps the order: the mana warning comes before the cast-fail animation.
		Assert.IsType<NotEnoughManaEvent>(recorder.events[0]);
		Assert.IsType<AnimCastFailEvent>(recorder.events[1]);

		RevealGlyph reveal = new RevealGlyph();
		player.Inventory.AddItem(reveal);
		player.Mana = 1;
		Use(reveal);
		// At 1 mana the reveal spends nothing.
		Assert.Equal(1, player.Mana);
	}

	[Fact]
	public void PoisonStacksOnTheTarget()
	{
		PoisonGlyph poison = Give<PoisonGlyph>();
		player.Level = 4;
		// At level 4 the poison is 4 times 10, so 40.
		Assert.Equal("Poisons the target with 40 poison.", poison.Explanation);
		EnemyBase enemy = Enemy(12, 12);

		Use(poison);
		Caster.CastAt(enemy);
		Engine.RunFrame();

		Assert.True(enemy.Effects.CheckEffect(typeof(PoisonStackEnemyEffect)));
		Assert.Equal(5, player.Mana);
	}

	[Fact]
	public void PetrifyTurnsAMonsterButNotABossIntoAWall()
	{
		PetrifyGlyph petrify = Give<PetrifyGlyph>();
		EnemyBase boss = Enemy(3, 3, 20, true);
		EnemyBase monster = Enemy(4, 4);
		GridLevel grid = GameManager.gridManager.CurrentGrid;

		// Sent straight to the handler, the cast leaves the boss in place and adds no wall.
		Handle(new PetrifyGlyphCastEvent(player, petrify, boss));
		Assert.True(grid.IsEnemy(3, 3));
		Assert.False(grid.IsWall(3, 3));

		Use(petrify);
		Caster.CastAt(boss);
		Engine.RunFrame();
		// Casting at the boss through the handler spends nothing, so mana stays at 10.
		Assert.Equal(10, player.Mana);
		Caster.CastAt(monster);
		Engine.RunFrame();
		// The monster becomes a wall on its cell with a petrified sprite number set, and the hero
		// gains PetrifyExperienceEffect.
		Assert.True(player.Effects.CheckEffect(typeof(PetrifyExperienceEffect)));
		Assert.False(grid.IsEnemy(4, 4));
		Assert.True(grid.IsWall(4, 4));
		Assert.NotEqual(-1, grid.terrain[4, 4].PetrifiedSpriteNumber);
	}

	[Fact]
	public void KnockBackPushesAwayUnlessBlocked()
	{
		KnockBackGlyph knockBack = Give<KnockBackGlyph>();
		EnemyBase enemy = Enemy(11, 11);
		GridLevel grid = GameManager.gridManager.CurrentGrid;

		// From the hero at 10,10, the goblin at 11,11 is pushed one cell further along the same
		// diagonal, to 12,12.
		Handle(new KnockBackGlyphCastEvent(player, knockBack, enemy, null));
		Assert.True(grid.IsEnemy(12, 12));
		Assert.False(grid.IsEnemy(11, 11));

		// A cell with only the Destructible flag is a wall, so the next push, from 12,12 to 13,13,
		// is blocked and the goblin stays where it is.
		grid.SetGridFlags(new GridPos(13, 13), GridFlags.Destructible);
		Handle(new KnockBackGlyphCastEvent(player, knockBack, enemy, null));
		Assert.Same(enemy, grid.GetEnemy(12, 12));
	}

	[Fact]
	public void SwapExchangesPlaces()
	{
		SwapGlyph swap = Give<SwapGlyph>();
		EnemyBase enemy = Enemy(2, 5);
		player.Mana = 10;

		Use(swap);
		Caster.CastAt(enemy);
		Engine.RunFrame();

		// Hero and goblin trade cells. The hero goes to 2,5, the goblin goes to the hero's start
		// at 10,10, and mana falls from 10 to 2.
		Assert.Equal(2, player.GridPosX);
		Assert.Equal(5, player.GridPosY);
		Assert.Same(enemy, GameManager.gridManager.CurrentGrid.GetEnemy(10, 10));
		Assert.Equal(2, player.Mana);
	}

	[Fact]
	public void WallBlastOpensTheWallsAroundTheHero()
	{
		WallBlastGlyph blast = Give<WallBlastGlyph>();
		GridLevel grid = GameManager.gridManager.CurrentGrid;
		// Two of these walls touch the hero at 10,10, one diagonally and one beside it. The wall
		// at 12,10 is two cells away and must survive.
		grid.SetGridFlags(new GridPos(9, 9), GridFlags.Destructible);
		grid.SetGridFlags(new GridPos(11, 10), GridFlags.Destructible);
		grid.SetGridFlags(new GridPos(12, 10), GridFlags.Destructible);

		Use(blast);

		Assert.False(grid.IsWall(9, 9));
		Assert.False(grid.IsWall(11, 10));
		Assert.True(grid.IsWall(12, 10));
		Assert.True(player.Effects.CheckEffect(typeof(StoneSkinEffect)));
		Assert.Equal(4, player.Mana);
		Assert.Equal("Destroys the walls around the hero.", blast.Explanation);
	}

	[Fact]
	public void RevealShowsEveryCellAndSummonBringsTheNearestEnemy()
	{
		RevealGlyph reveal = Give<RevealGlyph>();
		Assert.Equal("Reveals the whole level.", reveal.Explanation);
		// An indicator on cell 1,1 shows that revealing the level removes it.
		GenericGlyphIndicator indicator = new GenericGlyphIndicator(GameManager.gridManager.CurrentGrid, 1, 1);
		Use(reveal);
		Assert.Equal(8, player.Mana);
		Assert.True(indicator.graphic == null);

		SummonGlyph summon = new SummonGlyph();
		player.Inventory.AddItem(summon);
		// The goblin at 0,0 is farther from the hero at 10,10 than the one at 15,10, so the nearer
		// one is pulled to 9,9, next to the hero.
		Enemy(0, 0);
		EnemyBase near = Enemy(15, 10);
		Use(summon);
		Assert.Same(near, GameManager.gridManager.CurrentGrid.GetEnemy(9, 9));
		Assert.Equal(3, player.Mana);
	}

	[Fact]
	public void ClassGlyphsToggleBloodPowerAndLoadDeathProtection()
	{
		BloodPowerGlyph blood = Give<BloodPowerGlyph>(typeof(ClassBerserker));
		player.Mana = 10;
		// The first use turns blood power on for 2 mana, taking mana from 10 to 8, and the second
		// use turns it off.
		Use(blood);
		Assert.True(player.Effects.CheckEffect(typeof(BloodPowerEffect)));
		Assert.Equal(8, player.Mana);
		Use(blood);
		Assert.False(player.Effects.CheckEffect(typeof(BloodPowerEffect)));

		DeathProtectionGlyph protection = new DeathProtectionGlyph();
		player.Inventory.AddItem(protection);
		Use(protection);
		// Using death protection registers its handler, and mana ends at 4.
		Assert.NotNull(EventManager.GetHandlerByType(typeof(PlayerDeathProtectionHandler)));
		Assert.Equal(4, player.Mana);
	}

	[Fact]
	public void PreviewsAreKeptAndChangeNothing()
	{
		FireballGlyph fireball = Give<FireballGlyph>();
		EnemyBase enemy = Enemy(12, 10);

		// Hovering and predicting only add simulated events: one mana check, one SpendManaEvent
		// per prediction (the first wraps the fireball cast), and two events that follow once a
		// frame runs. The goblin's health and the hero's mana stay as they were.
		fireball.MouseOverItem();
		fireball.DoEnemyPrediction(player, enemy);
		new KnockBackGlyph().DoEnemyPrediction(player, enemy);
		Engine.RunFrame();

		Assert.Equal(new[] { "CheckManaEvent", "SpendManaEvent", "SpendManaEvent", "SimulateNextFireballEvent", "UIProcessAttackInfoEvent" },
			EventManager.SimulatedEvents.Select(e => e.GetType().Name));
		Assert.IsType<FireballGlyphCastEvent>(((SpendManaEvent)EventManager.SimulatedEvents[1]).toFire);
		Assert.Equal(20, enemy.Health);
		Assert.Equal(10, player.Mana);
	}

	[Fact]
	public void GlyphsEnterTheCodexAndMagnetsChangeTheirConversionValue()
	{
		// A fresh fighter game is started here instead of using Give, and the magnets are added
		// after it.
		player = GameplayTests.Play(typeof(ClassFighter));
		Carrier.Preparations.Add(new GlyphMagnet_Extra());
		Carrier.Preparations.Add(new GlyphMagnet_Defend());
		MightGlyph might = new MightGlyph();
		// With both magnets among the preparations, a new might glyph's conversion value is 130.
		Assert.Equal(130, might.ConversionValue);

		player.Inventory.AddItem(might);
		// Adding the glyph and running a frame records it both in the codex list and in the list
		// of new entries.
		Engine.RunFrame();
		Assert.Equal(new[] { "MightGlyph" }, Carrier.CodexEntries);
		Assert.Equal(new[] { "MightGlyph" }, Carrier.CodexEntriesNew);

		Assert.True(might.LooksTheSameAs(new MightGlyph()));
		Assert.False(might.LooksTheSameAs(new PoisonGlyph()));
	}
}
