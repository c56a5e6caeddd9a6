using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Priorities of the handlers that the code names; a lower number handles an event first.
/// </summary>
public enum EVENT_ORDER
{
	EventHandlerSystem = 0,
	EventHandlerTile = 10,
	EventHandlerAuras = 20
}

/// <summary>
/// Base of every handler. typeList names the event types it takes; each is handed to the
/// ProcessGameEvent overload for that type, and a listed type without an overload is ignored.
/// </summary>
public class GameEventHandler
{
	#region Data vars
	private static Dictionary<string, MethodInfo> overloads = new Dictionary<string, MethodInfo>();
	protected int priority;
	public List<Type> typeList = new List<Type>();
	#endregion

	public GameEventHandler(int _priority)
	{
		priority = _priority;
	}

	public int Priority
	{
		get { return priority; }
	}

	public void HandleEvent(GameEvent _event)
	{
		MethodInfo method;
		string key = GetType().FullName + "|" + _event.GetType().FullName;
		if (!overloads.TryGetValue(key, out method))
		{
			method = GetType().GetMethod("ProcessGameEvent", new Type[] { _event.GetType() });
			overloads[key] = method;
		}
		if (method != null)
		{
			try
			{
				method.Invoke(this, new object[] { _event });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
