/*
 * A stone's data, linked both ways to its Square and to the GameObject that draws it. Swaps go
 * through GamePlay, and Destroy applies the score, mission, tool charge and block breaking for a
 * destroyed stone.
 */
using UnityEngine;

// Камень на поле
public class Item
{
	public ItemType type;
	public Square staySquare;
	public GameObject gameObject;

	public Item(ItemType type)
	{
		this.type = type;
	}

	public void SelectItem()
	{
		gameObject.GetComponent<Animator>().SetBool("select", true);
	}

	public void UnSelectItem()
	{
		gameObject.GetComponent<Animator>().SetBool("select", false);
	}

	// Меняет камень с соседним в направлении direction (x - столбец, y - ряд)
	public void Swap(Vector2 direction)
	{
		// From row 2, col 3, a direction of (1, 0) targets row 2, col 4; an edge or an empty
		// target does nothing.
		Square square = Map.Instance.GetSquare(staySquare.row + (int)direction.y, staySquare.col + (int)direction.x);
		if (square != null && square.item != null)
		{
			GamePlay.Instance.SwapItems(this, square.item);
		}
	}

	// Уничтожение камня: частицы, очки, миссия, заряд инструментов и соседние блоки
	public void Destroy()
	{
		// A stone whose object is already destroyed returns here, so a stone hit twice scores
		// once.
		if (!gameObject)
		{
			return;
		}

		ItemObject itemObject = gameObject.GetComponent<ItemObject>();
		itemObject.DestroyParticles();

		// Every destroyed stone is worth a flat 10 points.
		GamePlay.Instance.curLevelScore += 10;
		GamePlay.Instance.AddMission(itemObject.missionType);
		GamePlay.Instance.ChargeTools(type);
		Map.Instance.BreakBlocksNear(staySquare);
	}

	public void DestroyGameObject()
	{
		Object.Destroy(gameObject);
		// The square is cleared only if it still points to this stone, since another stone may
		// already have moved in.
		if (staySquare.item == this)
		{
			staySquare.item = null;
		}
		if (GamePlay.Instance.selectedItem == this)
		{
			GamePlay.Instance.selectedItem = null;
		}
	}

	override public string ToString()
	{
		return type + "(" + staySquare.row + "," + staySquare.col + ")";
	}
}
