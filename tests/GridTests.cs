/*
 * Checks how the current grid's terrain responds to wall, floor, petrify and re-render events, how
 * occupied flags are cleared, where auras are placed, and when a glyph indicator goes away. xUnit
 * builds a new instance for each test, so the constructor starts a fresh fighter game every time.
 * It keeps that game's grid and attaches a recorder for wall destruction animations, terrain
 * re-applies and wall adds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Terrain changes and auras on a level of the gameplay scene, and the glyph indicator.
public class GridTests : GameTest
{
	private readonly GridLevel grid;
	private readonly Recorder recorder;

	public GridTests()
	{
		GameplayTests.Play(typeof(ClassFighter));
		grid = GameManager.gridManager.CurrentGrid;
		recorder = Recorder.Add(typeof(AnimWallDestructionEvent), typeof(TerrainReApplyEvent), typeof(WallAddEvent));
	}

	/// <summary>
	/// Places a goblin with the given boss flag and sprite number; the petrify tests read the
	/// sprite number back.
	/// </summary>
	private static EnemyBase Enemy(GridLevel _grid, int _x, int _y, bool _boss = false, int _spriteNum = 0)
	{
		EnemyBase enemy = new GameObject("Enemy").AddComponent<Goblin>();
		enemy.IsBoss = _boss;
		enemy.SpriteNum = _spriteNum;
		_grid.PlaceEnemy(enemy, _x, _y);
		return enemy;
	}

	[Fact]
	public void WallsComeDownWithOneReApplyAndASound()
	{
		for (int x = 0; x < 5; x++)
		{
			Handle(new WallAddEvent(grid, new GridPos(x, 0)));
		}
		// A wall added by the event carries only the Destructible flag and the tileset's wall
		// sprite.
		Assert.True(grid.IsWall(2, 0));
		Assert.Equal(GridFlags.Destructible, grid.GetGridFlags(new GridPos(2, 0)));
		Assert.Equal(grid.Tileset.WallSprite, grid.terrain[2, 0].SpriteNumber);
		// The adds were recorded too, so clearing leaves only what the removals send.
		recorder.events.Clear();

		// The queued removals run in one frame. The off-grid cell at -1 gives no animation, the
		// two real walls give one each, and the batch ends with one terrain re-apply and one break
		// sound.
		EventManager.AddEvent(new WallRemoveEvent(grid, new GridPos(1, 0)));
		EventManager.AddEvent(new WallRemoveEvent(grid, new GridPos(2, 0)));
		EventManager.AddEvent(new WallRemoveEvent(grid, new GridPos(-1, 0)));
		Engine.RunFrame();

		Assert.False(grid.IsWall(1, 0));
		// A removed wall keeps Destructible, gains Passable, and its cell takes the floor sprite.
		Assert.Equal(GridFlags.Destructible | GridFlags.Passable, grid.GetGridFlags(new GridPos(2, 0)));
		Assert.Equal(grid.Tileset.FloorSprite, grid.terrain[2, 0].SpriteNumber);
		// Cell 3,1 is next to the removed walls, and its Dirty flag is clear once the frame is
		// done.
		Assert.Equal(GridFlags.None, grid.GetGridFlags(new GridPos(3, 1)) & GridFlags.Dirty);
		Assert.Equal(new[] { "AnimWallDestructionEvent", "AnimWallDestructionEvent", "TerrainReApplyEvent" }, recorder.events.Select(e => e.GetType().Name));
		Assert.Equal("WallBreak", SoundManager.GetSoundManager().LastSound);
	}

	[Fact]
	public void MoreThanEighteenCollapsesMakeTheLargeSound()
	{
		// Nineteen walls, one more than eighteen, so the break sound is the large one.
		for (int x = 0; x < 19; x++)
		{
			grid.SetGridFlags(new GridPos(x, 0), GridFlags.Destructible);
		}
		// The textures are rendered once before the walls come down.
		grid.RenderTextures();
		for (int x = 0; x < 19; x++)
		{
			EventManager.AddEvent(new WallRemoveEvent(grid, new GridPos(x, 0)));
		}
		Engine.RunFrame();

		Assert.Equal("WallBreakLarge", SoundManager.GetSoundManager().LastSound);
	}

	[Fact]
	public void FloorsTurnToChasmAndBack()
	{
		Handle(new FloorRemoveEvent(new GridPos(3, 3)));
		// Removing a floor leaves only Flyable, the chasm sprite and no wall. Adding the floor
		// back gives only Passable and the floor sprite.
		Assert.Equal(GridFlags.Flyable, grid.GetGridFlags(new GridPos(3, 3)));
		Assert.Equal(grid.Tileset.ChasmSprite, grid.terrain[3, 3].SpriteNumber);
		Assert.False(grid.IsWall(3, 3));

		Handle(new FloorAddEvent(new GridPos(3, 3)));
		Assert.Equal(GridFlags.Passable, grid.GetGridFlags(new GridPos(3, 3)));
		Assert.Equal(grid.Tileset.FloorSprite, grid.terrain[3, 3].SpriteNumber);
	}

	[Theory]
	[InlineData((80 << 6) | 7, (33 << 10) | 7)]
	[InlineData((128 << 6) | 5, (34 << 10) | 5)]
	public void PetrifiedEnemiesBecomeWallsOfTheirSheet(int _spriteNum, int _petrified)
	{
		// In both rows the low value, 7 or 5, carries over from the enemy's sprite number to the
		// wall's, and the rest of the number is replaced. The wall is also drawn with that
		// petrified number.
		EnemyBase enemy = Enemy(grid, 4, 4, false, _spriteNum);

		Handle(new EnemyPetrifyEvent(enemy));

		Assert.True(grid.IsWall(4, 4));
		Assert.Equal(_petrified, grid.terrain[4, 4].PetrifiedSpriteNumber);
		Assert.Equal(_petrified, grid.terrain[4, 4].SpriteNumber);
	}

	[Fact]
	public void PetrifiedEnemiesOfOtherSheetsTakeAStoneLook()
	{
		EnemyBase enemy = Enemy(grid, 4, 4, false, 3 << 10);
		Handle(new EnemyPetrifyEvent(enemy));
		// A sprite number that matches neither theory row is given one of three stone looks.
		Assert.InRange(grid.terrain[4, 4].PetrifiedSpriteNumber, (34 << 10) | 9, (34 << 10) | 11);

		Handle(new WallRemoveEvent(grid, new GridPos(4, 4)));
		// Removing the wall resets the petrified number to -1 and draws floor again.
		Assert.Equal(-1, grid.terrain[4, 4].PetrifiedSpriteNumber);
		Assert.Equal(grid.Tileset.FloorSprite, grid.terrain[4, 4].SpriteNumber);
	}

	[Fact]
	public void ReRenderDrawsEveryLevel()
	{
		// Once every level is re-rendered, a cell with no flags is drawn as a wall.
		grid.SetGridFlags(new GridPos(1, 1), GridFlags.None);
		Handle(new ForceGridReRenderEvent());
		Assert.Equal(grid.Tileset.WallSprite, grid.terrain[1, 1].SpriteNumber);
	}

	[Fact]
	public void OccupiedFlagsStayOnlyUnderEnemiesWallsAndTheHero()
	{
		Enemy(grid, 2, 2);
		// The cells are: the one under the goblin, a bare Occupied cell, an empty passable cell,
		// and the hero's start.
		GridPos[] cells = { new GridPos(2, 2), new GridPos(3, 3), new GridPos(4, 4), new GridPos(10, 10) };
		grid.SetGridFlags(cells[1], GridFlags.Occupied);
		grid.SetGridFlags(cells[2], GridFlags.Passable | GridFlags.Occupied);
		grid.SetGridFlags(cells[3], GridFlags.Passable | GridFlags.Occupied);

		// Occupied stays under the goblin, on the cell with no Passable flag, and under the hero.
		// The empty passable cell loses it.
		Handle(new OccupyFlagRemovalEvent(grid));

		Assert.Equal(GridFlags.Occupied, grid.GetGridFlags(cells[0]) & GridFlags.Occupied);
		Assert.Equal(GridFlags.Occupied, grid.GetGridFlags(cells[1]));
		Assert.Equal(GridFlags.Passable, grid.GetGridFlags(cells[2]));
		Assert.Equal(GridFlags.Occupied, grid.GetGridFlags(cells[3]) & GridFlags.Occupied);
	}

	[Fact]
	public void AurasSurroundBossesAndAltars()
	{
		Enemy(grid, 0, 0, true);
		Enemy(grid, 6, 6);
		AltarInteraction altar = new AltarInteraction();
		altar.PlaceInGrid(grid, 10, 5);

		Handle(new GenerateAurasEvent(grid));

		int bossAuras = 0, altarAuras = 0;
		for (int x = 0; x < grid.xBlocks; x++)
		{
			for (int y = 0; y < grid.yBlocks; y++)
			{
				bossAuras += grid.GetPickupList(x, y).OfType<BossAura>().Count();
				altarAuras += grid.GetPickupList(x, y).OfType<AltarAuraPickup>().Count();
			}
		}
		// The boss in the corner gives 4 boss auras in all, one of them at 1,1. The altar's 8
		// neighbouring cells each get an aura linked back to the altar, and the altar's own cell
		// gets none.
		Assert.Equal(4, bossAuras);
		Assert.Single(grid.GetPickupList(1, 1).OfType<BossAura>());
		Assert.Equal(8, altarAuras);
		Assert.Empty(grid.GetPickupList(10, 5).OfType<AltarAuraPickup>());
		Assert.Same(altar, grid.GetPickupList(9, 4).OfType<AltarAuraPickup>().Single().altar);
	}

	[Fact]
	public void AltarAuraPickupGivesOnePiety()
	{
		AltarAuraPickup aura = new AltarAuraPickup(new AltarInteraction());
		aura.PlaceInGrid(grid, 3, 4);

		Handle(new AltarAuraPickupEvent(aura));

		// Picking the aura up gives 1 piety, takes it off the grid and destroys its graphic.
		Assert.False(aura.alive);
		Assert.Empty(grid.GetPickupList(3, 4));
		Assert.Equal(1, GameManager.player.Piety);
		Assert.True(aura.graphic == null);
	}

	[Fact]
	public void PickupsSortByDepthPriority()
	{
		BossAura deep = new BossAura { depthPriority = 5 };
		BossAura shallow = new BossAura { depthPriority = 1 };
		deep.PlaceInGrid(grid, 2, 2);
		shallow.PlaceInGrid(grid, 2, 2);
		// Lower depth priority comes first in the list, whatever order the pickups were placed in.
		Assert.Same(shallow, grid.GetPickupList(2, 2)[0]);
	}

	[Fact]
	public void GlyphIndicatorGoesWhenItsCellIsRevealed()
	{
		GenericGlyphIndicator indicator = new GenericGlyphIndicator(grid, 7, 8);
		Assert.Equal(1037, indicator.graphic.spriteNumber);
		Assert.Equal(0.55f, indicator.graphic.renderer.material.color.a);
		// The indicator is drawn at its cell, slightly in front, with partial transparency.
		Assert.Equal(new Vector3(7, 8, -2.2f), indicator.graphic.transform.localPosition);

		Handle(new AnimRevealEvent(new GridPos(8, 8), null));
		Assert.True(indicator.graphic != null);
		// Only a reveal of the indicator's own cell removes it, and its reveal handler is removed
		// along with it.
		Handle(new AnimRevealEvent(new GridPos(7, 8), null));
		Assert.True(indicator.graphic == null);
		Assert.Null(EventManager.GetHandlerByType(typeof(GenericPickupIndicatorRevealHandler)));
	}
}
