// Does the Unity player's part: says what each scene holds, loads the start-up scene, runs frames
// and shows what is on screen. Commands on standard input deliver clicks and key presses.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each scene's root objects, as the scene files would hold them.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("StartupScene", () =>
		{
			StartupPlayPanel playPanel = new GameObject("PlayPanel").AddComponent<StartupPlayPanel>();
			StartupManager manager = new GameObject("StartupManager").AddComponent<StartupManager>();
			typeof(StartupManager).GetField("myPanels", BindingFlags.Instance | BindingFlags.NonPublic)
				.SetValue(manager, new List<InfoPanelBase> { playPanel });
			new GameObject("GooglePlayController").AddComponent<GooglePlayController>();
		});
		Engine.AddScene("GameplayScene", () => new GameObject("GameManager").AddComponent<GameManager>());
		Engine.AddScene("UpsellScene", () => new GameObject("UpsellScreenManager").AddComponent<UpsellScreenManager>());
	}

	/// <summary>
	/// Delivers a click to the named object: the button goes down, a frame passes, it comes up.
	/// </summary>
	public static bool Click(string _name)
	{
		GameObject target = GameObject.Find(_name);
		if (target == null)
		{
			return false;
		}
		Engine.SendMessage(target, "OnMouseDown");
		Engine.RunFrame();
		Engine.SendMessage(target, "OnMouseUp");
		Engine.RunFrame();
		return true;
	}

	/// <summary>
	/// A key goes down for a frame and is released.
	/// </summary>
	public static void PressKey()
	{
		Input.anyKey = true;
		Engine.RunFrame();
		Input.anyKey = false;
		Engine.RunFrame();
	}
}

public static class Program
{
	public static void Main(string[] _args)
	{
		Scenes.Register();
		Application.LoadLevel("StartupScene");
		RunFrames(120);
		Show();
		Console.WriteLine("Commands: frames N | click NAME | key | play CLASS (ClassFighter, ClassWizard…) | load SCENE (UpsellScene…) | show | quit");
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			switch (words[0])
			{
				case "frames":
					RunFrames(words.Length > 1 ? int.Parse(words[1]) : 1);
					break;
				case "click":
					Console.WriteLine(words.Length > 1 && Scenes.Click(words[1]) ? "Clicked " + words[1] : "No object of that name");
					break;
				case "key":
					Scenes.PressKey();
					break;
				case "play":
					Type playerClass = words.Length > 1 ? typeof(GameManager).Assembly.GetType(words[1]) : null;
					if (playerClass == null || !playerClass.IsSubclassOf(typeof(PlayerClass)))
					{
						Console.WriteLine("No hero class of that name");
						break;
					}
					InfoCarrier.GetInfoCarrier().ClassChoice = playerClass;
					Application.LoadLevel("GameplayScene");
					RunFrames(2);
					Show();
					break;
				case "load":
					Application.LoadLevel(words.Length > 1 ? words[1] : "StartupScene");
					RunFrames(2);
					Show();
					break;
				case "show":
					Show();
					break;
				case "quit":
					return;
			}
		}
	}

	/// <summary>
	/// Frames at the engine's pace, so that web requests have real time to end.
	/// </summary>
	private static void RunFrames(int _count)
	{
		for (int i = 0; i < _count && !Application.quitRequested; i++)
		{
			Engine.RunFrame();
			Thread.Sleep((int)(Time.deltaTime * 1000));
		}
	}

	private static void Show()
	{
		Console.WriteLine("--- " + Application.loadedLevelName + " at " + Time.time.ToString("F2") + " s; start-up state: " + StartupManager.CurrentState);
		PlayerObject player = GameManager.player;
		if (Application.loadedLevelName == "GameplayScene" && player != null)
		{
			Console.WriteLine("Hero: " + player.Class.Name + " level " + player.Level + ", health " + player.Health + "/" + player.HealthMax
				+ ", mana " + player.Mana + "/" + player.ManaMax + ", items: " + string.Join(", ", player.Inventory.Items.ConvertAll(i => i.Name))
				+ ", effects: " + string.Join(", ", player.Effects.Effects.ConvertAll(e => e.ShortDescription)));
		}
		foreach (GameObject go in Engine.Objects)
		{
			if (go.transform.parent == null)
			{
				Show(go.transform, 0);
			}
		}
	}

	private static void Show(Transform _transform, int _depth)
	{
		TextMesh text = _transform.GetComponent<TextMesh>();
		Renderer renderer = _transform.GetComponent<Renderer>();
		Console.WriteLine(new string(' ', _depth * 2) + _transform.name + " " + _transform.position
			+ (text != null ? " \"" + text.text + "\"" : string.Empty)
			+ (renderer != null && !renderer.enabled ? " (hidden)" : string.Empty));
		foreach (Transform child in _transform)
		{
			Show(child, _depth + 1);
		}
	}
}
