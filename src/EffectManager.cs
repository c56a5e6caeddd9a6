using System;
using System.Collections.Generic;

/// <summary>
/// Who an effect list belongs to: the hero, an enemy, or an item's list of what it adds or removes.
/// </summary>
public enum Affects { None, Player, Enemy }

/// <summary>
/// The effects on one holder. Adding an effect that is already there combines the new one into it
/// and applies it again; removing one takes one application off, and the effect goes when none
/// are left.
/// </summary>
public class EffectManager
{
	private Affects affectedEntity;
	private List<AppliedEffect> effects = new List<AppliedEffect>();

	public EffectManager(Affects _affectedEntity)
	{
		affectedEntity = _affectedEntity;
	}

	public Affects AffectedEntity
	{
		get { return affectedEntity; }
	}

	public List<AppliedEffect> Effects
	{
		get { return effects; }
	}

	public void AddEffect(Type _effectType)
	{
		AddEffectInstance(_effectType, (AppliedEffect)InstanceBuilder.Build(_effectType, new object[] { this }));
	}

	public void AddEffectInstance(Type _effectType, AppliedEffect _effect)
	{
		AppliedEffect existing = GetEffect(_effectType);
		if (existing != null)
		{
			existing.CombineEffect(_effect);
			existing.Apply();
		}
		else
		{
			effects.Add(_effect);
			_effect.Apply();
		}
	}

	public void RemoveEffect(Type _effectType)
	{
		AppliedEffect existing = GetEffect(_effectType);
		if (existing != null)
		{
			existing.Remove();
			if (existing.EffectCount <= 0)
			{
				effects.Remove(existing);
				existing.ClearElements();
			}
		}
	}

	public bool CheckEffect(Type _effectType)
	{
		return GetEffect(_effectType) != null;
	}

	public AppliedEffect GetEffect(Type _effectType)
	{
		return effects.Find(e => e.GetType() == _effectType);
	}
}
