using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh for each test: a clean engine, the host's scene table, and a scene loaded.
/// </summary>
public abstract class GameTest
{
	private static readonly HttpClient offline = WWW.client;

	protected GameTest()
	{
		WWW.client = offline;
		Engine.Reset();
		StartupManager.SetState(StartupScreenStates.entry);
		Scenes.Register();
	}

	protected static void Load(string _sceneName, int _frames = 2)
	{
		Application.LoadLevel(_sceneName);
		Engine.RunFrames(_frames);
	}

	protected PlayerObject player;

	/// <summary>
	/// Starts a hero of the class (a fighter by default) and puts the item in a slot of its own.
	/// </summary>
	protected T Give<T>(Type _class = null) where T : InventoryItem, new()
	{
		player = GameplayTests.Play(_class ?? typeof(ClassFighter));
		Engine.RunFrame();
		T item = new T();
		player.Inventory.AddSlot(new InventorySlot(player.Inventory, InventoryItemType.Glyph));
		player.Inventory.AddItem(item);
		return item;
	}

	protected static void Use(InventoryItem _item)
	{
		_item.UseItem();
		Engine.RunFrame();
	}

	protected static InfoCarrier Carrier
	{
		get { return InfoCarrier.GetInfoCarrier(); }
	}

	/// <summary>
	/// Queues the events and runs a frame, so that the registered handlers take them.
	/// </summary>
	protected static void Handle(params GameEvent[] _events)
	{
		foreach (GameEvent e in _events)
		{
			EventManager.AddEvent(e);
		}
		Engine.RunFrame();
	}

	/// <summary>
	/// Runs frames, letting real time pass for web requests, until the condition holds.
	/// </summary>
	protected static void RunUntil(Func<bool> _condition)
	{
		DateTime end = DateTime.Now.AddSeconds(20);
		while (!_condition() && DateTime.Now < end)
		{
			Engine.RunFrame();
			System.Threading.Thread.Sleep(1);
		}
	}
}

/// <summary>
/// Records the events of the listed types that reach it, in order.
/// </summary>
public class Recorder : GameEventHandler
{
	public List<GameEvent> events = new List<GameEvent>();

	public Recorder(int _priority, params Type[] _types) : base(_priority)
	{
		typeList.AddRange(_types);
	}

	public static Recorder Add(params Type[] _types)
	{
		Recorder recorder = new Recorder(100, _types);
		EventManager.AddHandler(recorder);
		return recorder;
	}

	public void ProcessGameEvent(GameEvent _event)
	{
		events.Add(_event);
	}
}

/// <summary>
/// Answers every web request with the same text, for the server that is not here, and keeps the
/// address last asked for.
/// </summary>
public class Server : HttpMessageHandler
{
	private string answer;
	public Uri asked;

	public static Server Answer(string _answer)
	{
		Server server = new Server { answer = _answer };
		WWW.client = new HttpClient(server);
		return server;
	}

	protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage _request, CancellationToken _token)
	{
		asked = _request.RequestUri;
		return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(answer) });
	}
}
