using UnityEngine;

/// <summary>
/// A behaviour of which the scene holds one, made when it is first asked for.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T singleton;

	public static T instance
	{
		get
		{
			if (singleton == null)
			{
				singleton = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return singleton;
		}
	}
}

/// <summary>
/// Holds the prefabs that the game copies.
/// </summary>
public class ResourcePreloader : SingletonBehaviour<ResourcePreloader>
{
	/// <summary>
	/// An invisible button: GhostButton, ButtonAttach and a MeshCollider.
	/// </summary>
	public GameObject GhostButtonPrefab;

	void Awake()
	{
		GhostButtonPrefab = new GameObject("GhostButtonPrefab");
		GhostButtonPrefab.AddComponent<GhostButton>();
		GhostButtonPrefab.AddComponent<ButtonAttach>();
		GhostButtonPrefab.AddComponent<MeshCollider>();
		GhostButtonPrefab.transform.parent = transform;
	}
}
