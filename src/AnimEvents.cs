using UnityEngine;

// The animation events: each says what to show, where and after what delay.


public class AnimRevealEvent : GameEvent
{
	public GridPos position;
	public SpriteBase revealSprite;

	public AnimRevealEvent(GridPos _position, SpriteBase _revealSprite)
	{
		position = _position;
		revealSprite = _revealSprite;
	}
}

/// <summary>
/// Base of the animations shown on a cell after a delay.
/// </summary>
public class AnimCellEvent : GameEvent
{
	public GridPos position;
	public float delay;

	public AnimCellEvent(GridPos _position, float _delay)
	{
		position = _position;
		delay = _delay;
	}
}

public class AnimCastFailEvent : AnimCellEvent { public AnimCastFailEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimDeathProtectLoadEvent : AnimCellEvent { public AnimDeathProtectLoadEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimBloodPowerOnEvent : AnimCellEvent { public AnimBloodPowerOnEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimBloodPowerOffEvent : AnimCellEvent { public AnimBloodPowerOffEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
public class AnimWallDestructionEvent : AnimCellEvent { public AnimWallDestructionEvent(GridPos _position, float _delay) : base(_position, _delay) { } }
