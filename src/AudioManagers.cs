using UnityEngine;

/// <summary>
/// Keeps the music track that is playing and the music volume.
/// </summary>
public class MusicManager : MonoBehaviour
{
	private static MusicManager musicManager;
	public string Track = string.Empty;
	public float Volume = 1.0f;

	void Awake()
	{
		musicManager = this;
	}

	public static MusicManager GetMusicManager()
	{
		return musicManager;
	}
}

/// <summary>
/// Plays the sound effects at their volume; no sound is heard here, so it keeps the last one played.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager soundManager;
	public float Volume = 1.0f;
	public string LastSound = string.Empty;

	void Awake()
	{
		soundManager = this;
	}

	public static SoundManager GetSoundManager()
	{
		return soundManager;
	}

	public void Play(string _sound, float _delay)
	{
		LastSound = _sound;
	}
}

/// <summary>
/// Plays the music that it is told to.
/// </summary>
public class MusicHandler : GameEventHandler
{
	public MusicHandler() : base(10)
	{
		typeList.Add(typeof(MusicReturnToProfilesEvent));
		typeList.Add(typeof(MusicSetGlobalVolumeEvent));
	}

	public virtual void ProcessGameEvent(MusicSetGlobalVolumeEvent _event)
	{
		MusicManager.GetMusicManager().Volume = _event.volume;
	}

	public virtual void ProcessGameEvent(MusicReturnToProfilesEvent _event)
	{
		MusicManager.GetMusicManager().Track = "Profiles";
	}
}

/// <summary>
/// Plays each sound event's sound: the event's name between "Audio" and "Event".
/// </summary>
public class SoundHandler : GameEventHandler
{
	public SoundHandler() : base(10)
	{
		typeList.Add(typeof(AudioBuffEvent));
		typeList.Add(typeof(AudioDebuffEvent));
		typeList.Add(typeof(AudioWallBreakEvent));
		typeList.Add(typeof(AudioPotionQuaffEvent));
		typeList.Add(typeof(AudioPaperShuffleEvent));
		typeList.Add(typeof(EffectsVolumeSetEvent));
	}

	public virtual void ProcessGameEvent(EffectsVolumeSetEvent _event)
	{
		InfoCarrier.GetInfoCarrier().EffectsVolumeMaster = _event.volume;
		SoundManager.GetSoundManager().Volume = _event.volume;
	}

	public virtual void ProcessGameEvent(AudioEvent _event)
	{
		string name = _event.GetType().Name;
		SoundManager.GetSoundManager().Play(name.Substring(5, name.Length - 10), _event.delay);
	}

	public virtual void ProcessGameEvent(AudioWallBreakEvent _event)
	{
		SoundManager.GetSoundManager().Play(_event.large ? "WallBreakLarge" : "WallBreak", _event.delay);
	}
}

/// <summary>
/// Keeps the texture filter that the filter mode setting asks for.
/// </summary>
public class RenderManager : MonoBehaviour
{
	public static FilterMode TextureFilter = FilterMode.Bilinear;

	public static void SetRenderScaling(FilterModeEnum _filter)
	{
		TextureFilter = _filter == FilterModeEnum.Point ? FilterMode.Point : FilterMode.Bilinear;
	}
}
