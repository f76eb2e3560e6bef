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

	private Vector3 position;

	private void Start()
	{
		this.destinationPosition = base.transform.position;
		this.curItem = base.gameObject.GetComponent<ItemObject>().itemScript;
		this.position = base.transform.position;
	}

	public void OnSelect()
	{
		if (GamePlay.Instance.selectedItem != this.curItem && !GamePlay.Instance.isBlockedInput)
		{
			if (GamePlay.Instance.selectedItem != null)
			{
				int col = GamePlay.Instance.selectedItem.staySquare.col;
				int row = GamePlay.Instance.selectedItem.staySquare.row;
				int col2 = this.curItem.staySquare.col;
				int row2 = this.curItem.staySquare.row;
				if ((Mathf.Abs(col - col2) == 1 && Mathf.Abs(row - row2) == 0) || (Mathf.Abs(col - col2) == 0 && Mathf.Abs(row - row2) == 1))
				{
					Vector2 zero = Vector2.zero;
					if (row - row2 > 0)
					{
						zero = Vector2.up;
					}
					else if (row - row2 < 0)
					{
						zero = -1f * Vector2.up;
					}
					else if (col - col2 > 0)
					{
						zero = Vector2.right;
					}
					else if (col - col2 < 0)
					{
						zero = -1f * Vector2.right;
					}
					if (CommonFunctional.GetTeachModeStatus(true))
					{
						if (this.curItem != GamePlay.Instance.teachMode.mobileItem || !(zero == GamePlay.Instance.teachMode.itemMoveDirection))
						{
							return;
						}
					}
					this.curItem.Swap(zero);
					return;
				}
			}
			if (GamePlay.Instance.selectedItem != null)
			{
				GamePlay.Instance.selectedItem.UnSelectItem();
			}
			this.curItem.SelectItem();
			GamePlay.Instance.selectedItem = this.curItem;
			this.position = base.transform.position;
		}
		else if (GamePlay.Instance.selectedItem == this.curItem && !GamePlay.Instance.isBlockedInput && Map.Instance.listBombTypes.Contains(this.curItem.type))
		{
			Map.Instance.listMovedBombItems.Add(this.curItem);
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
		if (GamePlay.Instance.selectedItem == this.curItem && !GamePlay.Instance.isBlockedInput)
		{
			Vector2 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			this.destinationPosition = vector;
			if (Mathf.Abs(this.position.x - this.destinationPosition.x) > 0.5f || Mathf.Abs(this.position.y - this.destinationPosition.y) > 0.5f)
			{
				Vector2 zero = Vector2.zero;
				if (Mathf.Abs(vector.y - this.position.y) < Mathf.Abs(vector.x - this.position.x))
				{
					if (this.position.x < vector.x)
					{
						zero = Vector2.right;
					}
					else
					{
						zero = -1f * Vector2.right;
					}
				}
				else if (this.position.y < vector.y)
				{
					zero = Vector2.up;
				}
				else
				{
					zero = -1f * Vector2.up;
				}
				if (CommonFunctional.GetTeachModeStatus(true))
				{
					if (this.curItem != GamePlay.Instance.teachMode.mobileItem || !(zero == GamePlay.Instance.teachMode.itemMoveDirection))
					{
						return;
					}
				}
				this.curItem.Swap(zero);
			}
		}
	}
}
