using UnityEngine;

// Клетка игрового поля
public class Square
{
	public int row;
	public int col;
	public SquareType type = SquareType.Normal;
	public Item item;	// камень в клетке
	public GameObject squareObject;

	public Square(int row, int col)
	{
		this.row = row;
		this.col = col;
	}

	// Позиция относительно поля
	public Vector3 Position
	{
		get { return new Vector3(col, row, 0f); }
	}
}
