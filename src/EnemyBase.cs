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
}
