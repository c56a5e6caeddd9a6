// Events that change a level's terrain and pickups.

public class WallRemoveEvent : GameEvent
{
	/// <summary>
	/// The level holding the wall; the wall blast passes the current grid, once for each wall cell
	/// in the 3 by 3 square around the hero.
	/// </summary>
	public GridLevel grid;
	public GridPos pos;

	public WallRemoveEvent(GridLevel _grid, GridPos _pos)
	{
		grid = _grid;
		pos = _pos;
	}
}

/// <summary>
/// Adds no fields: it carries the same level and cell, set through the base constructor.
/// </summary>
public class WallAddEvent : WallRemoveEvent
{
	public WallAddEvent(GridLevel _grid, GridPos _pos) : base(_grid, _pos) { }
}

/// <summary>
/// Turns a floor block of the current level into a chasm.
/// </summary>
public class FloorRemoveEvent : GameEvent
{
	/// <summary>
	/// Only a cell is carried, with no level, unlike the wall events.
	/// </summary>
	public GridPos pos;
	public FloorRemoveEvent(GridPos _pos) { pos = _pos; }
}

public class FloorAddEvent : FloorRemoveEvent
{
	public FloorAddEvent(GridPos _pos) : base(_pos) { }
}

public class EnemyPetrifyEvent : GameEvent
{
	/// <summary>
	/// The petrify cast queues this after the enemy is taken off its level and destroyed; its
	/// GridPosX and GridPosY still give the cell it stood on, since RemoveEnemy leaves them
	/// unchanged.
	/// </summary>
	public EnemyBase enemy;
	public EnemyPetrifyEvent(EnemyBase _enemy) { enemy = _enemy; }
}

/// <summary>
/// Base of the events that carry nothing but a level.
/// </summary>
public class GridEvent : GameEvent
{
	public GridLevel grid;
	public GridEvent(GridLevel _grid) { grid = _grid; }
}

public class TerrainReApplyEvent : GridEvent { public TerrainReApplyEvent(GridLevel _grid) : base(_grid) { } }
public class OccupyFlagRemovalEvent : GridEvent { public OccupyFlagRemovalEvent(GridLevel _grid) : base(_grid) { } }
public class GenerateAurasEvent : GridEvent { public GenerateAurasEvent(GridLevel _grid) : base(_grid) { } }

public class ForceGridReRenderEvent : GameEvent
{
}

public class AltarAuraPickupEvent : GameEvent
{
	public AltarAuraPickup item;
	public AltarAuraPickupEvent(AltarAuraPickup _item) { item = _item; }
}

public class PlayerPietyEvent : GameEvent
{
	public PlayerObject player;
	public int amount;

	public PlayerPietyEvent(PlayerObject _player, int _amount)
	{
		player = _player;
		amount = _amount;
	}
}

public class AudioWallBreakEvent : AudioEvent
{
	public bool large;
	public AudioWallBreakEvent(float _delay, bool _large) : base(_delay) { large = _large; }
}
