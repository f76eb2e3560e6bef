/*
 * Plays levels through the game code as a player would, then checks the board, score, moves, state
 * and saved player data. Scene.Level builds the game scene for a level number and settles it.
 * Scene.Tap, a drag or Scene.DropTool then acts on stones found by row and column, and Settle runs
 * frames until nothing is dropping and input is no longer blocked during play. Windows that follow
 * a result are checked by the level they request and, where they are built here, by adding their
 * component and running frames.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
	[Fact]
	public void TappedLinesOfFiveAndFourLeaveBombsAndWinTheLevel()
	{
		Scene.New();
		GameObject ui = Scene.Obj("UI");
		Text redInfo = Scene.Ui<Text>("RedInfo", ui);
		redInfo.gameObject.AddComponent<MissionInfo>().typeMission = MissionType.red;
		// ScoreLine starts at height 0 and, with typeLine 1, is expected to grow to a tenth of the
		// score; MoveLine keeps the default 100 and is expected to drop to 0 when no moves remain.
		RedLine moveLine = Scene.Ui<RedLine>("MoveLine", ui);
		RedLine scoreLine = Scene.Ui<RedLine>("ScoreLine", Scene.Ui<Image>("ScoreBar", null).gameObject, 0f);
		scoreLine.typeLine = 1;
		ControlGame.Instance.configDataManager.parameterItemString = new GameParameter<string>("itemNameCode", "weapons_pick1");
		for (int i = 1; i <= 3; i++) Scene.Obj("Star" + i).AddComponent<Animator>().gameObject.AddComponent<StarObject>().starNumber = i;
		GamePlay game = Scene.Level(91);
		Item red = Scene.Stone(1, 2);

		// Tapping (0,2) and then (1,2) swaps those stones; the test expects a bomb at (0,2), a row
		// bomb at (1,2) and the tapped red stone destroyed.
		Scene.Tap(0, 2, 1, 2);

		Assert.Equal(ItemType.bomb, Scene.Stone(0, 2).type);
		Assert.Equal(ItemType.bombrow, Scene.Stone(1, 2).type);
		Assert.False(red.gameObject);
		Assert.Equal(0, game.levelData.limitAmount);
		Assert.Equal(0f, moveLine.GetComponent<RectTransform>().sizeDelta.y);
		Assert.True(game.curLevelScore >= 90);
		Assert.Equal(game.curLevelScore / 10f, scoreLine.GetCurrentSize(), 3);
		Assert.True(game.listStars.TrueForAll(star => star.GetStarActiveStatus() == (star.starNumber < 3)));
		Assert.Contains(Object.FindObjectsOfType<Renderer>(), particles => particles.name == "itemParticlesred(Clone)");
		Assert.Equal("5/5", redInfo.text);
		Assert.Equal(GameState.Win, game.currentState);
		Assert.True(Scene.Requested("LevelWin"));
		LevelStatistic statistic = Scene.Player.listLevels[0];
		Assert.Equal(91, statistic.level);
		Assert.Equal(2, statistic.stars);
		// The reward is 150 gold plus a tenth of the score by integer division, so a score of 95
		// gives 159.
		Assert.Equal(150 + game.curLevelScore / 10, Scene.Player.gold);
		Assert.Contains(91, Scene.Player.teachLevelsComplete);
		Assert.Contains("weapons_pick1", Scene.Player.listItems);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "playerInfo.dat")));

		// the win window lights the stars one by one, by the score
		GameObject window = Scene.Obj("CanvasUIWin");
		Text scoreInfo = Scene.Ui<Text>("Score", window);
		scoreInfo.gameObject.tag = "textMission";
		MissionInfo info = scoreInfo.gameObject.AddComponent<MissionInfo>();
		info.isMission = false;
		info.langKeyHeader = "levelScore";
		info.needEndValue = false;
		StarObject[] stars = new StarObject[3];
		for (int i = 0; i < 3; i++)
		{
			stars[i] = Scene.Obj("ImageStar" + (i + 1), "Untagged", window).AddComponent<Animator>().gameObject.AddComponent<StarObject>();
			stars[i].starNumber = i + 1;
		}
		window.AddComponent<WindowLevelWin>();
		// After 30 frames only the first star is lit, and after 60 the second; the third, which
		// was not earned, is still off.
		Scene.Frames(30);
		Assert.Equal(game.curLevelScore.ToString(), scoreInfo.text);
		Assert.True(stars[0].GetStarActiveStatus());
		Assert.False(stars[1].GetStarActiveStatus());
		Scene.Frames(30);
		Assert.True(stars[1].GetStarActiveStatus());
		Assert.False(stars[2].GetStarActiveStatus());
	}

	[Fact]
	public void ADraggedLineOfFourLeavesARocketAndTheLastMoveLoses()
	{
		Scene.New();
		GamePlay game = Scene.Level(91);

		// A drag with delta (5,1) is mostly to the right; it does not go through Tap, so Settle is
		// called here to run the board out.
		Scene.Stone(5, 5).gameObject.GetComponent<DragStone>().OnDrag(new PointerEventData { delta = new Vector2(5f, 1f) });
		Scene.Settle();

		Assert.Equal(ItemType.bombcol, Scene.Stone(3, 6).type);
		Assert.Equal(GameState.GameOver, game.currentState);
		Assert.True(game.isBlockedInput);
		Assert.True(Scene.Requested("LevelEnd"));

		// the end window: too little gold, then moves bought
		GameObject window = Scene.Obj("CanvasUIEnd", "UIWindow");
		BtnClick buy = Scene.Button("BuyMoves", BtnType.buy_moves, window);
		ShopArticleParams article = buy.gameObject.AddComponent<ShopArticleParams>();
		article.storeSKU = "MoveAmount";
		article.countGoods = 5;
		Scene.Frames(1);
		// Buying 5 moves is expected to cost 150 gold: 149 requests DialogNotGold, while 200
		// leaves 50, resumes play and closes the window.
		Scene.Player.gold = 149;
		buy.Clicked();
		Assert.True(Scene.Requested("DialogNotGold"));
		Scene.Player.gold = 200;
		buy.Clicked();
		Assert.Equal(5, game.levelData.limitAmount);
		Assert.Equal(6, game.levelData.allAmount);
		Assert.Equal(50, Scene.Player.gold);
		Assert.Equal(GameState.Playing, game.currentState);
		Assert.False(game.isBlockedInput);
		Assert.False(window);
	}

	[Fact]
	public void ADraggedSwapWithoutALineGoesBackAndCostsNothing()
	{
		Scene.New();
		GamePlay game = Scene.Level(92);
		Item green = Scene.Stone(0, 1);

		// The first tap only selects (0,1); the mouse then moves to world point (1.8, 0.1), over
		// the neighbour in column 2 of row 0, and the drag swaps the stones at once with input
		// blocked.
		Scene.Tap(0, 1);
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(1.8f, 0.1f));
		green.gameObject.GetComponent<MoveItem>().OnDrag();
		Assert.Same(green, Scene.Stone(0, 2));
		Assert.True(game.isBlockedInput);
		Scene.Settle();

		// With no line formed, the swap is undone: the stone returns to local (1,0,0), its column
		// and row, and no move or score is spent.
		Assert.Same(green, Scene.Stone(0, 1));
		Assert.Equal(new Vector3(1f, 0f, 0f), green.gameObject.transform.localPosition);
		Assert.Equal(5, game.levelData.limitAmount);
		Assert.Equal(0, game.curLevelScore);
		Assert.False(game.isBlockedInput);
	}

	[Fact]
	public void BombsExplodeWhenSwappedOrTappedAndBreakBlocks()
	{
		Scene.New();
		Text moves = Scene.Ui<Text>("Moves", null);
		moves.gameObject.AddComponent<MissionInfo>().isMission = false;
		MissionInfo levelInfo = Scene.Ui<Text>("Level", null).gameObject.AddComponent<MissionInfo>();
		levelInfo.isMission = levelInfo.needEndValue = false;
		levelInfo.langKeyHeader = "levelNumber";
		GamePlay game = Scene.Level(92);
		Item above = Scene.Stone(6, 6);
		Assert.Equal("LEVEL 92", levelInfo.GetComponent<Text>().text);

		Scene.Tap(2, 6, 2, 5);	// the rocket goes right and clears column 6
		Assert.True(game.curLevelScore >= 70);
		Assert.False(above.gameObject);

		Scene.Tap(3, 3, 3, 3);	// a bomb clears 3x3, and the block above breaks
		Assert.True(game.curLevelScore >= 160);
		Assert.Equal(SquareType.Normal, Map.Instance.GetSquare(5, 3).type);
		Assert.Equal(GameState.Playing, game.currentState);

		Scene.Tap(1, 1, 1, 1);	// a rocket clears row 1, and the block below breaks
		Assert.Equal(SquareType.Normal, Map.Instance.GetSquare(0, 0).type);
		Assert.Equal(2, game.levelData.limitAmount);
		Assert.Equal("2/5", moves.text);
		for (int row = 0; row < Map.maxRow; row++)
			for (int col = 0; col < Map.maxCol; col++)
				Assert.Equal(new Vector3(col, row, 0f), Scene.Stone(row, col).gameObject.transform.localPosition);
		Assert.Equal(GameState.Win, game.currentState);
	}

	[Fact]
	public void ToolsChargeFromStonesAndDestroyAStone()
	{
		Scene.New();
		SmithTool pick = new SmithTool(ToolType.pick);
		DragTool tool = Scene.Pick(pick);
		Text count = tool.gameObject.GetComponentInChildren<Text>();
		RedLine line = tool.GetRedLineObj();
		GamePlay game = Scene.Level(92);

		Scene.Tap(3, 3, 3, 3);
		// The bomb's stones are expected to charge the pick to at least 11.5 percent, and its red
		// line shows the same value.
		Assert.True(pick.PercentCharged() >= 11.5f);
		Assert.Equal(pick.PercentCharged(), line.GetCurrentSize(), 3);

		// A bought charge lets the pick destroy (6,0) while limitAmount stays at 4, the one move
		// the tap took from 5; afterwards the pick is uncharged and its count reads 0.
		pick.BuyCharge(1);
		int score = game.curLevelScore;
		Item stone = Scene.Stone(6, 0);
		Scene.DropTool(tool, 6, 0);

		Assert.False(stone.gameObject);
		Assert.True(game.curLevelScore >= score + 10);
		Assert.Equal(4, game.levelData.limitAmount);
		Assert.False(pick.ToolCharged());
		Assert.Equal("0", count.text);
		Assert.True(pick.PercentCharged() < 11.5f);
		Assert.Equal(pick.PercentCharged(), line.GetCurrentSize(), 3);
	}

	[Fact]
	public void TimeRunsOutAndBoughtTimeResumesPlay()
	{
		Scene.New();
		GamePlay game = Scene.Level(2);
		Assert.True(game.gameOverTime > 59f);

		game.gameOverTime = 0.1f;
		Scene.Frames(10);
		Assert.Equal(GameState.GameOver, game.currentState);
		Assert.True(Scene.Requested("LevelEnd"));

		BtnClick buy = Scene.Button("BuyTime", BtnType.buy_moves);
		ShopArticleParams article = buy.gameObject.AddComponent<ShopArticleParams>();
		article.storeSKU = "MoveAmount";
		// countGoods of 30 is expected to put 30 seconds on the clock, and 50 more frames are
		// expected to take about one second off.
		article.countGoods = 30;
		Scene.Frames(1);
		buy.Clicked();
		Assert.Equal(30f, game.gameOverTime);
		Assert.Equal(GameState.Playing, game.currentState);
		Scene.Frames(50);
		Assert.Equal(29f, game.gameOverTime, 2);
	}

	[Fact]
	public void TheTutorialShowsItsStepsAndAllowsOnlyTheTaughtMove()
	{
		Scene.New();
		Scene.Player.teachModeOn = true;
		GamePlay game = Scene.Level(1, true);
		GameObject panel = GameObject.FindGameObjectWithTag("UIWindow");
		Assert.Equal("MessagePanel(Clone)", panel.name);
		Text[] texts = panel.GetComponentsInChildren<Text>();
		Assert.Equal("Collect 3 stones in a one line", texts[0].text);

		panel.GetComponent<BtnClick>().Clicked();
		Scene.Frames(1);
		Assert.NotNull(game.teachMode.mobileItem);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("UIWindow").Length);	// panel and arrow

		// A swap other than the taught one is ignored and costs no move; the taught tap is
		// expected to take the moves from 20 to 19 and advance to step 3.
		Scene.Tap(0, 2, 0, 3);	// not the taught move
		Assert.Equal(20, game.levelData.limitAmount);
		Scene.Tap(1, 2);
		Assert.Equal(19, game.levelData.limitAmount);
		Assert.Equal(3, game.teachMode.currentStep);

		GameObject.FindGameObjectWithTag("UIWindow").GetComponent<BtnClick>().Clicked();
		Scene.Frames(1);
		Assert.Null(game.teachMode);
	}

	[Fact]
	public void PicturePartsRideTheirStonesDownOpenAndWin()
	{
		Scene.New();
		SmithTool pick = new SmithTool(ToolType.pick);
		DragTool tool = Scene.Pick(pick);
		// Two picture parts are in play, with a parts counter; level 3 is expected to place them
		// on the stones at (6,0) and (6,1).
		ItemPart[] parts = new ItemPart[2];
		for (int i = 0; i < 2; i++)
		{
			parts[i] = Scene.Add<Image>("Part" + i).gameObject.AddComponent<ItemPart>();
			parts[i].partInGame = true;
		}
		Text partsInfo = Scene.Ui<Text>("PartsInfo", null);
		partsInfo.gameObject.AddComponent<MissionInfo>().typeMission = MissionType.parts;
		GamePlay game = Scene.Level(3);
		Assert.True(parts[0].equalCoordinates(6, 0) && parts[1].equalCoordinates(6, 1));

		for (int i = 0; i < 2; i++)
		{
			// Each pass buys a charge and breaks the stone below the part until the part leaves
			// play; the test fails if this takes 20 passes.
			for (int drops = 0; parts[i].partInGame; drops++)
			{
				Assert.True(drops < 20, "the part does not come down");
				Item stone = parts[i].getItemPartStone();
				Square square = stone.staySquare;
				pick.BuyCharge(1);
				Scene.DropTool(tool, parts[i].row - 1, parts[i].col);	// the stone under the part goes
				// the part rides its stone down, or takes the stone on its square when its own went too
				Assert.Same(stone.gameObject ? stone : square.item, parts[i].getItemPartStone());
			}
			// An opened part is expected to have full alpha 255, the counter to read i+1 of 2, and
			// the second part to win the level.
			Assert.Equal(255f, parts[i].GetComponent<Image>().color.a);
			Assert.Equal((i + 1) + "/2", partsInfo.text);
			Assert.Equal(i == 0 ? GameState.Playing : GameState.Win, game.currentState);
		}
	}
}
