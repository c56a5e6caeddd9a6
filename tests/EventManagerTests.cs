/*
 * Tests of the event manager's dispatch, each on a manager made on a bare object, except the crash
 * panel test, which loads the startup scene. OrderHandler logs "label:stat" for each save event it
 * takes. When the "low" handler meets "first", it queues one follow-up through each queueing call,
 * which shows where each call places its event.
 */
using UnityEngine;
using Xunit;

// The event core that every job rests on: handler order, queue order and hand-off by type.
public class EventManagerTests : GameTest
{
	private class OrderHandler : GameEventHandler
	{
		private System.Collections.Generic.List<string> log;
		private string label;

		public OrderHandler(int _priority, string _label, System.Collections.Generic.List<string> _log) : base(_priority)
		{
			label = _label;
			log = _log;
			typeList.Add(typeof(SaveStatEvent));
			typeList.Add(typeof(QuitGameEvent));
		}

		public void ProcessGameEvent(SaveStatEvent _event)
		{
			log.Add(label + ":" + _event.statName);
			// Only this one handler and event pair queues the follow-ups, so each follow-up is
			// queued exactly once.
			if (_event.statName == "first" && label == "low")
			{
				EventManager.AddEventAtEndOfQueue(new SaveStatEvent("end", string.Empty));
				EventManager.AddNextFrameEvent(new SaveStatEvent("next", string.Empty));
				EventManager.AddEvent(new SaveStatEvent("added", string.Empty));
			}
		}
	}

	[Fact]
	public void HandlersTakeEventsByPriorityAndQueueOrder()
	{
		new GameObject("EventManager").AddComponent<EventManager>();
		System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
		EventManager.AddHandler(new OrderHandler(5, "high", log));
		// Priority 1 runs before priority 5, and the two handlers at 5 keep the order they were
		// added in.
		EventManager.AddHandler(new OrderHandler(1, "low", log));
		EventManager.AddHandler(new OrderHandler(5, "later", log));

		EventManager.AddEvent(new SaveStatEvent("first", string.Empty));
		EventManager.AddEvent(new SaveStatEvent("second", string.Empty));
		EventManager.AddEvent(new QuitGameEvent());
		Engine.RunFrame();

		// "added" runs after the already queued "second", and "end" runs after every normal event,
		// even though it was queued first.
		Assert.Equal(new[] { "low:first", "high:first", "later:first", "low:second", "high:second", "later:second",
			"low:added", "high:added", "later:added", "low:end", "high:end", "later:end" }, log);
		// The handlers list QuitGameEvent but have no method for it; the frame leaves
		// quitRequested false.
		Assert.False(Application.quitRequested);

		log.Clear();
		Engine.RunFrame();
		// The next-frame event waits for the second frame.
		Assert.Equal(new[] { "low:next", "high:next", "later:next" }, log);
	}

	[Fact]
	public void RemovedHandlersAndUnlistedTypesGetNothing()
	{
		new GameObject("EventManager").AddComponent<EventManager>();
		Recorder recorder = Recorder.Add(typeof(SaveStatEvent));
		EventManager.AddEvent(new LoadProfileEvent("x"));
		EventManager.AddEvent(new SaveStatEvent("a", "b"));
		// The handler is removed before the frame runs, and LoadProfileEvent is not in its list,
		// so it records nothing.
		EventManager.RemoveHandler(recorder);
		Engine.RunFrame();

		Assert.Empty(recorder.events);
		Assert.Null(EventManager.GetHandlerByType(typeof(Recorder)));
	}

	[Fact]
	public void SimulatedEventsAreKeptNotHandled()
	{
		new GameObject("EventManager").AddComponent<EventManager>();
		Recorder recorder = Recorder.Add(typeof(SaveStatEvent));
		SaveStatEvent preview = new SaveStatEvent("a", "b");

		EventManager.AddSimulatedEvent(preview);
		Engine.RunFrame();

		Assert.Empty(recorder.events);
		// A simulated event is kept as the same object and is not dispatched to handlers.
		Assert.Same(preview, Assert.Single(EventManager.SimulatedEvents));
	}

	[Fact]
	public void CrashPanelShowsItsText()
	{
		Load("StartupScene");
		EventManager.ShowCrashPanel("Unable to save data.");
		Assert.Equal("Unable to save data.", GameObject.Find("CrashPanel").GetComponent<TextMesh>().text);
	}
}
