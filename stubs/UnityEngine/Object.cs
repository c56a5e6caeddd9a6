// Stand-in for the Unity engine (not Unity's code): objects, components and behaviours, with only
// the members that the game calls. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static void Destroy(Object _obj)
		{
			Engine.Destroy(_obj);
		}

		public static void DontDestroyOnLoad(Object _obj)
		{
			GameObject go = _obj as GameObject ?? ((Component)_obj).gameObject;
			go.keepOnLoad = true;
		}

		public static Object Instantiate(Object _original)
		{
			// Unity's Instantiate clones any object and copies its field values, child objects and
			// position, and names the copy with "(Clone)" after the original's name. This stub
			// casts the original to a GameObject, so a component or other object throws. The copy
			// keeps the same name, has no children and sits at the origin. Each component other
			// than the Transform is added anew, so it gets fresh field values and its Awake runs.
			GameObject source = (GameObject)_original;
			GameObject copy = new GameObject(source.name);
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					copy.AddComponent(c.GetType());
				}
			}
			return copy;
		}

		private static bool IsNull(Object _obj)
		{
			return ReferenceEquals(_obj, null) || _obj.destroyed;
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object _a, Object _b)
		{
			if (IsNull(_a) || IsNull(_b))
			{
				return IsNull(_a) && IsNull(_b);
			}
			return ReferenceEquals(_a, _b);
		}

		public static bool operator !=(Object _a, Object _b)
		{
			return !(_a == _b);
		}

		public static implicit operator bool(Object _obj)
		{
			return !IsNull(_obj);
		}

		public override bool Equals(object _other)
		{
			return this == (_other as Object);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Unity gives the name followed by the type in brackets; this stub gives the bare
			// name.
			return name;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		private Transform ownTransform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string _name)
		{
			name = _name;
			ownTransform = new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public Component AddComponent(Type _type)
		{
			Component c = (Component)Activator.CreateInstance(_type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is TextMesh)
			{
				AddComponent(typeof(Renderer));
			}
			Engine.Send(c, "Awake");
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type _type)
		{
			return components.Find(c => _type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public static GameObject Find(string _name)
		{
			return Engine.objects.Find(o => !o.destroyed && o.name == _name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Component GetComponent(Type _type)
		{
			return gameObject.GetComponent(_type);
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator _routine)
		{
			return Engine.StartCoroutine(this, _routine);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>
	/// World position and rotation follow the parent chain; scale is not kept.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// The world position stays where it was, as in the engine.
				Vector3 world = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = world;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int _index)
		{
			return children[_index];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}

		/// <summary>
		/// Turns in place about the axis. This older form takes the angle in radians.
		/// </summary>
		public void RotateAround(Vector3 _axis, float _angle)
		{
			rotation = Quaternion.AngleAxis(_angle * Mathf.Rad2Deg, _axis) * rotation;
		}

		public void RotateAround(Vector3 _point, Vector3 _axis, float _angle)
		{
			Quaternion turn = Quaternion.AngleAxis(_angle, _axis);
			position = _point + turn * (position - _point);
			rotation = turn * rotation;
		}
	}
}
