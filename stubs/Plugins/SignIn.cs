// Stand-ins for the Google Play and Game Center sign-in plug-ins (not their code). No sign-in
// service is reachable here: they are never connected, and a connection attempt reports a failure.
using System;
using UnityEngine;

/// <summary>
/// One shared instance per type, made on first use on an object of its own.
/// </summary>
public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T single;

	public static T instance
	{
		get
		{
			if (single == null)
			{
				single = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(single);
			}
			return single;
		}
	}
}

public enum GPConnectionState
{
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}

public class GooglePlayConnectionResult
{
	public bool IsSuccess;

	public GooglePlayConnectionResult(bool _success)
	{
		IsSuccess = _success;
	}
}

public class GooglePlayer
{
	public string playerId;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public void connect()
	{
		state = GPConnectionState.STATE_DISCONNECTED;
		if (ActionConnectionResultReceived != null)
		{
			ActionConnectionResultReceived(new GooglePlayConnectionResult(false));
		}
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public GooglePlayer player;
}

public class GameCenterPlayer
{
	public string playerId;
}

public static class GameCenterManager
{
	public static bool IsInited;
	public static bool IsPlayerAuthed;
	public static GameCenterPlayer player;
}
