/*
 * Stores a block's row, column and square type on a Unity object.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class OpenedBlockInfo : MonoBehaviour {

    public int row;
    public int col;
    public SquareType squareType;

}
