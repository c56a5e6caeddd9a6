using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A named place on the gameplay interface that effects fly to.
/// </summary>
public class InterfaceAnchor : DDGameObject
{
	public Vector3 CenterPointWorld
	{
		get { return transform.position + new Vector3(HalfWidth, HalfHeight, 0); }
	}
}

/// <summary>
/// The gameplay interface: the anchors of the hero's stat displays, in a column right of the grid.
/// </summary>
public class InterfaceManager : MonoBehaviour
{
	private Dictionary<string, InterfaceAnchor> anchors = new Dictionary<string, InterfaceAnchor>();

	void Awake()
	{
		string[] names = { "PlayerHealthDisplay", "PlayerManaDisplay", "PlayerAttackDisplay", "PlayerConversionDisplay", "PlayerPietyDisplay", "PlayerGoldDisplay" };
		for (int i = 0; i < names.Length; i++)
		{
			InterfaceAnchor anchor = new GameObject(names[i]).AddComponent<InterfaceAnchor>();
			anchor.Width = 4;
			anchor.Height = 1;
			anchor.transform.parent = transform;
			anchor.transform.localPosition = new Vector3(21, 18 - 2 * i, 0);
			anchors[names[i]] = anchor;
		}
	}

	/// <summary>
	/// The anchor of that name, or null.
	/// </summary>
	public InterfaceAnchor GetInterfaceAnchor(string _name)
	{
		InterfaceAnchor anchor;
		return anchors.TryGetValue(_name, out anchor) ? anchor : null;
	}
}

/// <summary>
/// Follows the pointer, 30 pixels to a unit, carrying what is attached to the mouse.
/// </summary>
public class MouseFollower : DDGameObject
{
	void Update()
	{
		transform.position = new Vector3(Input.mousePosition.x / 30, Input.mousePosition.y / 30, transform.position.z);
	}
}

/// <summary>
/// A bar that shows a value out of its maximum.
/// </summary>
public class StatBar : DDGameObject
{
	public int MaxValue;
}
