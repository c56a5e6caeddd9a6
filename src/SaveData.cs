using System.Text.Json;

/// <summary>
/// A profile's save, stored as text under the profile's name.
/// </summary>
public class SaveData
{
	private static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public int KingdomGold;
	public string UniqueSaveID = System.Guid.NewGuid().ToString();

	/// <summary>
	/// The preference key that a profile's save is stored under.
	/// </summary>
	public static string PrefsKey(string _profileName)
	{
		return "dd_profile_" + _profileName;
	}

	/// <summary>
	/// Puts the profile's save in the info carrier; a profile with no save starts a new one.
	/// </summary>
	public static void Load(string _profileName)
	{
		InfoCarrier carrier = InfoCarrier.GetInfoCarrier();
		carrier.ProfileName = _profileName;
		carrier.SaveDataString = UnityEngine.PlayerPrefs.GetString(PrefsKey(_profileName));
		carrier.SaveData = carrier.SaveDataString == string.Empty ? new SaveData() : FromString(carrier.SaveDataString);
	}

	public override string ToString()
	{
		return JsonSerializer.Serialize(this, options);
	}

	public static SaveData FromString(string _text)
	{
		return JsonSerializer.Deserialize<SaveData>(_text, options);
	}
}
