using UnityEngine;

/// <summary>
/// Base of the items: value and conversion value, texts, sprite, how and whether it is used, the
/// effects it adds and removes (listed for previews) and its owner.
/// </summary>
public class InventoryItem
{
	#region Data vars
	protected int val;
	protected int conversionValue;
	protected string name;
	protected string spriteName;
	protected InventoryItemType itemType;
	protected string description = string.Empty;
	protected string explanation = string.Empty;
	protected int spriteNumber;
	protected bool usable;
	protected InventoryItemUseInfo useType;
	protected PlayerObject owner;
	protected bool showCodex = true;
	public EffectManager AddedEffects = new EffectManager(Affects.None);
	public EffectManager RemovedEffects = new EffectManager(Affects.None);
	#endregion

	public InventoryItem(int _value, int _conversionValue, string _name, string _spriteName, InventoryItemType _itemType)
	{
		val = _value;
		conversionValue = _conversionValue;
		name = _name;
		spriteName = _spriteName;
		itemType = _itemType;
	}

	#region Properties
	public int Value
	{
		get { return val; }
		set { val = value; }
	}

	public int ConversionValue { get { return conversionValue; } }
	public string Name { get { return name; } }
	public string Description { get { return description; } }
	public virtual string Explanation { get { return explanation; } }
	public int SpriteNumber { get { return spriteNumber; } }
	public PlayerObject Owner { get { return owner; } }
	public InventoryItemUseInfo UseType { get { return useType; } }
	#endregion

	/// <summary>
	/// The item shows the same sprite in every state.
	/// </summary>
	public void SetAllSpriteNumbers(int _spriteNumber)
	{
		spriteNumber = _spriteNumber;
	}

	public virtual void AddedToInventory(PlayerObject _player)
	{
		owner = _player;
	}

	public virtual void RemovedFromInventory(PlayerObject _player)
	{
		owner = null;
	}

	public virtual void UseItem()
	{
	}

	public virtual void MouseOverItem()
	{
	}

	public virtual bool CanUseNow()
	{
		return usable;
	}

	public virtual void DoEnemyPrediction(PlayerObject _player, EnemyBase _enemy)
	{
	}

	/// <summary>
	/// Items of one type with the same name, description and value look alike.
	/// </summary>
	public virtual bool LooksTheSameAs(InventoryItem _item)
	{
		return _item.GetType() == GetType() && _item.name == name && _item.description == description && _item.val == val;
	}
}
