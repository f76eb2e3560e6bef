/*
 * Handles a click on a map point. A positive level number records the chosen level in player data
 * and opens LevelTask additively. Zero or below treats loadLevelName as a command or scene name: a
 * dialog, a statistics seeding routine, quit, or a map scene. Local map loads are refused until
 * SetItemAvailable has been called on this component.
 */
using UnityEngine;

public class MapLevel : MonoBehaviour {
	[Tooltip("номер карты для загрузки")]
	public int gameLevelNumber;
	[Tooltip("Наименование сцены для загрузки")]
	public string loadLevelName = "templateGamePole1";
	[Tooltip("Флаг уровня сборки предмета")]
	public bool isItem = false;
	[Tooltip("Имя предмета, используется на глоб. карте")]
	public string itemNameCode = string.Empty;

	public int starsAmount = 0;

	private bool itemAvailable = false;

	public void LoadLevel()
	{
		// The click sound plays here only when no BtnClick component sits on the same object.
		if(gameObject.GetComponent<BtnClick>() == null)
		{
			SoundEffect.Instance.PlaySoundRandom(SoundEffect.Click);
		}

		// Cleared on every click so an item name from an earlier point never carries into the next
		// level; it is set again below only for an item the player does not own.
		ControlGame.Instance.configDataManager.parameterItemString = null;

		if( gameLevelNumber > 0)
		{
			// A level may be at most one past the recorded statistics: with 5 entries, level 6
			// loads and level 7 is refused.
			if( ControlGame.Instance.playerData.listLevels.Count + 1 < gameLevelNumber)
			{
				Debug.Log("All levels: " + ControlGame.Instance.playerData.listLevels.Count + " loadLevel: " + gameLevelNumber);
				return;
			}

			ControlGame.Instance.playerData.numLevel = gameLevelNumber;
			ControlGame.Instance.playerData.gameLevel = loadLevelName;
			ControlGame.Instance.playerData.mapLevel = Application.loadedLevelName;

			// Only a non-blank item code that is not yet in the player's item list is passed on.
			if( itemNameCode.Trim().Length > 0 && !ControlGame.Instance.playerData.listItems.Contains(itemNameCode))
			{
				Debug.Log("lvl create: " + itemNameCode);
				ControlGame.Instance.configDataManager.parameterItemString = new GameParameter<string>("itemNameCode", itemNameCode);
			}

			Application.LoadLevelAdditive("LevelTask");
		} else
		{
			if( loadLevelName == "Shop" || loadLevelName == "DialogConfig")
			{
				Application.LoadLevelAdditive(loadLevelName);
			} else if( loadLevelName == "TestStatistic")
			{
				// Appends 189 LevelStatistic entries numbered 1 to 189, then a fixed set of items
				// and two level-1 tools.
				for (int i = 1; i < 190; i++) {
					ControlGame.Instance.playerData.listLevels.Add( new LevelStatistic(i, 2, 1));
				}
				Debug.Log(string.Empty + ControlGame.Instance.playerData.listLevels.Count);
				ControlGame.Instance.playerData.listItems.Add("weapons_pick1");
				ToolType toolType = ToolType.pick;
				string toolName = toolType.ToString();
				ToolUpdateLevel lvl = ToolUpdateLevel.lvl1;
				SmithTool tmpSmithTool = new SmithTool(toolType, toolName, lvl);
				ControlGame.Instance.userDataManager.playerData.activeTools.Add(tmpSmithTool);

				toolType = ToolType.hammer;
				toolName = toolType.ToString();
				tmpSmithTool = new SmithTool(toolType, toolName, lvl);
				ControlGame.Instance.userDataManager.playerData.activeTools.Add(tmpSmithTool);

				ControlGame.Instance.playerData.listItems.Add("weapons_sword1");
				ControlGame.Instance.playerData.listItems.Add("weapons_shield1");
				ControlGame.Instance.playerData.listItems.Add("weapons_armor1");
				ControlGame.Instance.playerData.listItems.Add("weapons_helmet1");
				ControlGame.Instance.playerData.listItems.Add("weapons_hammer1");
				ControlGame.Instance.playerData.listItems.Add("weapons_sword2");
				ControlGame.Instance.playerData.listItems.Add("weapons_shield2");
				ControlGame.Instance.playerData.listItems.Add("weapons_armor2");
				ControlGame.Instance.playerData.listItems.Add("weapons_helmet2");

			}else if(loadLevelName == "Quit")
			{
				ControlGame.Instance.StopGame();
				Application.Quit();
			} else
			{
				if( loadLevelName == "MapGlobal")
				{
					// MapGlobal is resolved to the global map scene last stored in player data.
					loadLevelName = ControlGame.Instance.playerData.mapGlobalLevel;
				} else
				{
					if(loadLevelName.IndexOf("MapLocal") > -1)
					{
						// The number after the prefix, e.g. MapLocal3 gives 3. The current scene
						// is stored as the global map before the availability check, so it is
						// saved even when the load is refused.
						int nexGlobalLevel = System.Convert.ToInt32(loadLevelName.Replace("MapLocal", string.Empty));
						ControlGame.Instance.playerData.mapGlobalLevel = Application.loadedLevelName;
						if(!itemAvailable)
						{
							return;
						}

						if( nexGlobalLevel == 11)
						{
							// вызов диалога доступа к закрытой версии игры, пока окончание демоверсии
							Application.LoadLevelAdditive("DialogComingSoon");
							return;
						}
					}
				}

				Application.LoadLevel(loadLevelName);
			}
		}
	}

	public void SetItemAvailable()
	{
		itemAvailable = true;
	}
}
