/*
 * Checks the map screens by building each scene from named, tagged objects, adding the component
 * under test, running frames and reading the results back. Scene.New begins each case from an
 * empty scene with its own save folder, and some tests call it twice. Point makes a map point
 * whose icons start disabled, and Icon finds them again by name, so the asserts see what the map
 * code turned on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
	// A map point with its icons as children.
	static MapLevel Point(string name, int level, params string[] icons)
	{
		GameObject point = Scene.Obj(name, "pointLevel");
		point.AddComponent<Animator>().enabled = false;
		foreach (string icon in icons)
			Scene.Add<SpriteRenderer>(icon, "Untagged", point).enabled = false;
		MapLevel mapLevel = point.AddComponent<MapLevel>();
		mapLevel.gameLevelNumber = level;
		return mapLevel;
	}

	/// <summary>
	/// Returns the first child renderer with that name, or null when there is none; as Scene.Active
	/// notes, only active objects are searched, so an inactive icon also gives null.
	/// </summary>
	static SpriteRenderer Icon(MapLevel point, string name)
	{
		foreach (SpriteRenderer icon in point.gameObject.GetComponentsInChildren<SpriteRenderer>())
			if (icon.name == name) return icon;
		return null;
	}

	[Fact]
	public void TheWorldMapOpensOwnedItemsAndTheNextOne()
	{
		Scene.New();
		Scene.Player.listItems.Add("weapons_pick1");
		// The player owns weapons_pick1 and the item parameter names it too; with that pair set,
		// the test expects CreatedItemWindow to be requested.
		ControlGame.Instance.configDataManager.parameterItemString = new GameParameter<string>("itemNameCode", "weapons_pick1");
		MapLevel[] items = new MapLevel[3];
		for (int i = 0; i < 3; i++)
		{
			items[i] = Point("Item" + (i + 1), 0, "IconActive", "IconDeactive", "Lock");
			items[i].itemNameCode = new string[] { "weapons_pick1", "weapons_hammer1", "weapons_showel1" }[i];
			Icon(items[i], "Lock").enabled = true;
		}
		Scene.Add<MapGlobalStates>("MapGlobal");
		Scene.Frames(1);

		// Expected result: the owned item shows IconActive and the arrow, the next item shows
		// IconDeactive with its lock off, and the third stays locked.
		Assert.True(Scene.Requested("CreatedItemWindow"));
		Assert.True(Icon(items[0], "IconActive").enabled);
		Assert.True(Icon(items[1], "IconDeactive").enabled);
		Assert.False(Icon(items[1], "Lock").enabled);
		Assert.True(Icon(items[2], "Lock").enabled);
		Assert.NotNull(Icon(items[0], "MapTeachModeArrow(Clone)"));
		Assert.Null(Icon(items[1], "MapTeachModeArrow(Clone)"));

		// more than 20 levels: the rating dialog, once
		for (int i = 1; i <= 21; i++) Scene.Player.listLevels.Add(new LevelStatistic(i, 1, 10));
		Scene.Add<MapGlobalStates>("MapGlobal");
		Scene.Frames(1);
		Assert.True(Scene.Requested("DialogRatingApplication"));
		Application.requestedLevels.Clear();
		Scene.Add<MapGlobalStates>("MapGlobal");
		Scene.Frames(1);
		Assert.False(Scene.Requested("DialogRatingApplication"));
	}

	[Fact]
	public void TheLocalMapShinesPlayedLevelsAndAnimatesTheNext()
	{
		Scene.New();
		// With no level played, the teach arrow is expected on level 1.
		MapLevel first = Point("level1", 1, "pointShine", "star1", "star2", "star3", "lock");
		Icon(first, "lock").enabled = true;
		Scene.Add<MapLocalStates>("MapLocal");
		Scene.Frames(1);
		Assert.NotNull(Icon(first, "MapTeachModeArrow(Clone)"));

		Scene.New();
		// A fresh scene where level 1 is recorded as played with two stars, which is why star2 is
		// expected gold and star3 is expected to have no sprite.
		Scene.Player.listLevels.Add(new LevelStatistic(1, 2, 500));
		first = Point("level1", 1, "pointShine", "star1", "star2", "star3", "lock");
		first.GetComponent<Animator>().enabled = true;
		MapLevel second = Point("level2", 2, "brightLight");
		Icon(second, "brightLight").gameObject.AddComponent<Animator>().enabled = false;
		Scene.Add<MapLocalStates>("MapLocal");
		Scene.Frames(1);

		Assert.True(Icon(first, "pointShine").enabled);
		Assert.False(Icon(first, "lock").enabled);
		Assert.Equal("ui_star_gold", Icon(first, "star2").sprite.name);
		Assert.Null(Icon(first, "star3").sprite);
		Assert.False(first.GetComponent<Animator>().enabled);
		Assert.True(second.GetComponent<Animator>().enabled);
		Assert.True(Icon(second, "brightLight").GetComponent<Animator>().enabled);
		Assert.Null(Icon(first, "MapTeachModeArrow(Clone)"));
	}

	[Fact]
	public void MapPointsOpenLevelsWindowsAndMaps()
	{
		Scene.New();
		// Level 3 with nothing played is not opened: numLevel stays 0 and no scene is requested.
		Point("level3", 3).LoadLevel();
		Assert.Equal(0, Scene.Player.numLevel);
		Assert.Empty(Application.requestedLevels);

		MapLevel level = Point("level1", 1);
		level.itemNameCode = "weapons_pick1";
		Application.loadedLevelName = "MapLocal1";
		level.LoadLevel();
		Assert.Equal(1, Scene.Player.numLevel);
		Assert.Equal("templateGamePole1", Scene.Player.gameLevel);
		Assert.Equal("MapLocal1", Scene.Player.mapLevel);
		Assert.Equal("weapons_pick1", ControlGame.Instance.configDataManager.parameterItemString.GetValue());
		Assert.True(Scene.Requested("LevelTask"));

		foreach (string name in new string[] { "Shop", "DialogConfig" })
		{
			MapLevel window = Point(name, 0);
			window.loadLevelName = name;
			window.LoadLevel();
			Assert.True(Scene.Requested(name));
		}
		Assert.Null(ControlGame.Instance.configDataManager.parameterItemString);

		MapLevel statistic = Point("TestStatistic", 0);
		statistic.loadLevelName = "TestStatistic";
		statistic.LoadLevel();
		Assert.Equal(189, Scene.Player.listLevels.Count);
		Assert.Equal(2, Scene.Player.activeTools.Count);

		MapLevel quit = Point("Quit", 0);
		quit.loadLevelName = "Quit";
		quit.LoadLevel();
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "playerInfo.dat")));

		Application.loadedLevelName = "MapGlobal2";
		MapLevel local = Point("Item11", 0);
		local.loadLevelName = "MapLocal11";
		local.LoadLevel();
		Assert.Equal("MapGlobal2", Scene.Player.mapGlobalLevel);
		// The Item11 point is expected to record the world map without showing DialogComingSoon at
		// first; after SetItemAvailable, the same call requests it.
		Assert.False(Scene.Requested("DialogComingSoon"));
		local.SetItemAvailable();
		local.LoadLevel();
		Assert.True(Scene.Requested("DialogComingSoon"));

		MapLevel global = Point("MapGlobal", 0);
		global.loadLevelName = "MapGlobal";
		global.LoadLevel();
		Assert.Equal("MapGlobal2", Application.loadedLevelName);
		// A Unity object converts to false once it is destroyed: the MapGlobal point is gone,
		// while ControlGame stays.
		Assert.False(global);
		Assert.True(ControlGame.Instance);
	}

	// The task window: a panel for each level type, mission slots in the first, and its buttons.
	class TaskWindow
	{
		/// <summary>
		/// Indexes follow the level type: panel 0 holds the three task slots with their amounts,
		/// and panel 2 holds the star.
		/// </summary>
		public GameObject[] panels = new GameObject[3];
		public Image[] tasks = new Image[3];
		public Text[] amounts = new Text[3];
		public GameObject buyStars, play, star;

		public TaskWindow(int level)
		{
			Scene.Player.numLevel = level;
			GameObject window = Scene.Obj("CanvasUIWinTask", "UIWindow");
			for (int type = 0; type < 3; type++)
			{
				panels[type] = Scene.Obj("PanelType" + type, "Untagged", window);
				Scene.Add<Text>("Title", "Untagged", panels[type]).gameObject.AddComponent<UIText>().keyString = "task";
			}
			for (int i = 0; i < 3; i++)
			{
				tasks[i] = Scene.Add<Image>("ImageTask" + (i + 1), "Untagged", panels[0]);
				amounts[i] = Scene.Add<Text>("Amount", "Untagged", tasks[i].gameObject);
				amounts[i].gameObject.AddComponent<MissionInfo>();
			}
			star = Scene.Add<Image>("Star", "Untagged", panels[2]).gameObject;
			star.AddComponent<MissionInfo>();
			buyStars = Scene.Add<Button>("Button_BuyStars", "Untagged", window).gameObject;
			play = Scene.Add<Button>("ButtonPlay_Task", "Untagged", window).gameObject;
			window.AddComponent<TaskLevel>();
			Scene.Frames(1);
		}
	}

	[Fact]
	public void TheTaskWindowShowsTheLevelsTask()
	{
		Scene.New();
		// Level 1 is expected to show panel 0 with two tasks, 200 for ui_kubok and 6 for
		// stone_red, and the third slot hidden.
		TaskWindow balance = new TaskWindow(1);
		Assert.False(Scene.Active(balance.panels[1]) || Scene.Active(balance.panels[2]));
		Assert.Equal("TASK", balance.panels[0].GetComponentInChildren<Text>().text);
		Assert.Equal("200", balance.amounts[0].text);
		Assert.Equal("ui_kubok", balance.tasks[0].sprite.name);
		Assert.Equal("6", balance.amounts[1].text);
		Assert.Equal("stone_red", balance.tasks[1].sprite.name);
		Assert.False(Scene.Active(balance.tasks[2].gameObject));
		Assert.False(Scene.Active(balance.buyStars));

		Scene.New();
		TaskWindow picture = new TaskWindow(3);
		Assert.True(Scene.Active(picture.panels[1]));
		Assert.False(Scene.Active(picture.panels[0]) || Scene.Active(picture.buyStars));

		Scene.New();
		// The map point for level 19 is expected to need 45 stars; with none earned, the window
		// offers Button_BuyStars and the star instead of play.
		MapLevel item = Point("Item", 19);
		TaskWindow fewStars = new TaskWindow(19);
		Assert.True(Scene.Active(fewStars.panels[2]) && Scene.Active(fewStars.buyStars) && Scene.Active(fewStars.star));
		Assert.False(Scene.Active(fewStars.play));
		Assert.Equal(45, item.starsAmount);

		// Nineteen levels with 3 stars each give 57 stars, at least the 45 needed, so play shows
		// and the buy button and star are hidden.
		for (int i = 1; i <= 19; i++) Scene.Player.listLevels.Add(new LevelStatistic(i, 3, 100));
		TaskWindow enoughStars = new TaskWindow(19);
		Assert.True(Scene.Active(enoughStars.play));
		Assert.False(Scene.Active(enoughStars.buyStars) || Scene.Active(enoughStars.star));
	}
}
