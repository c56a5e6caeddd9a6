using System;
using System.Collections.Generic;

public enum RandomType { Standard }

/// <summary>
/// Random numbers for the game's choices.
/// </summary>
public static class Recipe
{
	/// <summary>
	/// A number from _min up to _max.
	/// </summary>
	public static float Range(float _min, float _max, RandomType _randomType)
	{
		return UnityEngine.Random.Range(_min, _max);
	}
}

/// <summary>
/// Base of the random pickers: a list of choices (objects, or types to make an instance of), how
/// many of the first entries may be picked (0 or less: all), and whether a pick may come again.
/// </summary>
public abstract class Chooser
{
	protected List<object> choices;
	protected int chooseRange;
	protected bool choiceRepeats;
	protected RandomType randomType;
	protected Type arrayType;

	public Chooser(object[] _choices, bool _choiceRepeats, RandomType _randomType)
	{
		choices = new List<object>(_choices);
		choiceRepeats = _choiceRepeats;
		randomType = _randomType;
		arrayType = _choices.GetType().GetElementType();
	}

	public Chooser(Type[] _choices, bool _choiceRepeats, RandomType _randomType) : this(_choices, 0, _choiceRepeats, _randomType)
	{
	}

	public Chooser(Type[] _choices, int _chooseRange, bool _choiceRepeats, RandomType _randomType) : this((object[])_choices, _choiceRepeats, _randomType)
	{
		chooseRange = _chooseRange;
	}

	public int Count
	{
		get { return choices.Count; }
	}

	public abstract object MakeChoice();
}
