using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Hands each queued event, in order, to every handler whose typeList holds its type, lowest
/// Priority first. Events added while the queue runs are handled in the same frame after those
/// before them; end-of-queue events after all others; next-frame events on the next frame.
/// </summary>
public class EventManager : MonoBehaviour
{
	#region Data vars
	private static List<GameEventHandler> handlers = new List<GameEventHandler>();
	private static List<GameEvent> queue = new List<GameEvent>();
	private static List<GameEvent> endOfQueue = new List<GameEvent>();
	private static List<GameEvent> nextFrame = new List<GameEvent>();
	private static List<GameEvent> simulated = new List<GameEvent>();
	private static HandlerComparer comparer = new HandlerComparer();
	#endregion

	void Awake()
	{
		// Each scene's root registers its own handlers on a fresh manager.
		handlers.Clear();
		queue.Clear();
		endOfQueue.Clear();
		nextFrame.Clear();
		simulated.Clear();
	}

	void Update()
	{
		queue.AddRange(nextFrame);
		nextFrame.Clear();
		while (queue.Count > 0 || endOfQueue.Count > 0)
		{
			if (queue.Count == 0)
			{
				queue.AddRange(endOfQueue);
				endOfQueue.Clear();
			}
			GameEvent next = queue[0];
			queue.RemoveAt(0);
			Dispatch(next);
		}
	}

	private static void Dispatch(GameEvent _event)
	{
		foreach (GameEventHandler handler in handlers.ToArray())
		{
			if (handler.typeList.Contains(_event.GetType()) && handlers.Contains(handler))
			{
				handler.HandleEvent(_event);
			}
		}
	}

	#region Public methods
	/// <summary>
	/// A handler goes after those of the same priority that came before it.
	/// </summary>
	public static void AddHandler(GameEventHandler _handler)
	{
		int index = handlers.FindLastIndex(h => comparer.Compare(h, _handler) <= 0);
		handlers.Insert(index + 1, _handler);
	}

	public static void RemoveHandler(GameEventHandler _handler)
	{
		handlers.Remove(_handler);
	}

	public static GameEventHandler GetHandlerByType(Type _type)
	{
		return handlers.Find(h => h.GetType() == _type);
	}

	public static void AddEvent(GameEvent _event)
	{
		queue.Add(_event);
	}

	public static void AddEventAtEndOfQueue(GameEvent _event)
	{
		endOfQueue.Add(_event);
	}

	public static void AddNextFrameEvent(GameEvent _event)
	{
		nextFrame.Add(_event);
	}

	/// <summary>
	/// A preview: kept for the mouse-over display until the mouse leaves, and handled by no one.
	/// </summary>
	public static void AddSimulatedEvent(GameEvent _event)
	{
		simulated.Add(_event);
	}

	public static List<GameEvent> SimulatedEvents
	{
		get { return simulated; }
	}

	public static void ShowCrashPanel(string _text)
	{
		Debug.LogError(_text);
		CrashHandler crashHandler = (CrashHandler)GetHandlerByType(typeof(CrashHandler));
		if (crashHandler != null)
		{
			crashHandler.ShowCrashPanel(_text);
		}
	}
	#endregion
}
