// The start: does the engine's part, as a player taps through. It makes the persistent objects,
// taps the map point of the level named on the command line (default 1), makes the game scene and
// prints the board; then each input line "ROW COL" taps that stone. At the end of input the game saves.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static void Main(string[] args)
	{
		int level = args.Length > 0 ? int.Parse(args[0]) : 1;

		bool saved = File.Exists(Path.Combine(Application.persistentDataPath, "playerInfo.dat"));
		Console.WriteLine(saved ? "Saved player data found" : "No saved player data: a new player");
		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		GameObject analytics = new GameObject("GoogleAnalytics");
		analytics.tag = "AnalyticObject";
		analytics.AddComponent<GoogleAnalytics>();
		GameObject control = new GameObject("ControlGame");
		control.AddComponent<AudioSource>();
		control.AddComponent<ControlGame>();
		GameObject sound = new GameObject("SoundEffect");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundEffect>();
		Console.WriteLine("Player: gold " + ControlGame.Instance.playerData.gold + ", levels played " + ControlGame.Instance.playerData.listLevels.Count);

		GameObject point = new GameObject("level" + level);
		point.tag = "pointLevel";
		MapLevel mapLevel = point.AddComponent<MapLevel>();
		mapLevel.gameLevelNumber = level;
		mapLevel.LoadLevel();
		if (ControlGame.Instance.playerData.numLevel != level)
		{
			Console.WriteLine("Level " + level + " is locked");
			return;
		}

		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<RectTransform>();
		canvas.tag = "UICanvas";
		for (int i = 1; i <= 2; i++)	// the picture's pieces, for an openPic level
		{
			GameObject piece = new GameObject("PicturePart" + i);
			piece.transform.SetParent(canvas.transform);
			piece.AddComponent<Image>();
			piece.AddComponent<ItemPart>().partInGame = true;
		}
		GameObject field = new GameObject("GamePole");
		field.tag = "GameController";
		field.AddComponent<GamePlay>();
		Settle();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] cell = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			Square square = cell.Length == 2 ? Map.Instance.GetSquare(int.Parse(cell[0]), int.Parse(cell[1])) : null;
			if (square != null && square.item != null)
			{
				square.item.gameObject.GetComponent<MoveItem>().OnSelect();
				Settle();
			}
		}
		control.SendMessage("OnApplicationPause", true);
	}

	// Frames run until the stones stop and the board is settled, then the board is printed.
	static void Settle()
	{
		GamePlay game = GamePlay.Instance;
		for (int frame = 0; frame < 2 || game.countDropingItems > 0 || (game.isBlockedInput && game.currentState == GameState.Playing); frame++)
		{
			PlayerLoop.Frame();
		}

		for (int row = Map.maxRow - 1; row >= 0; row--)
		{
			string text = row + " ";
			for (int col = 0; col < Map.maxCol; col++)
			{
				Square square = Map.Instance.GetSquare(row, col);
				text += " " + (square.type == SquareType.Block ? "#" : square.item == null ? "." : Code(square.item.type));
			}
			Console.WriteLine(text);
		}
		Console.WriteLine("   0 1 2 3 4 5 6");
		string limit = game.levelData.mode == GameLimit.MoveLimit ? "moves left " + game.levelData.limitAmount : "time left " + (int)game.gameOverTime;
		if (game.levelData.type == GameType.openPic)
		{
			foreach (ItemPart part in UnityEngine.Object.FindObjectsOfType<ItemPart>())
			{
				Console.WriteLine(part.name + (part.partInGame ? ": row " + part.row + ", col " + part.col : ": open"));
			}
		}
		Console.WriteLine("Score " + game.curLevelScore + ", " + limit + ", " + game.currentState);
	}

	static string Code(ItemType type)
	{
		switch (type)
		{
			case ItemType.bomb: return "*";
			case ItemType.bombrow: return "-";
			case ItemType.bombcol: return "|";
		}
		return type.ToString().Substring(0, 1);
	}
}
