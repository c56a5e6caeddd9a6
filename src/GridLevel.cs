using UnityEngine;

/// <summary>
/// One level of the dungeon: a grid of blocks, one unit each, with the things on it as children.
/// </summary>
public class GridLevel : DDGameObject
{
	public int xBlocks;
	public int yBlocks;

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
		return level;
	}
}
