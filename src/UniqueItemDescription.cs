using System.Xml.Serialization;

/// <summary>
/// Stores an item type together with grid coordinates, so the item can be matched to a square by
/// row and column.
/// </summary>
public class UniqueItemDescription
{
    ItemType type;

    int row;
    int col;

    public UniqueItemDescription(ItemType iType, int iRow, int iCol)
    {
        type = iType;
        row = iRow;
        col = iCol;
    }

    public UniqueItemDescription(ItemType iType, Square square)
    {
        type = iType;
        row = square.row;
        col = square.col;
    }

    public bool EqualPosition(Square square)
    {
        if (square.row == row && square.col == col)
            return true;
        return false;
    }

    public bool EqualPosition(UniqueItemDescription item)
    {
        // The same instance matches at once. Otherwise the other description's coordinates are
        // resolved to a Square through Map and then compared by row and column.
        if (item == this)
            return true;
        return EqualPosition(item.GetSquare());
    }

    //получить куб по координатам
    public Square GetSquare()
    {
        return Map.Instance.GetSquare(row, col);
    }

    public ItemType GetItemType()
    {
        return type;
    }

    public void SetItemType(ItemType newType)
    {
        type = newType;
    }
}
