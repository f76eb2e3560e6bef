/*
 * Parses a level's text resource line by line. TYPE, MODE, LIMIT, STARS, MISSION and OPENSTARS set
 * fields, and MAP reads the following seven lines into map. GamePlay loads it in Start, reads the
 * mission requests and spends moves through MoveIncrement. With onlyTask set, the MAP block is
 * skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Данные уровня из текстового ресурса Maps/level<N>
public class LevelData
{
	public GameType type = GameType.balance;
	public GameLimit mode = GameLimit.MoveLimit;
	public int limitAmount = 0;	// осталось ходов или секунд
	public int allAmount = 0;	// всего ходов или секунд уровня
	public int[] listStars = new int[3];	// очки для звёзд 1-3
	public List<Mission> requestMissions = new List<Mission>();
	public int countStarsOpenLevel = 0;

	// Клетки поля: строка 0 - нижний ряд; "1" - случайный камень, "0" - блок, иначе тип камня
	public string[] map = new string[Map.maxRow * Map.maxCol];

	public void LoadDataFromLocal(int currentLevel, bool onlyTask)
	{
		// Every cell starts as a random stone, so a missing resource or a short map row still
		// fills the board.
		for (int i = 0; i < map.Length; i++)
		{
			map[i] = "1";
		}

		TextAsset resTxtLevelAsset = Resources.Load("Maps/" + "level" + currentLevel) as TextAsset;
		if (resTxtLevelAsset == null)
		{
			return;
		}

		string[] arrayLines = resTxtLevelAsset.text.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
		for (int ind = 0; ind < arrayLines.Length; ind++)
		{
			string line = arrayLines[ind].Trim();
			// Takes the text after the first space and splits it on '/': "MISSION red/20" gives
			// red and 20. A line with no space is used whole.
			string[] parts = line.Substring(line.IndexOf(' ') + 1).Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);

			if (line.StartsWith("TYPE"))
			{
				type = (GameType)Enum.Parse(typeof(GameType), parts[0].Trim());
			}
			else if (line.StartsWith("MODE"))
			{
				mode = (GameLimit)Enum.Parse(typeof(GameLimit), parts[0].Trim());
			}
			else if (line.StartsWith("LIMIT"))
			{
				allAmount = int.Parse(parts[0].Trim());
				limitAmount = allAmount;
			}
			else if (line.StartsWith("STARS"))
			{
				// STARS needs three values; fewer throw.
				for (int j = 0; j < listStars.Length; j++)
				{
					listStars[j] = int.Parse(parts[j].Trim());
				}
			}
			else if (line.StartsWith("MISSION"))
			{
				MissionType missionType = (MissionType)Enum.Parse(typeof(MissionType), parts[0].Trim());
				requestMissions.Add(new Mission(int.Parse(parts[1].Trim()), missionType));
			}
			else if (line.StartsWith("OPENSTARS"))
			{
				countStarsOpenLevel = int.Parse(parts[0].Trim());
			}
			else if (line.StartsWith("MAP") && !onlyTask)
			{
				// The first row line after MAP fills row 0, the bottom row, and cells missing from
				// a short line stay "1". ind moves past each row, so the outer loop continues
				// after the block.
				for (int row = 0; row < Map.maxRow; row++)
				{
					ind++;
					string[] cells = arrayLines[ind].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
					for (int col = 0; col < cells.Length; col++)
					{
						map[row * Map.maxCol + col] = cells[col].Trim();
					}
				}
			}
		}
	}

	public Mission GetMission(MissionType missionType)
	{
		return requestMissions.Find(m => m.type == missionType);
	}

	// Потрачен ход
	public void MoveIncrement()
	{
		// Time-limited levels leave limitAmount unchanged, since their time runs in
		// GamePlay.gameOverTime.
		if (mode == GameLimit.MoveLimit)
		{
			limitAmount--;
		}
	}
}
