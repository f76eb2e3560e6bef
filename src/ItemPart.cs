using UnityEngine;
using UnityEngine.UI;

public class ItemPart : MonoBehaviour {
	
	public Sprite partSprite;

	public bool partInGame;

	public int row {get;set;}
	public int col {get;set;}
	
	// Use this for initialization
	void Awake () {

		//row and col must be 0
		//задание пустых координат при создании
		row = 0;
		col = 0;
	}
	
	//----------------------------------------------------
	// сравнение координат части камня с указанными координатами
	// true - данная часть камня в квадрате с координатами row col
	public bool equalCoordinates(int itemRow, int itemCol)
	{

		if(itemRow==row && itemCol==col)
			return true;
		return false;
	}
	
	//----------------------------------------------------
	// сравнение координат части камня с квадратом
	// true - данная часть камня в квадрате
	public bool equalCoordinates(Square square)
	{

		if(square.row==row && square.col==col)
			return true;
		return false;

	}
	
	//----------------------------------------------------
	// проверка, есть ли даннча часть в квадрате или она в воздухе
	//true - часть камня над пустотой
	public bool zeroCoordinates()
	{
		if(row==0 && col==0)
			return true;
		return false;
	}

	//является ли данная часть камня частью камня нижнего ряда
	public bool isLowRow()
	{

		if(row==0)
			return true;
		return false;
	}

	//----------------------------------------------------
	// получение камня, в котором находится данная часть
	// возвращает объект "камень" в виде объекта "Item"
	// если камень не найден - возвращается null
	public Item getItemPartStone()
	{
		Square square = Map.Instance.GetSquare(row, col);

		Item item = square.item;

		return item; 
	}

	public void setCoordinates(int itemRow, int itemCol)
	{
		row=itemRow;
		col=itemCol;
	}
	
	//----------------------------------------------------
	// переприсвоение координат части камня
	// запись координат квадрата
	public void setCoordinates(Square square)
	{
		row=square.row;
		col=square.col;
	}

	//----------------------------------------------------
	// проакцивание сундука
	public void openPicture()
	{
		// получаю картинку сундука
		Image itemPartImage = gameObject.GetComponent<Image>();
		// если она не пустая - верну её цвет в норму
		if(itemPartImage!=null)
		{
			itemPartImage.color = new Color(255, 255, 255, 255);
		}
	}


	
}
