/*
 * Subscribes to the Google Play connection result and starts a connection in Start. When the
 * connection succeeds, it writes the player ID and an MD5 hash built from it to PlayerPrefs.
 * OnDestroy removes the subscription.
 */
using UnityEngine;

public class GooglePlayController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

		// testing
		StartupPlayPanel.DebugString = "a test thing";

		SA_Singleton<GooglePlayConnection>.instance.connect();
	}
	
	void OnDestroy () {
		// The handler is removed so the static event keeps no reference to a destroyed component.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}

	// Update is called once per frame
	void Update () {
	
	}

	private void ActionConnectionResultReceived (GooglePlayConnectionResult result)
	{
		if (result != null && result.IsSuccess) {
				try {
					PlayerPrefs.SetString ("dd_user_googleID", SA_Singleton<GooglePlayManager>.instance.player.playerId);
					// The stored value is the MD5 of the player ID, then "DD", then the player ID
					// again.
					PlayerPrefs.SetString ("dd_user_valid_07", md5.MD5 (SA_Singleton<GooglePlayManager>.instance.player.playerId + "DD" + SA_Singleton<GooglePlayManager>.instance.player.playerId));
				} catch (PlayerPrefsException e) {
					// A PlayerPrefs write failure is shown on the crash panel instead of being
					// thrown further.
					EventManager.ShowCrashPanel ("Unable to save data. Web Player has probably used its maximum allocated space.\n\n" + e);
				}
		}
	}
}
