using UnityEngine;
using System.Collections;

/// <summary>
/// Asks the update server whether a newer version is out. Its answer is a status line, followed by
/// the download address on a second line when there is an update.
/// </summary>
public class FileIO
{
	public const string UpdateURL = "http://www.gameserver.example/update.php";

	public void CheckForUpdate()
	{
		InfoCarrier.GetInfoCarrier().StartCoroutine(WWWCheckForUpdate());
	}

	private IEnumerator WWWCheckForUpdate()
	{
		WWW webConnection = new WWW(UpdateURL);
		while (!webConnection.isDone)
		{
			yield return null;
		}
		EventManager.AddEvent(new UIShowUpdateStatusEvent(webConnection.error == null ? webConnection.text : string.Empty));
	}
}
