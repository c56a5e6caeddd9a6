using UnityEngine;

/// <summary>
/// Base of the monsters on the grid: level, health, whether it is a boss, its effects and its cell.
/// </summary>
public class EnemyBase : DDGameObject
{
	public int Level = 1;
	public int Health;
	public int HealthMax;
	public bool IsBoss;
	public EffectManager Effects = new EffectManager(Affects.Enemy);
	public int GridPosX;
	public int GridPosY;
	public GridLevel ParentLevel;
	public int SpriteNum;
	public float HueShift;
	/// <summary>
	/// Seconds that a hit on the enemy takes to show.
	/// </summary>
	public float HitDelay;
	/// <summary>
	/// Its gore scatters every way, not along the last hit.
	/// </summary>
	public bool NoLastHit;

	public SpriteBase GetSprite(float _width, float _height)
	{
		return SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(SpriteNum, _width, _height, HueShift);
	}

	/// <summary>
	/// The turn from straight down to the way the hero's hit drives the enemy: away from the hero.
	/// </summary>
	public Quaternion GetHitRotation()
	{
		PlayerObject player = GameManager.player;
		return Quaternion.FromToRotation(Vector3.down, new Vector3(GridPosX - player.GridPosX, GridPosY - player.GridPosY, 0));
	}
}

/// <summary>
/// Base of the plant monsters.
/// </summary>
public class PlantBase : EnemyBase
{
}
