// Stand-in for the Unity player (not Unity's code): the frame loop that the host and the tests call,
// coroutines, level loading, time, input and the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs frames as the engine would: Start before a behaviour's first Update, then Update, then the
	/// coroutines, then the destroys asked for during the frame, then a level load that was asked for.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		private static List<Coroutine> coroutines = new List<Coroutine>();
		private static List<Object> toDestroy = new List<Object>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string levelToLoad;
		private static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Says what a scene holds: the action creates the scene's root objects.
		/// </summary>
		public static void AddScene(string _sceneName, Action _createRoots)
		{
			scenes[_sceneName] = _createRoots;
		}

		public static IEnumerable<GameObject> Objects
		{
			get { return objects.FindAll(o => !o.destroyed); }
		}

		public static void RunFrames(int _count)
		{
			for (int i = 0; i < _count; i++)
			{
				RunFrame();
			}
		}

		public static void RunFrame()
		{
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = LiveBehaviours();
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.started && !b.destroyed)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.enabled && !b.destroyed)
				{
					Send(b, "Update");
				}
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed || c.owner.gameObject.destroyed)
				{
					coroutines.Remove(c);
				}
				else if (c.Ready())
				{
					Step(c);
				}
			}
			ApplyDestroys();
			if (levelToLoad != null)
			{
				LoadLevelNow();
			}
			Input.EndFrame();
		}

		private static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour && !c.destroyed)
					{
						list.Add((MonoBehaviour)c);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Calls the named engine message (Awake, Start, OnMouseDown…) on one component, if it has it.
		/// </summary>
		public static void Send(Component _target, string _message)
		{
			MethodInfo m;
			string key = _target.GetType().FullName + "." + _message;
			if (!messages.TryGetValue(key, out m))
			{
				// Private messages of base classes count too.
				for (Type t = _target.GetType(); m == null && t != null; t = t.BaseType)
				{
					m = t.GetMethod(_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				messages[key] = m;
			}
			if (m != null)
			{
				try
				{
					m.Invoke(_target, null);
				}
				catch (TargetInvocationException e)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		/// <summary>
		/// Calls the named message on every behaviour of the object, as the engine does for a click.
		/// </summary>
		public static void SendMessage(GameObject _target, string _message)
		{
			foreach (Component c in _target.components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed)
				{
					Send(c, _message);
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour _owner, IEnumerator _routine)
		{
			Coroutine c = new Coroutine(_owner, _routine);
			coroutines.Add(c);
			// The routine runs at once up to its first yield.
			Step(c);
			return c;
		}

		private static void Step(Coroutine _c)
		{
			while (_c.stack.Count > 0)
			{
				IEnumerator top = _c.stack.Peek();
				if (!top.MoveNext())
				{
					_c.stack.Pop();
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator)
				{
					_c.stack.Push((IEnumerator)yielded);
					continue;
				}
				_c.waitUntil = yielded is WaitForSeconds ? Time.time + ((WaitForSeconds)yielded).seconds : Time.time;
				_c.waitFor = yielded as Coroutine;
				return;
			}
			_c.done = true;
			coroutines.Remove(_c);
		}

		internal static void Destroy(Object _obj)
		{
			if (!ReferenceEquals(_obj, null) && !toDestroy.Contains(_obj))
			{
				toDestroy.Add(_obj);
			}
		}

		private static void ApplyDestroys()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
		}

		private static void DestroyNow(Object _obj)
		{
			if (_obj.destroyed)
			{
				return;
			}
			GameObject go = _obj as GameObject;
			if (go == null)
			{
				Component c = (Component)_obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				Send(c, "OnDestroy");
				return;
			}
			foreach (Transform child in go.transform)
			{
				DestroyNow(child.gameObject);
			}
			go.transform.parent = null;
			foreach (Component c in go.components.ToArray())
			{
				c.destroyed = true;
				Send(c, "OnDestroy");
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		private static void LoadLevelNow()
		{
			string level = levelToLoad;
			levelToLoad = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.keepOnLoad && go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			Application.loadedLevelName = level;
			Debug.Log("Loaded level " + level);
			if (scenes.ContainsKey(level))
			{
				scenes[level]();
			}
		}

		/// <summary>
		/// Ends every object, coroutine and pending load, as a fresh start of the player would.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				DestroyNow(go);
			}
			coroutines.Clear();
			toDestroy.Clear();
			levelToLoad = null;
			Time.time = 0;
			PlayerPrefs.DeleteAll();
			Application.loadedLevelName = string.Empty;
			Application.openedURLs.Clear();
			Application.quitRequested = false;
			AudioListener.volume = 1.0f;
			Screen.SetResolution(800, 600, false);
			Input.mousePosition = Vector3.zero;
			Input.anyKey = false;
			Input.held = new bool[3];
			Input.EndFrame();
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float waitUntil;
		internal Coroutine waitFor;
		internal bool done;

		internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
		{
			owner = _owner;
			stack.Push(_routine);
			waitUntil = -1;
		}

		internal bool Ready()
		{
			return (waitFor == null || waitFor.done) && Time.time >= waitUntil;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float _seconds)
		{
			seconds = _seconds;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 1.0f / 60.0f;
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		public static List<string> openedURLs = new List<string>();
		public static bool quitRequested;

		/// <summary>
		/// The level loads at the end of the frame: the scene's objects go, those kept across loads
		/// stay, and the scene's roots are created.
		/// </summary>
		public static void LoadLevel(string _levelName)
		{
			Engine.levelToLoad = _levelName;
		}

		public static void LoadLevelAsync(string _levelName)
		{
			LoadLevel(_levelName);
		}

		public static void OpenURL(string _url)
		{
			openedURLs.Add(_url);
			Console.WriteLine("Open URL: " + _url);
		}

		public static void Quit()
		{
			quitRequested = true;
			Console.WriteLine("Quit");
		}
	}

	/// <summary>
	/// Set by the host: where the pointer is and which buttons went down or up this frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool anyKey;
		internal static bool[] held = new bool[3];
		private static bool[] down = new bool[3];
		private static bool[] up = new bool[3];

		public static void PressMouse(int _button)
		{
			held[_button] = true;
			down[_button] = true;
		}

		public static void ReleaseMouse(int _button)
		{
			held[_button] = false;
			up[_button] = true;
		}

		public static bool GetMouseButton(int _button)
		{
			return held[_button];
		}

		public static bool GetMouseButtonDown(int _button)
		{
			return down[_button];
		}

		public static bool GetMouseButtonUp(int _button)
		{
			return up[_button];
		}

		internal static void EndFrame()
		{
			down = new bool[3];
			up = new bool[3];
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
		public static bool fullScreen;
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };

		public static void SetResolution(int _width, int _height, bool _fullScreen)
		{
			width = _width;
			height = _height;
			fullScreen = _fullScreen;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1.0f;
	}
}
