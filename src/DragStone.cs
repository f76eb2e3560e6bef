/*
 * Turns a swipe on a board stone into a one-step swap. Start takes the Item from the ItemObject on
 * the same object. OnDrag reduces the pointer delta to a single axis direction and passes it to
 * that Item's Swap. GamePlay's shared selectedItem and isBlockedInput decide whether the swipe is
 * acted on.
 */
using UnityEngine;
using UnityEngine.EventSystems; // Required when using Event data.

public class DragStone : MonoBehaviour, IDragHandler, IPointerDownHandler
{
	private Vector3 originalPanelLocalPosition;
	private RectTransform parentRectTransform;
	private Item curItem;

	private void Awake ()
	{
	}
	
	private void Start ()
	{
		ItemObject parentObj = gameObject.GetComponent<ItemObject>();
		if( parentObj)
		{
			curItem = parentObj.itemScript;
		}
	}

	public void OnDrag(PointerEventData data)
	{
		// Setting selectedItem before swapping means later drag events in the same gesture find
		// this item already selected and do nothing, so one swipe causes one swap.
		if( GamePlay.Instance.selectedItem != curItem && !GamePlay.Instance.isBlockedInput)
		{
			GamePlay.Instance.selectedItem = curItem;
			Vector2 dragDirection = data.delta;
			Vector2 moveToDirection = Vector2.zero;

			// The larger component wins and a tie goes vertical, e.g. delta (3, -5) gives down.
			if( Mathf.Abs(dragDirection.x) > Mathf.Abs(dragDirection.y)) {
				if(dragDirection.x > 0f)
				{
					moveToDirection = Vector2.right;
				}
				else
				{
					moveToDirection = -1 * Vector2.right;
				}
			} else {
				if(dragDirection.y > 0)
				{
					moveToDirection = Vector2.up;
				}else 
				{
					moveToDirection = -1 * Vector2.up;
				}
			}

			curItem.Swap(moveToDirection);
		}
	}

	private bool canMoveStone(Vector2 direction)
	{
		bool stateComeBack = true;

		return stateComeBack;
	}

	public void OnPointerDown(PointerEventData data)
	{
		if(GamePlay.Instance.selectedItem == curItem
		   && !GamePlay.Instance.isBlockedInput
		   && curItem.type != ItemType.bomb
		   && curItem.type != ItemType.bombcol
		   && curItem.type == ItemType.bombrow
		   )
		{
		}
	}

}
