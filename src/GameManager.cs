using UnityEngine;

/// <summary>
/// Root of the gameplay scene. It creates the scene's managers and the grid, puts a hero of the
/// chosen class on it, and registers the gameplay handlers and the class's own.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static PlayerObject player;
	public static GridManager gridManager;
	public static InterfaceManager interfaceManager;
	public static MouseFollower mouseFollower;

	void Awake()
	{
		new GameObject("RenderManager").AddComponent<RenderManager>();
		new GameObject("EventManager").AddComponent<EventManager>();
		new GameObject("SoundManager").AddComponent<SoundManager>();
		new GameObject("MusicManager").AddComponent<MusicManager>();
		new GameObject("ToastManager").AddComponent<ToastManager>();
		gridManager = new GridManager();
		interfaceManager = new GameObject("InterfaceManager").AddComponent<InterfaceManager>();
		mouseFollower = new GameObject("MouseFollower").AddComponent<MouseFollower>();

		PlayerClass playerClass = (PlayerClass)InstanceBuilder.Build(InfoCarrier.GetInfoCarrier().ClassChoice);
		player = PlayerObject.CreateNew(playerClass);
		gridManager.CurrentGrid.AddChild(player);
		player.SetGridPosition(gridManager.CurrentGrid.xBlocks / 2, gridManager.CurrentGrid.yBlocks / 2);

		AddHandlers();
		playerClass.SetupStats(player);
		playerClass.SetupHandlers(player);
	}

	private void AddHandlers()
	{
		EventManager.AddHandler(new GameHandler());
		EventManager.AddHandler(new SystemHandler());
		EventManager.AddHandler(new StatsHandler());
		EventManager.AddHandler(new GlyphCastHandler());
		EventManager.AddHandler(new TerrainChangeHandler());
		EventManager.AddHandler(new AuraHandler());
		EventManager.AddHandler(new AnimationHandler());
		if (InfoCarrier.GetInfoCarrier().AttackSelectMode == SelectModeEnum.RadialMenu)
		{
			EventManager.AddHandler(new SelectionClickHandler());
		}
		else
		{
			EventManager.AddHandler(new ClickHandler());
		}
		EventManager.AddHandler(new SoundHandler());
		EventManager.AddHandler(new MusicHandler());
		EventManager.AddHandler(new MouseOverHandler());
		EventManager.AddHandler(new CodexHandler());
		EventManager.AddHandler(new SaveLoadHandler());
	}
}

/// <summary>
/// The dungeon's levels: the one being played and the stack of them.
/// </summary>
public class GridManager
{
	public GridLevel CurrentGrid;
	public System.Collections.Generic.List<GridLevel> GridStack = new System.Collections.Generic.List<GridLevel>();

	/// <summary>
	/// Starts with one level of plain floor.
	/// </summary>
	public GridManager()
	{
		CurrentGrid = GridLevel.CreateNew(20, 20);
		GridStack.Add(CurrentGrid);
	}
}
