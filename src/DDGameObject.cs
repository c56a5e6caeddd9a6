using UnityEngine;

/// <summary>
/// Base of the game's on-screen objects: a size, a visibility that its children follow (unless
/// they lock theirs) and children attached to its transform.
/// </summary>
public class DDGameObject : MonoBehaviour
{
	#region Data vars
	protected float width;
	protected float height;
	protected bool visible = true;
	public bool LockVisibility;
	#endregion

	public static DDGameObject CreateNew(float _width, float _height)
	{
		DDGameObject go = new GameObject("DDGameObject").AddComponent<DDGameObject>();
		go.width = _width;
		go.height = _height;
		return go;
	}

	#region Properties
	public virtual float Width
	{
		get { return width; }
		set { width = value; }
	}

	public virtual float Height
	{
		get { return height; }
		set { height = value; }
	}

	public float HalfWidth
	{
		get { return Width / 2.0f; }
	}

	public float HalfHeight
	{
		get { return Height / 2.0f; }
	}

	public Vector3 LocalPosition
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	public virtual bool Visible
	{
		get { return visible; }
		set
		{
			visible = value;
			if (renderer != null)
			{
				renderer.enabled = value;
			}
			foreach (Transform child in transform)
			{
				DDGameObject childObject = child.GetComponent<DDGameObject>();
				if (childObject != null && !childObject.LockVisibility)
				{
					childObject.Visible = value;
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// The game object that this one is a child of, or null.
	/// </summary>
	public DDGameObject Parent
	{
		get { return transform.parent == null ? null : transform.parent.GetComponent<DDGameObject>(); }
	}

	public void AddChild(Component _child)
	{
		_child.transform.parent = transform;
	}

	public void RemoveChild(Component _child)
	{
		_child.transform.parent = null;
	}

	public void Destroy()
	{
		Object.Destroy(gameObject);
	}
}
