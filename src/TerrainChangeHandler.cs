/*
 * Applies terrain edits to a grid's flags, marks the affected area dirty and rebuilds tiles in one
 * batch. Each wall or floor edit flags the edited cell and its neighbours Dirty. The first edit
 * while terrainClean is true queues one TerrainReApplyEvent at the end of the queue. Later edits
 * made before it runs add none, and processing it sets terrainClean back to true. Petrification
 * turns an enemy into a wall with its own sprite, and separate events force a re-render of every
 * grid or clear stale Occupied flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TerrainChangeHandler : GameEventHandler
{
    /// <summary>
    /// True when no TerrainReApplyEvent from this handler is pending; lets many edits share one
    /// re-apply.
    /// </summary>
    protected bool terrainClean;
    public TerrainChangeHandler() : base((int)EVENT_ORDER.EventHandlerTile) {
        typeList.Add(typeof(WallRemoveEvent));
        typeList.Add(typeof(WallAddEvent));
        typeList.Add(typeof(FloorRemoveEvent));
        typeList.Add(typeof(FloorAddEvent));
        typeList.Add(typeof(EnemyPetrifyEvent));
        typeList.Add(typeof(TerrainReApplyEvent));
        typeList.Add(typeof(ForceGridReRenderEvent));
        typeList.Add(typeof(OccupyFlagRemovalEvent));
        terrainClean = true;
    }

    /// <summary>
    /// Clears NotPassable and sets Passable in two writes, and resets the petrified sprite to -1 so
    /// the opened cell no longer carries one.
    /// </summary>
    public virtual void ProcessGameEvent(WallRemoveEvent _event) {
        if(!_event.grid.InBounds(_event.pos.x, _event.pos.y)) {
            return;
        }
        GridLevel grid = _event.grid;
        grid.SetGridFlags(_event.pos, grid.terrain[_event.pos.x, _event.pos.y].Flags & ~GridFlags.NotPassable);		
        grid.SetGridFlags(_event.pos, grid.terrain[_event.pos.x, _event.pos.y].Flags | GridFlags.Passable);

        grid.terrain[_event.pos.x, _event.pos.y].PetrifiedSpriteNumber = -1;

        // Marks the 3x3 block around the cell Dirty, skipping off-grid neighbours; an edge cell
        // marks six cells and a corner cell four.
        for(int i = _event.pos.x - 1; i < _event.pos.x + 2; i++) {
            for(int j = _event.pos.y - 1; j < _event.pos.y + 2; j++) {
                if(i >= 0 && i < grid.xBlocks && j >= 0 && j < grid.yBlocks) {
                    grid.SetGridFlags(new GridPos(i, j), grid.terrain[i, j].Flags | GridFlags.Dirty);
                }
            }
        }
        // The animation is queued only when the edit is on the current grid.
        if(grid == GameManager.gridManager.CurrentGrid) {
            EventManager.AddEvent(new AnimWallDestructionEvent(_event.pos, 0.1f));
        }
        if(terrainClean) {
            EventManager.AddEventAtEndOfQueue(new TerrainReApplyEvent(grid));
            terrainClean = false;
        }
    }

    public virtual void ProcessGameEvent(WallAddEvent _event) {
        GridLevel grid = _event.grid;
		// Replaces the cell's flags with Destructible alone instead of adding to them.
		grid.SetGridFlags(_event.pos, GridFlags.Destructible);
        for(int i = _event.pos.x - 1; i < _event.pos.x + 2; i++) {
            for(int j = _event.pos.y - 1; j < _event.pos.y + 2; j++) {
                if(i >= 0 && i < grid.xBlocks && j >= 0 && j < grid.yBlocks) {
                    grid.SetGridFlags(new GridPos(i, j), grid.terrain[i, j].Flags | GridFlags.Dirty);
                }
            }
        }

        EventManager.AddEvent(new AnimWallDestructionEvent(_event.pos, 0.1f));
        if(terrainClean) {
            EventManager.AddEventAtEndOfQueue(new TerrainReApplyEvent(grid));
            terrainClean = false;
        }
    }

    public virtual void ProcessGameEvent(FloorRemoveEvent _event) {
        GridLevel grid = GameManager.gridManager.CurrentGrid;
        grid.SetGridFlags(_event.pos, GridFlags.Flyable);//ackk, dont just set gridflags !!! STOMP
        for(int i = _event.pos.x - 1; i < _event.pos.x + 2; i++) {
            for(int j = _event.pos.y - 1; j < _event.pos.y + 2; j++) {
                if(i >= 0 && i < grid.xBlocks && j >= 0 && j < grid.yBlocks) {
                    grid.SetGridFlags(new GridPos(i, j), grid.terrain[i, j].Flags | GridFlags.Dirty);
                }
            }
        }
        EventManager.AddEvent(new AnimWallDestructionEvent(_event.pos, 0.1f));
        if(terrainClean) {
            EventManager.AddEventAtEndOfQueue(new TerrainReApplyEvent(grid));
            terrainClean = false;
        }
    }

    public virtual void ProcessGameEvent(FloorAddEvent _event) {
        GridLevel grid = GameManager.gridManager.CurrentGrid;
        grid.SetGridFlags(_event.pos, GridFlags.Passable);//ackk, dont just set gridflags !!! STOMP
        for(int i = _event.pos.x - 1; i < _event.pos.x + 2; i++) {
            for(int j = _event.pos.y - 1; j < _event.pos.y + 2; j++) {
                if(i >= 0 && i < grid.xBlocks && j >= 0 && j < grid.yBlocks) {
                    grid.SetGridFlags(new GridPos(i, j), grid.terrain[i, j].Flags | GridFlags.Dirty);
                }
            }
        }
        EventManager.AddEvent(new AnimWallDestructionEvent(_event.pos, 0.1f));
        if(terrainClean) {
            EventManager.AddEventAtEndOfQueue(new TerrainReApplyEvent(grid));
            terrainClean = false;
        }
    }

    public virtual void ProcessGameEvent(EnemyPetrifyEvent _event) {
        GridLevel grid = GameManager.gridManager.CurrentGrid;
        GridPos enemyPos = new GridPos(_event.enemy.GridPosX, _event.enemy.GridPosY);

        // Splits SpriteNum into a low ten-bit index and the remaining type bits. For example, 5125
        // gives index 5 and type 5120, which equals 80 << 6, so the petrified sprite becomes (33
        // << 10) | 5. Any other type gets 34 << 10 with index 9, 10 or 11, because integer
        // Random.Range excludes its upper bound.
        int spriteIndex = _event.enemy.SpriteNum & 1023;
        int type = _event.enemy.SpriteNum & ~1023;
        // The wall is only queued, while the petrified sprite is set right away; WallAddEvent
        // leaves PetrifiedSpriteNumber untouched, so the value survives it.
        EventManager.AddEvent(new WallAddEvent(grid, enemyPos));
        if(type == 80 << 6) {
            grid.terrain[_event.enemy.GridPosX, _event.enemy.GridPosY].PetrifiedSpriteNumber = (33 << 10) | spriteIndex;
        } else if(type == 128 << 6) {
            grid.terrain[_event.enemy.GridPosX, _event.enemy.GridPosY].PetrifiedSpriteNumber = (34 << 10) | spriteIndex;
        } else {
            grid.terrain[_event.enemy.GridPosX, _event.enemy.GridPosY].PetrifiedSpriteNumber = (34 << 10) | UnityEngine.Random.Range(0, 3) + 9;
        }
    }

    public virtual void ProcessGameEvent(TerrainReApplyEvent _event) {
        // ReApplyTo returns how many blocks collapsed; any collapse plays the wall break sound,
        // passing true as the second argument when more than 18 collapsed.
        int blocksCollapsed = _event.grid.Tileset.ReApplyTo(_event.grid);
        if(blocksCollapsed > 0) {
            EventManager.AddEvent(new AudioWallBreakEvent(0f, blocksCollapsed > 18));
        }
        terrainClean = true;
    }

    public virtual void ProcessGameEvent(ForceGridReRenderEvent _event) {
        List<GridLevel> gridStack = GameManager.gridManager.GridStack;
        for(int i = 0; i < gridStack.Count; i++) {
            gridStack[i].RenderTextures();
        }
    }

    /// <summary>
    /// Clears Occupied on each cell that holds no enemy, wall or player, leaving the cell's other
    /// flags unchanged.
    /// </summary>
    public virtual void ProcessGameEvent(OccupyFlagRemovalEvent _event) {
        for(int i = 0; i < _event.grid.xBlocks; i++) {
            for(int j = 0; j < _event.grid.yBlocks; j++) {
                // remove occupy flag if no walls/enemies/players in current grid square
                if(!_event.grid.IsEnemy(i, j) && !_event.grid.IsWall(i, j) && !_event.grid.IsPlayer(i, j)) {
                    if((_event.grid.GetGridFlags(new GridPos(i, j)) & GridFlags.Occupied) > 0) {
                        _event.grid.SetGridFlags(new GridPos(i, j), _event.grid.GetGridFlags(new GridPos(i, j)) & ~GridFlags.Occupied);
                    }
                }
            }
        }
    }
}
