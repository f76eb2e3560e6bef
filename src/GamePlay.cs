/*
 * Runs one level. Start loads the level data, builds the Map, links stars, mission displays and
 * picture parts, and may start the tutorial. A move or tool use ends in BoardChanged, which sets a
 * flag and blocks input. Update waits until no stone is falling, then asks Map.CheckCombine for
 * more lines; when none remain, BoardSettled moves picture parts and chooses between win, game
 * over and unblocking input. Map, Item and DragTool reach this object through the static Instance
 * set in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Игровой уровень: поле, ходы, миссии, звёзды, обучение, победа и поражение
public class GamePlay : MonoBehaviour
{
	public static GamePlay Instance = null;

	/// <summary>
	/// Cleared when a swap starts, and by Item.DestroyGameObject when its stone goes.
	/// </summary>
	[HideInInspector] public Item selectedItem;
	[HideInInspector] public bool isBlockedInput = false;
	[HideInInspector] public TeachMode teachMode;
	[HideInInspector] public LevelData levelData;
	[HideInInspector] public List<RedLine> redLinesList;
	[HideInInspector] public List<StarObject> listStars;
	/// <summary>
	/// Number of stones still moving; this class only reads it, and Update and CheckSwap wait for
	/// it to reach zero.
	/// </summary>
	[HideInInspector] public int countDropingItems = 0;
	[HideInInspector] public int currentLevel;
	[HideInInspector] public int curLevelScore = 0;
	[HideInInspector] public int curLevelGold = 0;
	[HideInInspector] public float gameOverTime = 0f;
	[HideInInspector] public GameState currentState = GameState.Playing;

	List<Mission> listMissions = new List<Mission>();	// ход выполнения миссий
	/// <summary>
	/// Each picture part still on the board, mapped to the stone it rides on; a part leaves the
	/// dictionary once opened.
	/// </summary>
	Dictionary<ItemPart, Item> partStones = new Dictionary<ItemPart, Item>();	// части картинки и их камни
	bool boardChanged = false;
	/// <summary>
	/// Score already shown on the score line, so BoardChanged grows the line only by the gain since
	/// the previous call.
	/// </summary>
	int shownScore = 0;
	GameObject teachPanel;

	void Awake()
	{
		// Set in Awake, before any Start runs, so other objects and the Map built in Start can
		// reach this level.
		Instance = this;
	}

	void Start()
	{
		currentLevel = ControlGame.Instance.playerData.numLevel;
		levelData = new LevelData();
		levelData.LoadDataFromLocal(currentLevel, false);

		Map.Instance = new Map(gameObject, levelData);

		redLinesList = new List<RedLine>(FindObjectsOfType<RedLine>());
		foreach (RedLine redLine in redLinesList)
		{
			redLine.ActivateSizeMove();
		}

		listStars = new List<StarObject>(FindObjectsOfType<StarObject>());
		foreach (StarObject star in listStars)
		{
			// starNumber counts from 1, so star 1 takes listStars[0]; a starNumber outside 1-3
			// throws.
			star.score = levelData.listStars[star.starNumber - 1];
		}

		MissionInfo[] infos = FindObjectsOfType<MissionInfo>();
		foreach (Mission request in levelData.requestMissions)
		{
			// Progress starts at zero in one Mission per requested type, and every MissionInfo
			// showing that type gets the same object, so each increment shows on all of them.
			Mission mission = new Mission(0, request.type);
			listMissions.Add(mission);
			foreach (MissionInfo info in infos)
			{
				if (info.isMission && info.typeMission == request.type)
				{
					info.curMission = mission;
				}
			}
		}

		// части картинки встают на камни верхнего ряда, слева направо
		if (levelData.type == GameType.openPic)
		{
			foreach (ItemPart part in FindObjectsOfType<ItemPart>())
			{
				if (part.partInGame)
				{
					// partStones.Count is the number of parts placed so far, so parts take columns
					// 0, 1, ... in the order FindObjectsOfType returns them.
					part.setCoordinates(Map.maxRow - 1, partStones.Count);
					partStones[part] = part.getItemPartStone();
				}
			}
		}

		if (levelData.mode == GameLimit.TimeLimit)
		{
			// The time limit is the level's amount plus a configured offset; Update counts it down
			// by frame time in seconds.
			gameOverTime = levelData.allAmount + ControlGame.Instance.configDataManager.GetParameterInt("TimeBeginOffset");
		}
		currentState = GameState.Playing;
		PrintInfo();

		// The tutorial runs only when enabled and when this level isn't yet in
		// teachLevelsComplete, which Win adds it to.
		if (ControlGame.Instance.playerData.teachModeOn && !ControlGame.Instance.playerData.teachLevelsComplete.Contains(currentLevel))
		{
			teachMode = new TeachMode();
			teachMode.LoadDataFromLocal(currentLevel);
			NextTeachStep();
		}
	}

	void Update()
	{
		// шаг обучения без хода заканчивается, когда его окно закрыто
		if (teachMode != null && !teachPanel && !CommonFunctional.GetTeachModeStatus(true))
		{
			NextTeachStep();
		}

		// After Win or GameOver, the timer and board checks stop.
		if (currentState != GameState.Playing)
		{
			return;
		}

		if (levelData.mode == GameLimit.TimeLimit)
		{
			gameOverTime -= Time.deltaTime;
			PrintInfo();
			if (gameOverTime <= 0f)
			{
				gameOverTime = 0f;
				GameOver();
				return;
			}
		}

		// Checked only once every falling stone has landed. A CheckCombine that destroys something
		// calls BoardChanged, which sets the flag again, so cascades repeat here until no line
		// remains.
		if (boardChanged && countDropingItems == 0)
		{
			boardChanged = false;
			if (!Map.Instance.CheckCombine())
			{
				BoardSettled();
			}
		}
	}

	public void BlockInput(bool block)
	{
		isBlockedInput = block;
	}

	public void SwapItems(Item item, Item other)
	{
		// Input stays blocked for the whole swap; CheckSwap releases it after a failed swap, and
		// BoardSettled after a successful one.
		BlockInput(true);
		if (selectedItem != null)
		{
			selectedItem.UnSelectItem();
			selectedItem = null;
		}

		Exchange(item, other);
		StartCoroutine(CheckSwap(item, other));
	}

	void Exchange(Item item, Item other)
	{
		// The first square is read before either move starts, so both targets come from the
		// positions before the swap.
		Square square = item.staySquare;
		item.gameObject.GetComponent<ItemObject>().MoveItemStart(other.staySquare);
		other.gameObject.GetComponent<ItemObject>().MoveItemStart(square);
	}

	// Ход без линии возвращается и не тратится
	IEnumerator CheckSwap(Item item, Item other)
	{
		// Waits until both stones reach their new squares before looking for lines.
		while (countDropingItems > 0)
		{
			yield return null;
		}

		bool teachMove = CommonFunctional.GetTeachModeStatus(true);
		foreach (Item moved in new Item[] { item, other })
		{
			// Marking both stones as moved lets FindLines put a new rocket or bomb on a swapped
			// stone, and lets a swapped bomb explode even without a line.
			Map.Instance.listMovedItems.Add(moved);
			if (Map.Instance.listBombTypes.Contains(moved.type))
			{
				Map.Instance.listMovedBombItems.Add(moved);
			}
		}

		if (Map.Instance.CheckCombine())
		{
			// Only a swap that destroys something spends a move and advances a tutorial step that
			// waits on a move.
			levelData.MoveIncrement();
			RedLine redLine = redLinesList.Find(obj => obj.typeLine == 0);
			if (redLine)
			{
				redLine.ResizeLine(1f);
			}
			PrintInfo();
			if (teachMove)
			{
				NextTeachStep();
			}
		}
		else
		{
			// Exchanging again sends both stones back, and input is released only after they land.
			Exchange(item, other);
			while (countDropingItems > 0)
			{
				yield return null;
			}
			BlockInput(false);
		}
	}

	// Камень уничтожен инструментом
	public void DestroyStone(Item item)
	{
		// Item.Destroy adds score, mission progress and tool charge; FillSquares and BoardChanged
		// then run as they do after a line.
		item.Destroy();
		Map.Instance.FillSquares();
		BoardChanged();
	}

	// Поле изменилось: ждём падения камней, обновляем миссии, звёзды и линии
	public void BoardChanged()
	{
		boardChanged = true;
		BlockInput(true);

		// A Score mission's progress is the current score, and other types are counted by
		// AddMission. GetMission always finds a request here, since listMissions was built from
		// requestMissions.
		foreach (Mission mission in listMissions)
		{
			if (mission.type == MissionType.Score)
			{
				mission.amount = curLevelScore;
			}
			Mission request = levelData.GetMission(mission.type);
			request.completed = mission.amount >= request.amount;
			mission.completed = request.completed;
		}

		foreach (StarObject star in listStars)
		{
			star.SetActiveStar(curLevelScore);
		}

		RedLine scoreLine = redLinesList.Find(obj => obj.typeLine == 1);
		if (scoreLine)
		{
			// Example: a score of 120 with 90 already shown grows the line by 30.
			scoreLine.ResizeLine(curLevelScore - shownScore);
		}
		shownScore = curLevelScore;
		PrintInfo();
	}

	public void AddMission(MissionType missionType)
	{
		// Types the level doesn't request are ignored, so every destroyed stone or block can call
		// this.
		Mission mission = listMissions.Find(m => m.type == missionType);
		if (mission != null)
		{
			mission.amount++;
		}
	}

	// Заряд инструментов от уничтоженного камня
	public void ChargeTools(ItemType itemType)
	{
		ConfigDataManager config = ControlGame.Instance.configDataManager;
		foreach (DragTool tool in FindObjectsOfType<DragTool>())
		{
			SmithTool smithTool = tool.GetSmithTool();
			// A tool the player doesn't own, or one with priority stone0 for this stone type, gets
			// no charge.
			ToolPriorityStoneStatus priority = config.GetStonePriority(tool.toolType, itemType);
			if (smithTool == null || priority == ToolPriorityStoneStatus.stone0)
			{
				continue;
			}

			// The charge amount is looked up by priority, then by the tool's upgrade level.
			float value = config.tableValueStonePriority[priority][smithTool.upgradeLevel];
			smithTool.AddToolCharged(value);
			tool.GetRedLineObj().ResizeLine(value);
			tool.SetAnimatorStatus("Active", smithTool.ToolCharged());
			tool.VisualSetChargeCount();
		}
	}

	void PrintInfo()
	{
		foreach (MissionInfo info in FindObjectsOfType<MissionInfo>())
		{
			// Mission displays with no mission in this level are skipped; displays that aren't
			// missions always print.
			if (!info.isMission || info.curMission != null)
			{
				info.printAmount();
			}
		}
	}

	void BoardSettled()
	{
		// An opened part adds to the parts mission, so the board counts as changed again and the
		// end checks wait for the next settle.
		if (MoveParts())
		{
			BoardChanged();
			return;
		}
		PrintInfo();
		// When every mission is complete the level is won, even on the last move; a level with no
		// missions is won at its first settle.
		if (listMissions.TrueForAll(m => m.completed))
		{
			Win();
		}
		else if (levelData.mode == GameLimit.MoveLimit && levelData.limitAmount <= 0)
		{
			// Only move-limited levels end here; a time-out is handled in Update.
			GameOver();
		}
		else
		{
			BlockInput(false);
		}
	}

	// Части картинки едут со своими камнями; на нижнем ряду часть открывается.
	// Возвращает, открылась ли часть
	bool MoveParts()
	{
		bool opened = false;
		foreach (ItemPart part in new List<ItemPart>(partStones.Keys))
		{
			// A part whose stone object has been destroyed takes a new stone from
			// ItemPart.getItemPartStone.
			if (!partStones[part].gameObject)
			{
				partStones[part] = part.getItemPartStone();
			}
			part.setCoordinates(partStones[part].staySquare);
			if (part.isLowRow())
			{
				part.openPicture();
				AddMission(MissionType.parts);
				part.partInGame = false;
				partStones.Remove(part);
				opened = true;
			}
		}
		return opened;
	}

	void Win()
	{
		currentState = GameState.Win;
		PlayerData playerData = ControlGame.Instance.playerData;
		ConfigDataManager config = ControlGame.Instance.configDataManager;

		int stars = 0;
		// Each star threshold the score reaches adds one star: thresholds 100, 200 and 300 with a
		// score of 250 give 2.
		foreach (int starScore in levelData.listStars)
		{
			if (curLevelScore >= starScore)
			{
				stars++;
			}
		}

		LevelStatistic statistic = playerData.listLevels.Find(l => l.level == currentLevel);
		if (statistic == null)
		{
			playerData.listLevels.Add(new LevelStatistic(currentLevel, stars, curLevelScore));
		}
		else
		{
			// On a replay the best stars and the best score are kept separately.
			statistic.stars = Mathf.Max(statistic.stars, stars);
			statistic.score = Mathf.Max(statistic.score, curLevelScore);
		}

		// коэффициент золота - по наибольшему порогу, не превышающему очки
		int goldKey = -1;
		float goldCoefficient = 0f;
		// Example: keys 0 with 0.1 and 500 with 0.2, with a score of 700, pick 500 and give 140
		// gold. If no key is at or below the score, the coefficient stays 0.
		foreach (KeyValuePair<int, float> pair in config.tableGoldCoefficient)
		{
			if (pair.Key <= curLevelScore && pair.Key > goldKey)
			{
				goldKey = pair.Key;
				goldCoefficient = pair.Value;
			}
		}
		// The int cast truncates the product toward zero.
		curLevelGold = (int)(curLevelScore * goldCoefficient);
		playerData.gold += curLevelGold;

		if (config.parameterItemString != null && !playerData.listItems.Contains(config.parameterItemString.GetValue()))
		{
			playerData.listItems.Add(config.parameterItemString.GetValue());
		}
		if (!playerData.teachLevelsComplete.Contains(currentLevel))
		{
			// This level's tutorial is marked done, so replaying it starts no tutorial.
			playerData.teachLevelsComplete.Add(currentLevel);
		}

		// Player data is saved before the win scene loads on top of this one.
		ControlGame.Instance.userDataManager.Save();
		Application.LoadLevelAdditive("LevelWin");
	}

	void GameOver()
	{
		currentState = GameState.GameOver;
		BlockInput(true);
		Application.LoadLevelAdditive("LevelEnd");
	}

	// Следующий шаг обучения; после последнего обучение закончено
	void NextTeachStep()
	{
		CommonFunctional.CloseWindow("MessagePanel(Clone)");
		CommonFunctional.CloseWindow("UIArrow1(Clone)");
		// currentStep counts the steps SetMaskMap has already shown, so reaching the count ends
		// the tutorial and Update stops calling this.
		if (teachMode.currentStep >= teachMode.listStepsTeachMode.Count)
		{
			teachMode = null;
			return;
		}

		teachMode.SetMaskMap();
		teachPanel = null;
		// Update calls this again once this panel is gone and GetTeachModeStatus(true) is false;
		// if no panel was made, teachPanel stays null and the step can end on the next frame.
		foreach (GameObject window in GameObject.FindGameObjectsWithTag("UIWindow"))
		{
			if (window.name == "MessagePanel(Clone)")
			{
				teachPanel = window;
			}
		}
	}
}
