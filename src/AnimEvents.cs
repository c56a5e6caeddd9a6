using UnityEngine;

// The animation events: each says what to show, where and after what delay.

public class AnimWallDestructionEvent : GameEvent
{
	public GridPos position;
	public float delay;

	public AnimWallDestructionEvent(GridPos _position, float _delay)
	{
		position = _position;
		delay = _delay;
	}
}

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
