using UnityEngine;

/// <summary>
/// Loads and casts the glyphs. A glyph cast on the hero acts when it loads and spends its mana
/// then; a glyph cast at an enemy is kept loaded until the hero picks the enemy.
/// </summary>
public class GlyphCastHandler : GameEventHandler
{
	public int fireballDamagePerLevel = 4;
	/// <summary>
	/// The enemy-targeted glyph waiting for its target; null when none is.
	/// </summary>
	public GlyphItem LoadedGlyph;

	public GlyphCastHandler() : base(20)
	{
		typeList.Add(typeof(LoadHealGlyphEvent));
		typeList.Add(typeof(LoadMightGlyphEvent));
		typeList.Add(typeof(LoadFirstStrikeGlyphEvent));
		typeList.Add(typeof(LoadSummonGlyphEvent));
		typeList.Add(typeof(LoadWallBlastGlyphEvent));
		typeList.Add(typeof(LoadDeathProtectionGlyphEvent));
		typeList.Add(typeof(LoadBloodPowerGlyphEvent));
		typeList.Add(typeof(LoadFireballGlyphEvent));
		typeList.Add(typeof(LoadPoisonGlyphEvent));
		typeList.Add(typeof(LoadPetrifyGlyphEvent));
		typeList.Add(typeof(LoadKnockBackGlyphEvent));
		typeList.Add(typeof(LoadSwapGlyphEvent));
		typeList.Add(typeof(RevealGlyphCastEvent));
		typeList.Add(typeof(FireballGlyphCastEvent));
		typeList.Add(typeof(PoisonGlyphCastEvent));
		typeList.Add(typeof(PetrifyGlyphCastEvent));
		typeList.Add(typeof(KnockBackGlyphCastEvent));
		typeList.Add(typeof(SwapGlyphCastEvent));
		typeList.Add(typeof(NotEnoughManaEvent));
	}

	private static void SpendMana(GlyphEvent _event)
	{
		_event.player.Mana -= _event.player.CalcManaCost(_event.glyph.ManaCost);
	}

	private static GridPos Cell(PlayerObject _player)
	{
		return new GridPos(_player.GridPosX, _player.GridPosY);
	}

	#region Cast on the hero
	/// <summary>
	/// Heals 4 per level, 5 for a paladin, and cures poison.
	/// </summary>
	public virtual void ProcessGameEvent(LoadHealGlyphEvent _event)
	{
		SpendMana(_event);
		PlayerObject player = _event.player;
		int heal = player.Level * (player.Class.GetType() == typeof(ClassPaladin) ? 5 : 4);
		player.Health = Mathf.Min(player.HealthMax, player.Health + heal);
		player.SetMiniHealthBar();
		EventManager.AddEvent(new PlayerPoisonCureEvent(player, CureTypeEnum.HealthPotion));
	}

	/// <summary>
	/// A second might is refused unless the hero may stack it.
	/// </summary>
	public virtual void ProcessGameEvent(LoadMightGlyphEvent _event)
	{
		EffectManager effects = _event.player.Effects;
		if (!effects.CheckEffect(typeof(MightEffect)) || effects.CheckEffect(typeof(ChemistMightStackingEffect)))
		{
			SpendMana(_event);
			effects.AddEffect(typeof(MightEffect));
		}
	}

	/// <summary>
	/// The first strike stays, with its handler, until it is used.
	/// </summary>
	public virtual void ProcessGameEvent(LoadFirstStrikeGlyphEvent _event)
	{
		SpendMana(_event);
		_event.player.Effects.AddEffect(typeof(OnceOffFirstStrikeEffect));
		if (EventManager.GetHandlerByType(typeof(OnceOffFirstStrikeHandler)) == null)
		{
			EventManager.AddHandler(new OnceOffFirstStrikeHandler());
		}
	}

