/*
 * Turns clicks and drags on a board item into selections and swaps. A click on an item next to the
 * already selected one, or a drag from the selected item beyond half a world unit, calls Swap on
 * this item with a direction vector. GamePlay.Instance holds the shared selection and input lock,
 * and in teach mode only the scripted item and direction are accepted. Clicking an already
 * selected bomb type triggers it through Map.
 */
using System;
using UnityEngine;

public class MoveItem : MonoBehaviour
{
	private Transform myTransform;

	private Vector3 destinationPosition;

	private float destinationDistance;

	[HideInInspector]
	public float moveSpeed;

	private Item curItem;

	/// <summary>
	/// World position recorded when the item was last selected; drags measure from it.
	/// </summary>
	private Vector3 position;

	private void Start()
	{
		destinationPosition = transform.position;
		// Requires an ItemObject on the same GameObject to reach the item logic.
		curItem = gameObject.GetComponent<ItemObject>().itemScript;
		position = transform.position;
	}

	public void OnSelect()
	{
		if (GamePlay.Instance.selectedItem != curItem && !GamePlay.Instance.isBlockedInput)
		{
			if (GamePlay.Instance.selectedItem != null)
			{
				int selectedCol = GamePlay.Instance.selectedItem.staySquare.col;
				int selectedRow = GamePlay.Instance.selectedItem.staySquare.row;
				int itemCol = curItem.staySquare.col;
				int itemRow = curItem.staySquare.row;
				// Adjacent means exactly one step along a row or a column; diagonal neighbours
				// fall through and simply change the selection.
				if ((Mathf.Abs(selectedCol - itemCol) == 1 && Mathf.Abs(selectedRow - itemRow) == 0) || (Mathf.Abs(selectedCol - itemCol) == 0 && Mathf.Abs(selectedRow - itemRow) == 1))
				{
					Vector2 direction = Vector2.zero;
					// The direction points from this item toward the selected one; for example,
					// selected row 4 and this item's row 3 give up.
					if (selectedRow - itemRow > 0)
					{
						direction = Vector2.up;
					}
					else if (selectedRow - itemRow < 0)
					{
						direction = -1f * Vector2.up;
					}
					else if (selectedCol - itemCol > 0)
					{
						direction = Vector2.right;
					}
					else if (selectedCol - itemCol < 0)
					{
						direction = -1f * Vector2.right;
					}
					// In teach mode, a swap that doesn't match the scripted item and direction is
					// ignored, and the selection stays unchanged.
					if (CommonFunctional.GetTeachModeStatus(true))
					{
						if (curItem != GamePlay.Instance.teachMode.mobileItem || direction != GamePlay.Instance.teachMode.itemMoveDirection)
						{
							return;
						}
					}
					curItem.Swap(direction);
					return;
				}
			}
			if (GamePlay.Instance.selectedItem != null)
			{
				GamePlay.Instance.selectedItem.UnSelectItem();
			}
			curItem.SelectItem();
			GamePlay.Instance.selectedItem = curItem;
			position = transform.position;
		}
		else if (GamePlay.Instance.selectedItem == curItem && !GamePlay.Instance.isBlockedInput && Map.Instance.listBombTypes.Contains(curItem.type))
		{
			Map.Instance.listMovedBombItems.Add(curItem);
			Map.Instance.CheckCombine();
			GamePlay.Instance.levelData.MoveIncrement();
			RedLine redLine = GamePlay.Instance.redLinesList.Find((RedLine obj) => obj.typeLine == 0);
			if (redLine)
			{
				redLine.ResizeLine(1f);
			}
		}
	}

	public void OnDrag()
	{
		if (GamePlay.Instance.selectedItem == curItem && !GamePlay.Instance.isBlockedInput)
		{
			Vector2 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			destinationPosition = worldPoint;
			// Nothing happens until the pointer is more than 0.5 units from the start on either
			// axis.
			if (Mathf.Abs(position.x - destinationPosition.x) > 0.5f || Mathf.Abs(position.y - destinationPosition.y) > 0.5f)
			{
				Vector2 direction = Vector2.zero;
				// The larger axis offset decides the direction; equal offsets count as vertical.
				if (Mathf.Abs(worldPoint.y - position.y) < Mathf.Abs(worldPoint.x - position.x))
				{
					if (position.x < worldPoint.x)
					{
						direction = Vector2.right;
					}
					else
					{
						direction = -1f * Vector2.right;
					}
				}
				else if (position.y < worldPoint.y)
				{
					direction = Vector2.up;
				}
				else
				{
					direction = -1f * Vector2.up;
				}
				if (CommonFunctional.GetTeachModeStatus(true))
				{
					if (curItem != GamePlay.Instance.teachMode.mobileItem || direction != GamePlay.Instance.teachMode.itemMoveDirection)
					{
						return;
					}
				}
				curItem.Swap(direction);
			}
		}
	}
}
