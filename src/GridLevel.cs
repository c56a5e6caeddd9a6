using UnityEngine;
using System;
using System.Collections.Generic;

[Flags]
public enum GridFlags
{
	None = 0,
	Passable = 1,
	NotPassable = 2,
	Flyable = 4,
	Destructible = 8,
	Occupied = 16,
	Dirty = 32
}

public struct GridPos
{
	public int x;
	public int y;

	public GridPos(int _x, int _y)
	{
		x = _x;
		y = _y;
	}
}

/// <summary>
/// One cell of a level: its flags and the sprites that it is drawn with.
/// </summary>
public class GridBlock
{
	public GridFlags Flags = GridFlags.Passable;
	/// <summary>
	/// The look of a wall that was a petrified monster; -1 for none.
	/// </summary>
	public int PetrifiedSpriteNumber = -1;
	public int SpriteNumber;
	public bool DrawnAsWall;
}

/// <summary>
/// The tiles that a level is drawn with: a floor, a wall and a chasm.
/// </summary>
public class Tileset
{
	public int FloorSprite = 2048;
	public int WallSprite = 2049;
	public int ChasmSprite = 2050;

	/// <summary>
	/// Gives the block the tile that its flags call for.
	/// </summary>
	public void Draw(GridLevel _grid, int _x, int _y)
	{
		GridBlock block = _grid.terrain[_x, _y];
		block.DrawnAsWall = _grid.IsWall(_x, _y);
		if ((block.Flags & GridFlags.Flyable) != 0)
		{
			block.SpriteNumber = ChasmSprite;
		}
		else if (block.DrawnAsWall)
		{
			block.SpriteNumber = block.PetrifiedSpriteNumber >= 0 ? block.PetrifiedSpriteNumber : WallSprite;
		}
		else
		{
			block.SpriteNumber = FloorSprite;
		}
	}

	/// <summary>
	/// Draws the changed (dirty) blocks anew and cleans them. Returns how many of them were walls
	/// that have collapsed.
	/// </summary>
	public int ReApplyTo(GridLevel _grid)
	{
		int collapsed = 0;
		for (int x = 0; x < _grid.xBlocks; x++)
		{
			for (int y = 0; y < _grid.yBlocks; y++)
			{
				GridBlock block = _grid.terrain[x, y];
				if ((block.Flags & GridFlags.Dirty) != 0)
				{
					bool wasWall = block.DrawnAsWall;
					Draw(_grid, x, y);
					if (wasWall && !block.DrawnAsWall)
					{
						collapsed++;
					}
					block.Flags &= ~GridFlags.Dirty;
				}
			}
		}
		return collapsed;
	}
}

/// <summary>
/// One level of the dungeon: a grid of blocks, one unit each, with the hero, the enemies and the
/// pickups on it.
/// </summary>
public class GridLevel : DDGameObject
{
	public int xBlocks;
	public int yBlocks;
	public GridBlock[,] terrain;
	public Tileset Tileset = new Tileset();
	private EnemyBase[,] enemies;
	private List<PickupBase>[,] pickups;

	/// <summary>
	/// A level of plain floor.
	/// </summary>
	public static GridLevel CreateNew(int _xBlocks, int _yBlocks)
	{
		GridLevel level = new GameObject("GridLevel").AddComponent<GridLevel>();
		level.xBlocks = _xBlocks;
		level.yBlocks = _yBlocks;
		level.width = _xBlocks;
		level.height = _yBlocks;
		level.terrain = new GridBlock[_xBlocks, _yBlocks];
		level.enemies = new EnemyBase[_xBlocks, _yBlocks];
		level.pickups = new List<PickupBase>[_xBlocks, _yBlocks];
		for (int x = 0; x < _xBlocks; x++)
		{
			for (int y = 0; y < _yBlocks; y++)
			{
				level.terrain[x, y] = new GridBlock();
				level.pickups[x, y] = new List<PickupBase>();
			}
		}
		level.RenderTextures();
		return level;
	}

	public bool InBounds(int _x, int _y)
	{
		return _x >= 0 && _y >= 0 && _x < xBlocks && _y < yBlocks;
	}

	public GridFlags GetGridFlags(GridPos _pos)
	{
		return terrain[_pos.x, _pos.y].Flags;
	}

	public void SetGridFlags(GridPos _pos, GridFlags _flags)
	{
		terrain[_pos.x, _pos.y].Flags = _flags;
	}

	/// <summary>
	/// A block that can be neither walked nor flown over.
	/// </summary>
	public bool IsWall(int _x, int _y)
	{
		return (terrain[_x, _y].Flags & (GridFlags.Passable | GridFlags.Flyable)) == 0;
	}

	public bool IsPlayer(int _x, int _y)
	{
		PlayerObject player = GameManager.player;
		return player != null && player.transform.parent == transform && player.GridPosX == _x && player.GridPosY == _y;
	}

	#region Enemies
	public bool IsEnemy(int _x, int _y)
	{
		return enemies[_x, _y] != null;
	}

	public EnemyBase GetEnemy(int _x, int _y)
	{
		return enemies[_x, _y];
	}

	/// <summary>
	/// Puts the enemy on a cell, which it occupies.
	/// </summary>
	public void PlaceEnemy(EnemyBase _enemy, int _x, int _y)
	{
		enemies[_x, _y] = _enemy;
		_enemy.ParentLevel = this;
		_enemy.GridPosX = _x;
		_enemy.GridPosY = _y;
		AddChild(_enemy);
		_enemy.transform.localPosition = new Vector3(_x, _y, -1);
		terrain[_x, _y].Flags |= GridFlags.Occupied;
	}

	public void RemoveEnemy(EnemyBase _enemy)
	{
		if (enemies[_enemy.GridPosX, _enemy.GridPosY] == _enemy)
		{
			enemies[_enemy.GridPosX, _enemy.GridPosY] = null;
		}
	}
	#endregion

	#region Pickups
	/// <summary>
	/// The pickups on a cell, lowest depth priority first.
	/// </summary>
	public List<PickupBase> GetPickupList(int _x, int _y)
	{
		return pickups[_x, _y];
	}

	public void AddPickup(int _x, int _y, PickupBase _pickup)
	{
		pickups[_x, _y].Add(_pickup);
		pickups[_x, _y].Sort(new PickupComparer());
	}

	public void RemovePickup(int _x, int _y, PickupBase _pickup)
	{
		pickups[_x, _y].Remove(_pickup);
	}
	#endregion

	/// <summary>
	/// Draws every block with its tile.
	/// </summary>
	public void RenderTextures()
	{
		for (int x = 0; x < xBlocks; x++)
		{
			for (int y = 0; y < yBlocks; y++)
			{
				Tileset.Draw(this, x, y);
			}
		}
	}
}