	/// <summary>
	/// The enemy nearest to the hero comes to the first free cell beside the hero.
	/// </summary>
	public virtual void ProcessGameEvent(LoadSummonGlyphEvent _event)
	{
		SpendMana(_event);
		PlayerObject player = _event.player;
		GridLevel grid = GameManager.gridManager.CurrentGrid;
		EnemyBase nearest = null;
		int best = int.MaxValue;
		for (int x = 0; x < grid.xBlocks; x++)
		{
			for (int y = 0; y < grid.yBlocks; y++)
			{
				int distance = Mathf.Abs(x - player.GridPosX) + Mathf.Abs(y - player.GridPosY);
				if (grid.IsEnemy(x, y) && distance < best)
				{
					nearest = grid.GetEnemy(x, y);
					best = distance;
				}
			}
		}
		for (int x = player.GridPosX - 1; nearest != null && best > 1 && x <= player.GridPosX + 1; x++)
		{
			for (int y = player.GridPosY - 1; best > 1 && y <= player.GridPosY + 1; y++)
			{
				if (IsFree(grid, x, y))
				{
					MoveEnemy(grid, nearest, x, y);
					best = 1;
				}
			}
		}
	}

	/// <summary>
	/// Blasts the walls around the hero, whose skin turns to stone.
	/// </summary>
	public virtual void ProcessGameEvent(LoadWallBlastGlyphEvent _event)
	{
		SpendMana(_event);
		GridLevel grid = GameManager.gridManager.CurrentGrid;
		for (int x = _event.player.GridPosX - 1; x <= _event.player.GridPosX + 1; x++)
		{
			for (int y = _event.player.GridPosY - 1; y <= _event.player.GridPosY + 1; y++)
			{
				if (grid.InBounds(x, y) && grid.IsWall(x, y))
				{
					EventManager.AddEvent(new WallRemoveEvent(grid, new GridPos(x, y)));
				}
			}
		}
		_event.player.Effects.AddEffect(typeof(StoneSkinEffect));
	}

	public virtual void ProcessGameEvent(LoadDeathProtectionGlyphEvent _event)
	{
		SpendMana(_event);
		if (EventManager.GetHandlerByType(typeof(PlayerDeathProtectionHandler)) == null)
		{
			EventManager.AddHandler(new PlayerDeathProtectionHandler());
		}
		EventManager.AddEvent(new AnimDeathProtectLoadEvent(Cell(_event.player), 0));
	}

	/// <summary>
	/// Turns blood power on, or off when it is on.
	/// </summary>
	public virtual void ProcessGameEvent(LoadBloodPowerGlyphEvent _event)
	{
		SpendMana(_event);
		if (_event.player.Effects.CheckEffect(typeof(BloodPowerEffect)))
		{
			_event.player.Effects.RemoveEffect(typeof(BloodPowerEffect));
			EventManager.AddEvent(new AnimBloodPowerOffEvent(Cell(_event.player), 0));
		}
		else
		{
			_event.player.Effects.AddEffect(typeof(BloodPowerEffect));
			EventManager.AddEvent(new AnimBloodPowerOnEvent(Cell(_event.player), 0));
		}
	}

	/// <summary>
	/// Reveals every cell of the level.
	/// </summary>
	public virtual void ProcessGameEvent(RevealGlyphCastEvent _event)
	{
		GridLevel grid = GameManager.gridManager.CurrentGrid;
		for (int x = 0; x < grid.xBlocks; x++)
		{
			for (int y = 0; y < grid.yBlocks; y++)
			{
				EventManager.AddEvent(new AnimRevealEvent(new GridPos(x, y), null));
			}
		}
	}
	#endregion

	#region Cast at an enemy
	public virtual void ProcessGameEvent(LoadFireballGlyphEvent _event) { LoadedGlyph = _event.glyph; }
	public virtual void ProcessGameEvent(LoadPoisonGlyphEvent _event) { LoadedGlyph = _event.glyph; }
	public virtual void ProcessGameEvent(LoadPetrifyGlyphEvent _event) { LoadedGlyph = _event.glyph; }
	public virtual void ProcessGameEvent(LoadKnockBackGlyphEvent _event) { LoadedGlyph = _event.glyph; }
	public virtual void ProcessGameEvent(LoadSwapGlyphEvent _event) { LoadedGlyph = _event.glyph; }

