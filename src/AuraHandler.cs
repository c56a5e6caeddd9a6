/*
 * Places aura objects around bosses and altars when a level's auras are generated, and turns the
 * pickup of an altar aura into piety.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuraHandler : GameEventHandler
{
	public AuraHandler() : base((int)EVENT_ORDER.EventHandlerAuras) {
        typeList.Add(typeof(GenerateAurasEvent));
		typeList.Add(typeof(AltarAuraPickupEvent));
    }

    /// <summary>
    /// Checks every cell, bosses and altars separately, so a cell with both gets both kinds of
    /// aura. Offsets run from -1 to 1 and the bounds test drops off-grid ones, so a boss at corner
    /// (0,0) gets auras on four cells, its own included.
    /// </summary>
    public virtual void ProcessGameEvent(GenerateAurasEvent _event) {
        GridLevel grid = _event.grid;
        for(int y = 0; y < grid.yBlocks; y++) {
            for(int x = 0; x < grid.xBlocks; x++) {
                if(grid.IsEnemy(x, y)) {
                    EnemyBase enemySpawner = grid.GetEnemy(x, y);
                    if(enemySpawner.IsBoss) {
                        for(int i = -1; i < 2; i++) {
                            for(int j = -1; j < 2; j++) {
                                if(x + i >= 0 && y + j >= 0 && x + i < grid.xBlocks && y + j < grid.yBlocks) {
                                    GridBlock terrainBlock = grid.terrain[x + i, y + j];
                                    BossAura newBossAura = new BossAura();
                                    newBossAura.PlaceInGrid(grid, x + i, y + j);
                                }
                            }
                        }
                    }
                }

                List<PickupBase> checkPickups = grid.GetPickupList(x, y);

                AltarInteraction altar = null;
                // With several altars in one cell, the last one in the list feeds the surrounding
                // pickups.
                foreach(PickupBase checkPickup in checkPickups) {
                    AltarInteraction checkAltar = checkPickup as AltarInteraction;
                    if(checkAltar != null) {
                        altar = checkAltar;
                    }
                }
                if(altar != null) {
                    for(int i = -1; i < 2; i++) {
                        for(int j = -1; j < 2; j++) {
                            if(x + i >= 0 && y + j >= 0 && x + i < grid.xBlocks && y + j < grid.yBlocks) {
                                // Skipping the centre leaves at most eight aura pickups and none
                                // on the altar's own cell.
                                if(i != 0 || j != 0) {
                                    GridBlock terrainBlock = grid.terrain[x + i, y + j];
                                    AltarAuraPickup auraPickup = new AltarAuraPickup(altar);
                                    auraPickup.PlaceInGrid(grid, x + i, y + j);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Removes the pickup from the current grid rather than from a grid named by the event, then
    /// queues one piety point for the player.
    /// </summary>
    public virtual void ProcessGameEvent(AltarAuraPickupEvent _event) {
        _event.item.Kill();
        GameManager.gridManager.CurrentGrid.RemovePickup(_event.item.gridX, _event.item.gridY, _event.item);
		EventManager.AddEvent(new PlayerPietyEvent(GameManager.player, 1));
    }
}
