using UnityEngine;

/// <summary>
/// The hero on the grid: the stats that the class, the items and the effects set, the inventory and
/// the effects.
/// </summary>
public class PlayerObject : DDGameObject
{
	#region Stats
	public PlayerClass Class;
	public Inventory Inventory;
	public EffectManager Effects;
	public int Level = 1;
	public int ExpNextLevel = 3;
	public int Health = 10;
	public int HealthMax = 10;
	public int HealthBonus;
	public float HealthRegen;
	public int Mana = 10;
	public int ManaMax = 10;
	public float ManaRegen;
	public int BaseDamage = 5;
	public int BaseDamageIncrease = 5;
	public int BonusDamagePercentage;
	public int ManaCostModifier;
	public int HealthPotionPower;
	public int ManaPotionPower;
	public int MaxResistance = 50;
	public int Piety;
	/// <summary>
	/// Seconds that a hit on the hero takes to show.
	/// </summary>
	public float HitDelay;
	public Animation animMove;
	public int GridPosX;
	public int GridPosY;
	#endregion

	private SpriteBase miniHealthBar;

	/// <summary>
	/// A new hero of the class, level 1, with an empty inventory, no effects and its sprite.
	/// </summary>
	public static PlayerObject CreateNew(PlayerClass _class)
	{
		PlayerObject player = new GameObject("Player").AddComponent<PlayerObject>();
		player.Class = _class;
		player.Inventory = new Inventory(player);
		player.Effects = new EffectManager(Affects.Player);
		player.animMove = player.gameObject.AddComponent<Animation>();
		player.width = 1;
		player.height = 1;
		player.AddChild(_class.GetSprite());
		player.miniHealthBar = SpriteLoader.GetSpriteLoader().CreateBlankSprite(1, 0.1f, true);
		player.miniHealthBar.name = "MiniHealthBar";
		player.AddChild(player.miniHealthBar);
		return player;
	}

	/// <summary>
	/// A spell's mana cost for this hero, after the class's cost modifier.
	/// </summary>
	public int CalcManaCost(int _manaCost)
	{
		return _manaCost + ManaCostModifier;
	}

	/// <summary>
	/// The bar under the hero shows the share of health left.
	/// </summary>
	public void SetMiniHealthBar()
	{
		miniHealthBar.Width = Mathf.Clamp01((float)Health / HealthMax);
	}

	/// <summary>
	/// Puts the hero on a cell of its grid.
	/// </summary>
	public void SetGridPosition(int _x, int _y)
	{
		GridPosX = _x;
		GridPosY = _y;
		transform.localPosition = new Vector3(_x, _y, -1);
	}
}

/// <summary>
/// What one attack of the hero on an enemy starts from and ends with.
/// </summary>
public class AttackInfoObject
{
	public int enemyHealthStart;
	public int playerHealthEnd;

	public AttackInfoObject(PlayerObject _player, EnemyBase _enemy)
	{
		enemyHealthStart = _enemy.Health;
		playerHealthEnd = _player.Health;
	}
}