	/// <summary>
	/// Casts the loaded glyph at the enemy that the hero picked: its mana is spent and its cast
	/// event fires, as the glyph's own preview shows. A glyph whose use type spares bosses stays
	/// loaded when a boss is picked.
	/// </summary>
	public void CastAt(EnemyBase _enemy)
	{
		GlyphItem glyph = LoadedGlyph;
		PlayerObject player = glyph.Owner;
		if (glyph.UseType == InventoryItemUseInfo.NonBossEnemyOrBlank && _enemy.IsBoss)
		{
			return;
		}
		LoadedGlyph = null;
		AttackInfoObject attackInfo = new AttackInfoObject(player, _enemy);
		GameEvent cast;
		if (glyph is FireballGlyph)
		{
			cast = new FireballGlyphCastEvent(player, glyph, _enemy, attackInfo);
		}
		else if (glyph is KnockBackGlyph)
		{
			cast = new KnockBackGlyphCastEvent(player, glyph, _enemy, attackInfo);
		}
		else if (glyph is PoisonGlyph)
		{
			cast = new PoisonGlyphCastEvent(player, glyph, _enemy);
		}
		else if (glyph is PetrifyGlyph)
		{
			cast = new PetrifyGlyphCastEvent(player, glyph, _enemy);
		}
		else
		{
			cast = new SwapGlyphCastEvent(player, glyph, _enemy);
		}
		EventManager.AddEvent(new SpendManaEvent(player, player.CalcManaCost(glyph.ManaCost), cast, new NotEnoughManaEvent(player, glyph)));
	}

	/// <summary>
	/// Level times the damage per level; an enemy left with no health is gone from the grid.
	/// </summary>
	public virtual void ProcessGameEvent(FireballGlyphCastEvent _event)
	{
		_event.enemy.Health -= _event.player.Level * fireballDamagePerLevel;
		if (_event.enemy.Health <= 0)
		{
			_event.enemy.Health = 0;
			_event.enemy.ParentLevel.RemoveEnemy(_event.enemy);
			_event.enemy.Destroy();
		}
	}

	public virtual void ProcessGameEvent(PoisonGlyphCastEvent _event)
	{
		_event.enemy.Effects.AddEffect(typeof(PoisonStackEnemyEffect));
	}

	/// <summary>
	/// A monster that is not a boss leaves the grid and turns to stone where it stood; the hero
	/// gains the petrify experience.
	/// </summary>
	public virtual void ProcessGameEvent(PetrifyGlyphCastEvent _event)
	{
		if (!_event.enemy.IsBoss)
		{
			_event.player.Effects.AddEffect(typeof(PetrifyExperienceEffect));
			_event.enemy.ParentLevel.RemoveEnemy(_event.enemy);
			_event.enemy.Destroy();
			EventManager.AddEvent(new EnemyPetrifyEvent(_event.enemy));
		}
	}

	/// <summary>
	/// The enemy is pushed one cell further from the hero, if that cell is free.
	/// </summary>
	public virtual void ProcessGameEvent(KnockBackGlyphCastEvent _event)
	{
		EnemyBase enemy = _event.enemy;
		int x = enemy.GridPosX + System.Math.Sign(enemy.GridPosX - _event.player.GridPosX);
		int y = enemy.GridPosY + System.Math.Sign(enemy.GridPosY - _event.player.GridPosY);
		if (IsFree(enemy.ParentLevel, x, y))
		{
			MoveEnemy(enemy.ParentLevel, enemy, x, y);
		}
	}

	/// <summary>
	/// The hero and the enemy change places.
	/// </summary>
	public virtual void ProcessGameEvent(SwapGlyphCastEvent _event)
	{
		EnemyBase enemy = _event.enemy;
		int x = _event.player.GridPosX;
		int y = _event.player.GridPosY;
		_event.player.SetGridPosition(enemy.GridPosX, enemy.GridPosY);
		MoveEnemy(enemy.ParentLevel, enemy, x, y);
	}
	#endregion

	/// <summary>
	/// A glyph that could not be paid for is no longer loaded.
	/// </summary>
	public virtual void ProcessGameEvent(NotEnoughManaEvent _event)
	{
		LoadedGlyph = null;
		EventManager.AddEvent(new AnimCastFailEvent(Cell(_event.player), 0));
	}

	private static bool IsFree(GridLevel _grid, int _x, int _y)
	{
		return _grid.InBounds(_x, _y) && !_grid.IsWall(_x, _y) && !_grid.IsEnemy(_x, _y) && !_grid.IsPlayer(_x, _y);
	}

	private static void MoveEnemy(GridLevel _grid, EnemyBase _enemy, int _x, int _y)
	{
		_grid.RemoveEnemy(_enemy);
		_grid.PlaceEnemy(_enemy, _x, _y);
	}
}

/// <summary>
/// Stands while a first strike from a glyph is waiting to be used.
/// </summary>
public class OnceOffFirstStrikeHandler : GameEventHandler
{
	public OnceOffFirstStrikeHandler() : base(20)
	{
	}
}
