/*
 * Holds the 7x7 board as squares indexed row * 7 + col, with row 0 at the bottom, and creates and
 * moves the stone objects on it. GamePlay builds it in Start and sets the static Instance. After a
 * move, the caller records the moved stones in listMovedItems and listMovedBombItems. CheckCombine
 * then destroys lines and blasts, places new bombs and empties both lists, and FillSquares drops
 * stones before GamePlay.BoardChanged is told.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Игровое поле 7x7: клетки, камни, линии, бомбы, блоки и падение камней
public class Map
{
	public static Map Instance = null;

	public static int maxRow = 7;
	public static int maxCol = 7;

	/// <summary>
	/// Bomb types never join a line and explode only after a swap puts them in listMovedBombItems.
	/// </summary>
	public List<ItemType> listBombTypes = new List<ItemType>() { ItemType.bomb, ItemType.bombrow, ItemType.bombcol };
	public List<Item> listMovedBombItems = new List<Item>();
	public List<Item> listMovedItems = new List<Item>();	// камни, сдвинутые последним ходом

	static ItemType[] randomTypes = { ItemType.red, ItemType.green, ItemType.blue, ItemType.orange, ItemType.purple };

	GameObject board;
	Square[] squares;

	public Map(GameObject boardObject, LevelData levelData)
	{
		board = boardObject;
		squares = new Square[maxRow * maxCol];

		// сначала блоки и заданные камни, потом случайные
		for (int i = 0; i < squares.Length; i++)
		{
			// i = row * maxCol + col, so index 9 is row 1, col 2.
			Square square = new Square(i / maxCol, i % maxCol);
			squares[i] = square;
			string cell = levelData.map[i];
			if (cell == "0")
			{
				square.type = SquareType.Block;
			}
			CreateSquareObject(square);
			// Any other cell text is parsed as an ItemType name; an unknown name throws.
			if (cell != "0" && cell != "1")
			{
				CreateItem((ItemType)Enum.Parse(typeof(ItemType), cell), square, square.Position);
			}
		}

		// Random stones are placed after every fixed stone exists, so RandomType can avoid lines
		// with them.
		foreach (Square square in squares)
		{
			if (square.type == SquareType.Normal && square.item == null)
			{
				CreateItem(RandomType(square), square, square.Position);
			}
		}
	}

	public Square GetSquare(int row, int col)
	{
		if (row < 0 || row >= maxRow || col < 0 || col >= maxCol)
		{
			return null;
		}
		return squares[row * maxCol + col];
	}

	// Случайный цвет, не собирающий линию из трёх с уже стоящими камнями
	ItemType RandomType(Square square)
	{
		List<ItemType> types = new List<ItemType>(randomTypes);
		// Each pair names the two neighbours that would make a line of three with this square:
		// both before it, one on each side, or both after it. The pairs are checked along the row
		// and along the column.
		int[,] pairs = { { -2, -1 }, { -1, 1 }, { 1, 2 } };
		for (int p = 0; p < 3; p++)
		{
			RemoveLineType(types, GetSquare(square.row, square.col + pairs[p, 0]), GetSquare(square.row, square.col + pairs[p, 1]));
			RemoveLineType(types, GetSquare(square.row + pairs[p, 0], square.col), GetSquare(square.row + pairs[p, 1], square.col));
		}
		// When every colour would make a line, any colour is allowed.
		if (types.Count == 0)
		{
			types.AddRange(randomTypes);
		}
		return types[UnityEngine.Random.Range(0, types.Count)];
	}

	void RemoveLineType(List<ItemType> types, Square first, Square second)
	{
		if (first != null && second != null && first.item != null && second.item != null && first.item.type == second.item.type)
		{
			types.Remove(first.item.type);
		}
	}

	void CreateSquareObject(Square square)
	{
		bool block = square.type == SquareType.Block;
		GameObject squareObj = new GameObject(block ? "stoneBlock" : "square");
		squareObj.transform.SetParent(board.transform);
		squareObj.transform.localPosition = square.Position;
		if (block)
		{
			squareObj.AddComponent<SpriteRenderer>().sprite = CommonFunctional.GetSpriteMission(MissionType.Block);
		}
		SquareObject squareScript = squareObj.AddComponent<SquareObject>();
		squareScript.squareScript = square;
		// Plain squares get MissionType's default value, Score.
		squareScript.missionType = block ? MissionType.Block : default(MissionType);
		square.squareObject = squareObj;
	}

	// Камень типа type для клетки square; созданный выше поля падает в неё
	Item CreateItem(ItemType type, Square square, Vector3 startPosition)
	{
		// All three bomb types share one sprite.
		bool bomb = listBombTypes.Contains(type);
		Item item = new Item(type);
		item.gameObject = new GameObject(type.ToString());
		item.gameObject.transform.SetParent(board.transform);
		item.gameObject.transform.localPosition = startPosition;

		SpriteRenderer spriteRenderer = item.gameObject.AddComponent<SpriteRenderer>();
		spriteRenderer.sprite = bomb ? CommonFunctional.GetSpriteByName("dinamite", "bomb") : CommonFunctional.GetSpriteByName("stone", "stone_" + type);
		item.gameObject.AddComponent<Animator>();
		ItemObject itemObject = item.gameObject.AddComponent<ItemObject>();
		itemObject.itemScript = item;
		itemObject.combinedMatch3 = !bomb;
		// Stone types whose name is also a MissionType, the colours and bomb, count toward that
		// mission; for other types ItemObject's missionType is left unchanged.
		MissionType missionType;
		if (Enum.TryParse(type.ToString(), out missionType))
		{
			itemObject.missionType = missionType;
		}
		item.gameObject.AddComponent<MoveItem>();
		item.gameObject.AddComponent<DragStone>();

		// The stone belongs to its square at once, even while it is still falling into it.
		square.item = item;
		item.staySquare = square;
		if (startPosition != square.Position)
		{
			itemObject.MoveItemStart(square);
		}
		return item;
	}

	// Уничтожает линии из 3+ камней и взорванные бомбы; true, если что-то уничтожено
	public bool CheckCombine()
	{
		List<Combine> combines = new List<Combine>();
		List<UniqueItemDescription> newItems = new List<UniqueItemDescription>();
		FindLines(true, combines, newItems);
		FindLines(false, combines, newItems);

		// Each swapped bomb adds its blast as one more combine.
		foreach (Item bombItem in listMovedBombItems)
		{
			Combine explosion = new Combine();
			explosion.AddItems(GetBombItems(bombItem));
			combines.Add(explosion);
		}
		listMovedBombItems.Clear();
		listMovedItems.Clear();

		// камень из двух линий уничтожается один раз
		List<Item> destroyItems = new List<Item>();
		// DeleteDefectItems is given the stones taken by earlier combines, then the combine's
		// remaining stones are added, so destroyItems ends up empty only when nothing is
		// destroyed.
		foreach (Combine combine in combines)
		{
			combine.DeleteDefectItems(destroyItems);
			destroyItems.AddRange(combine.GetItems());
		}
		foreach (Combine combine in combines)
		{
			combine.Destroy();
		}

		// New bombs are created only after the destruction, and only on squares left empty.
		foreach (UniqueItemDescription newItem in newItems)
		{
			Square square = newItem.GetSquare();
			if (square.item == null)
			{
				CreateItem(newItem.GetItemType(), square, square.Position);
			}
		}

		if (destroyItems.Count == 0)
		{
			return false;
		}

		// FillSquares runs before BoardChanged, so Update checks for new lines only after the
		// dropped stones land.
		FillSquares();
		GamePlay.Instance.BoardChanged();
		return true;
	}

	// Линии по рядам (horizontal) или по столбцам; линия из 4 оставляет ракету, из 5 и более - бомбу
	void FindLines(bool horizontal, List<Combine> combines, List<UniqueItemDescription> newItems)
	{
		int lines = horizontal ? maxRow : maxCol;
		int length = horizontal ? maxCol : maxRow;
		for (int line = 0; line < lines; line++)
		{
			List<Item> run = new List<Item>();
			// pos runs one past the end with a null item, so a run that reaches the edge is still
			// closed and counted.
			for (int pos = 0; pos <= length; pos++)
			{
				Item item = null;
				if (pos < length)
				{
					item = horizontal ? GetSquare(line, pos).item : GetSquare(pos, line).item;
				}
				// A bomb breaks a run just as an empty cell does.
				if (item != null && !item.gameObject.GetComponent<ItemObject>().combinedMatch3)
				{
					item = null;
				}

				if (item != null && run.Count > 0 && run[0].type == item.type)
				{
					run.Add(item);
					continue;
				}

				if (run.Count >= 3)
				{
					Combine combine = new Combine();
					combine.AddItems(run);
					combines.Add(combine);
					if (run.Count >= 4)
					{
						// The bonus goes on a swapped stone in the run if there is one, otherwise
						// on the run's first stone.
						Item place = run.Find(x => listMovedItems.Contains(x));
						if (place == null)
						{
							place = run[0];
						}
						// A horizontal run of four gives bombrow, a vertical run of four gives
						// bombcol, and any run of five or more gives a bomb.
						ItemType newType = run.Count >= 5 ? ItemType.bomb : (horizontal ? ItemType.bombrow : ItemType.bombcol);
						newItems.Add(new UniqueItemDescription(newType, place.staySquare));
					}
				}

				run = new List<Item>();
				if (item != null)
				{
					run.Add(item);
				}
			}
		}
	}

	// Бомба - квадрат 3x3, ракеты - свой ряд или столбец
	List<Item> GetBombItems(Item bombItem)
	{
		List<Item> items = new List<Item>();
		int row = bombItem.staySquare.row;
		int col = bombItem.staySquare.col;
		// All 49 squares are scanned. Only squares holding a stone are hit, and that includes the
		// bomb's own square.
		foreach (Square square in squares)
		{
			bool hit;
			if (bombItem.type == ItemType.bombrow)
			{
				hit = square.row == row;
			}
			else if (bombItem.type == ItemType.bombcol)
			{
				hit = square.col == col;
			}
			else
			{
				// A bomb at row 0, col 0 hits only the 2x2 corner that lies inside the board.
				hit = Mathf.Abs(square.row - row) <= 1 && Mathf.Abs(square.col - col) <= 1;
			}

			if (hit && square.item != null)
			{
				items.Add(square.item);
			}
		}
		return items;
	}

	// Блоки рядом с уничтоженным камнем разбиваются
	public void BreakBlocksNear(Square square)
	{
		// Only the four side neighbours count, not diagonals; neighbours off the board are null.
		Square[] near = { GetSquare(square.row + 1, square.col), GetSquare(square.row - 1, square.col), GetSquare(square.row, square.col - 1), GetSquare(square.row, square.col + 1) };
		foreach (Square block in near)
		{
			if (block != null && block.type == SquareType.Block)
			{
				SquareObject squareObject = block.squareObject.GetComponent<SquareObject>();
				squareObject.DestroyAction();
				GamePlay.Instance.AddMission(squareObject.missionType);
				// The square becomes Normal and gets a fresh plain square object; it stays empty
				// until FillSquares drops a stone into it.
				block.type = SquareType.Normal;
				CreateSquareObject(block);
			}
		}
	}

	// Камни падают вниз по столбцу, пустые клетки сверху заполняются новыми
	public void FillSquares()
	{
		for (int col = 0; col < maxCol; col++)
		{
			List<Square> column = new List<Square>();
			List<Item> stones = new List<Item>();
			// Block squares are left out, so a stone above a block can fall to a free square below
			// it.
			for (int row = 0; row < maxRow; row++)
			{
				Square square = GetSquare(row, col);
				if (square.type == SquareType.Normal)
				{
					column.Add(square);
					if (square.item != null)
					{
						stones.Add(square.item);
					}
				}
			}

			for (int i = 0; i < column.Count; i++)
			{
				if (i < stones.Count)
				{
					// The i-th stone from the bottom goes to the i-th free square, and a stone
					// already in place doesn't move.
					if (stones[i].staySquare != column[i])
					{
						// The old square is cleared before the move starts toward the new square.
						stones[i].staySquare.item = null;
						stones[i].gameObject.GetComponent<ItemObject>().MoveItemStart(column[i]);
					}
				}
				else
				{
					// New stones stack above the board. In a column with no blocks and 3 stones,
					// the 2 new stones start at rows 7 and 8 and fall to rows 3 and 4. Their
					// colours are fully random, so the refill can form lines for the next
					// CheckCombine.
					CreateItem(randomTypes[UnityEngine.Random.Range(0, randomTypes.Length)], column[i], new Vector3(col, maxRow + i - stones.Count, 0f));
				}
			}
		}
	}
}
