/// <summary>
/// Base of the hero classes.
/// </summary>
public class PlayerClass
{
	protected string firstNameListKeyMale = string.Empty;
	protected string firstNameListKeyFemale = string.Empty;

	/// <summary>
	/// The key of the name list that a hero of this class takes a name from.
	/// </summary>
	public string GetNameListKey(bool _female)
	{
		return _female ? firstNameListKeyFemale : firstNameListKeyMale;
	}
}

/// <summary>
/// Base of the hero races.
/// </summary>
public class PlayerRace
{
	protected string nameListKey = string.Empty;

	public string GetNameListKey()
	{
		return nameListKey;
	}
}
