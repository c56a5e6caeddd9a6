using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Base of the hero classes: the texts, the hero's look, the traits, the name lists and the hooks
/// that set up a new player of the class.
/// </summary>
public class PlayerClass
{
	#region Data vars
	protected string name;
	protected string description;
	protected string description2;
	protected string texturePath;
	protected int index;
	protected string portraitName = string.Empty;
	protected string buildingName = string.Empty;
	protected List<Type> classTraits = new List<Type>();
	protected string firstNameListKeyMale = string.Empty;
	protected string firstNameListKeyFemale = string.Empty;
	/// <summary>
	/// -1 draws the hero from the cell index of the texture; a race sets its sprite number.
	/// </summary>
	protected int spriteNumber = -1;
	protected int buildingSpriteNum;
	protected Type nonFloorGlyph;
	protected bool showCodex = true;
	#endregion

	public PlayerClass(string _name, string _description, string _description2, string _texturePath, int _index)
	{
		name = _name;
		description = _description;
		description2 = _description2;
		texturePath = _texturePath;
		index = _index;
	}

	#region Properties
	public string Name { get { return name; } }
	public string Description { get { return description; } }
	public List<Type> ClassTraits { get { return classTraits; } }
	public int SpriteNumber { get { return spriteNumber; } }
	public Type NonFloorGlyph { get { return nonFloorGlyph; } }
	public bool ShowCodex { get { return showCodex; } }
	#endregion

	/// <summary>
	/// The key of the name list that a hero of this class takes a name from. A class that gives no
	/// female list names its heroes from the male one.
	/// </summary>
	public string GetNameListKey(bool _female)
	{
		return _female && firstNameListKeyFemale != string.Empty ? firstNameListKeyFemale : firstNameListKeyMale;
	}

	public virtual void SetupStats(PlayerObject _player)
	{
	}

	public virtual void SetupHandlers(PlayerObject _player)
	{
	}

	/// <summary>
	/// The hero: one 30-pixel cell, at the class's index, of its texture.
	/// </summary>
	public virtual SpriteBase GetSprite(bool _human = false)
	{
		return SpriteLoader.GetSpriteLoader().CreateSprite(texturePath, new Vector4(index * 30, 0, index * 30 + 30, 30), 1, 1);
	}

	/// <summary>
	/// The class's own damage bonus, in percent, against the enemy.
	/// </summary>
	public virtual float CalcSpecificDamageBonus(PlayerObject _player, EnemyBase _enemy, AttackInfoObject _attackInfo)
	{
		return 0;
	}
}

/// <summary>
/// Base of the hero races.
/// </summary>
public class PlayerRace
{
	protected string nameListKey = "humanNameList";

	public string GetNameListKey()
	{
		return nameListKey;
	}
}
