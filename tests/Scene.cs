using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the scene objects that the tests need, as the engine and the game's scenes hold them.
static class Scene
{
	public static PlayerData Player { get { return ControlGame.Instance.playerData; } }

	// An empty scene with the persistent objects, saving into a folder of its own.
	public static void New(SystemLanguage language = SystemLanguage.English, string saveFolder = null)
	{
		PlayerLoop.Reset();
		Application.persistentDataPath = saveFolder ?? Directory.CreateTempSubdirectory().FullName;
		Application.systemLanguage = language;
		Add<Camera>("Main Camera", "MainCamera");
		Add<GoogleAnalytics>("GoogleAnalytics", "AnalyticObject");
		Obj("ControlGame").AddComponent<AudioSource>().gameObject.AddComponent<ControlGame>();
		Obj("SoundEffect").AddComponent<AudioSource>().gameObject.AddComponent<SoundEffect>();
	}

	public static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null) go.transform.SetParent(parent.transform);
		return go;
	}

	public static T Add<T>(string name, string tag = "Untagged", GameObject parent = null) where T : Component, new()
	{
		return Obj(name, tag, parent).AddComponent<T>();
	}

	// A UI object: its RectTransform comes first, as in Unity's UI.
	public static T Ui<T>(string name, GameObject parent, float height = 100f) where T : Component, new()
	{
		GameObject go = Obj(name, "Untagged", parent);
		go.AddComponent<RectTransform>().sizeDelta = new Vector2(10f, height);
		return go.AddComponent<T>();
	}

	public static BtnClick Button(string name, BtnType type, GameObject parent = null)
	{
		BtnClick button = Add<BtnClick>(name, "Untagged", parent);
		button.btnType = type;
		return button;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) PlayerLoop.Frame();
	}

	// The game scene of a level, run until its board settles.
	public static GamePlay Level(int level, bool teach = false)
	{
		Player.numLevel = level;
		Player.teachModeOn = teach;
		Obj("Canvas", "UICanvas").AddComponent<RectTransform>();
		GamePlay game = Add<GamePlay>("GamePole", "GameController");
		Settle();
		return game;
	}

	public static void Settle()
	{
		GamePlay game = GamePlay.Instance;
		for (int i = 0; i < 2 || game.countDropingItems > 0 || (game.isBlockedInput && game.currentState == GameState.Playing); i++)
		{
			Assert.True(i < 5000, "the board does not settle");
			PlayerLoop.Frame();
		}
	}

	// A pick on the game screen, with its charge count and red line, and the player's pick.
	public static DragTool Pick(SmithTool pick)
	{
		Player.activeTools.Add(pick);
		GameObject go = Ui<Animator>("ToolPick", null).gameObject;
		Ui<Text>("Count", go);
		Ui<RedLine>("Line", go, 0f).typeLine = 2;
		return go.AddComponent<DragTool>();
	}

	// The tool dropped on a stone, then frames until the board settles.
	public static void DropTool(DragTool tool, int row, int col)
	{
		tool.OnEndDrag(new PointerEventData { position = Camera.main.WorldToScreenPoint(new Vector3(col, row)) });
		Settle();
	}

	public static Item Stone(int row, int col) { return Map.Instance.GetSquare(row, col).item; }

	// Taps on stones given as row, col pairs, then frames until the board settles.
	public static void Tap(params int[] cells)
	{
		for (int i = 0; i < cells.Length; i += 2) Stone(cells[i], cells[i + 1]).gameObject.GetComponent<MoveItem>().OnSelect();
		Settle();
	}

	// Whether the object itself is active: only active objects are searched.
	public static bool Active(GameObject go) { return go.GetComponentsInChildren<Transform>().Length > 0; }

	// What the action prints, as the plug-in stand-ins tell what they do.
	public static string Printed(System.Action action)
	{
		System.IO.TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		try { action(); }
		finally { System.Console.SetOut(console); }
		return output.ToString();
	}

	public static bool Requested(string level) { return Application.requestedLevels.Contains(level); }
}
