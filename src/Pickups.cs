using UnityEngine;

/// <summary>
/// Base of what lies on a cell of a level: its place, how deep it is drawn (lower first) and its
/// graphic.
/// </summary>
public class PickupBase
{
	public int depthPriority;
	public int gridX;
	public int gridY;
	public GridLevel parentLevel;
	public SpriteBase graphic;
	public bool alive = true;
	protected int spriteNumber;

	public void PlaceInGrid(GridLevel _grid, int _x, int _y)
	{
		parentLevel = _grid;
		gridX = _x;
		gridY = _y;
		_grid.AddPickup(_x, _y, this);
		graphic = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, 1, 1);
		_grid.AddChild(graphic);
		graphic.transform.localPosition = new Vector3(_x, _y, -0.5f - 0.01f * depthPriority);
	}

	/// <summary>
	/// The pickup is gone: it no longer acts, and its graphic goes.
	/// </summary>
	public void Kill()
	{
		alive = false;
		if (graphic != null)
		{
			graphic.Destroy();
		}
	}
}

/// <summary>
/// An altar on the level.
/// </summary>
public class AltarInteraction : PickupBase
{
}

/// <summary>
/// Marks a cell next to a boss.
/// </summary>
public class BossAura : PickupBase
{
}

/// <summary>
/// Lies around an altar; picking it up gives the hero piety.
/// </summary>
public class AltarAuraPickup : PickupBase
{
	public AltarInteraction altar;

	public AltarAuraPickup(AltarInteraction _altar)
	{
		altar = _altar;
	}
}

/// <summary>
/// Hints at a pickup hidden on a cell; its reveal handler acts when the cell is revealed.
/// </summary>
public class GenericPickupIndicator
{
	public int gridPosX;
	public int gridPosY;
	public GridLevel parentLevel;
	public SpriteBase graphic;
	public GenericPickupIndicatorRevealHandler revealHandler;

	protected virtual void SetupGraphic(GridLevel _parentLevel)
	{
	}
}

/// <summary>
/// When the indicator's cell is revealed, the hint is no longer needed: its graphic goes and this
/// handler stops.
/// </summary>
public class GenericPickupIndicatorRevealHandler : GameEventHandler
{
	private GenericPickupIndicator indicator;

	public GenericPickupIndicatorRevealHandler(GenericPickupIndicator _indicator) : base(50)
	{
		indicator = _indicator;
		typeList.Add(typeof(AnimRevealEvent));
	}

	public virtual void ProcessGameEvent(AnimRevealEvent _event)
	{
		if (_event.position.x == indicator.gridPosX && _event.position.y == indicator.gridPosY)
		{
			indicator.graphic.Destroy();
			EventManager.RemoveHandler(this);
		}
	}
}
