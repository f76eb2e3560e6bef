/*
 * A tool button on the game screen. It finds the player's SmithTool of the same toolType, shows
 * that tool's charge count and sets its Animator flag. When a drag ends over a stone, it destroys
 * that stone and spends a charge. GamePlay.ChargeTools adds charge through the same GetSmithTool,
 * GetRedLineObj, SetAnimatorStatus and VisualSetChargeCount calls used here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Инструмент на игровом экране: заряжается от уничтоженных камней, заряженный перетаскивается на камень
public class DragTool : MonoBehaviour, IEndDragHandler
{
	public ToolType toolType;

	/// <summary>
	/// Returns the first active tool of this toolType in the player data, or null when the player
	/// has none; both callers then do nothing for this button.
	/// </summary>
	public SmithTool GetSmithTool()
	{
		foreach (SmithTool smithTool in ControlGame.Instance.playerData.activeTools)
		{
			if (smithTool.toolType == toolType)
			{
				return smithTool;
			}
		}
		return null;
	}

	public void SetAnimatorStatus(string name, bool value)
	{
		Animator animator = gameObject.GetComponent<Animator>();
		if (animator != null)
		{
			animator.SetBool(name, value);
		}
	}

	public void VisualSetChargeCount()
	{
		SmithTool smithTool = GetSmithTool();
		// The count stays unchanged when the tool isn't owned or the button has no Text child.
		Text countText = gameObject.GetComponentInChildren<Text>();
		if (smithTool != null && countText != null)
		{
			countText.text = smithTool.GetCountCharge().ToString();
		}
	}

	public RedLine GetRedLineObj()
	{
		return gameObject.GetComponentInChildren<RedLine>();
	}

	// Инструмент отпущен над камнем: камень уничтожается, заряд тратится
	public void OnEndDrag(PointerEventData data)
	{
		SmithTool smithTool = GetSmithTool();
		if (smithTool == null || !smithTool.ToolCharged() || GamePlay.Instance.isBlockedInput)
		{
			return;
		}

		// The pointer's world point is taken relative to the board object's position, and squares
		// sit at (col, row), so y rounds to the row and x to the column: an offset of (2.4, 4.6)
		// picks row 5, col 2.
		Vector3 point = Camera.main.ScreenToWorldPoint(data.position) - GamePlay.Instance.transform.position;
		Square square = Map.Instance.GetSquare(Mathf.RoundToInt(point.y), Mathf.RoundToInt(point.x));
		// GetSquare returns null outside the 7x7 board, so a drop off the board or on an empty
		// square spends nothing.
		if (square == null || square.item == null)
		{
			return;
		}

		// DestroyStone charges tools for the destroyed stone through Item.Destroy, possibly this
		// one too, before ActivateTool spends the charge; the line, animator and count are
		// refreshed afterwards from the final state.
		GamePlay.Instance.DestroyStone(square.item);
		smithTool.ActivateTool();
		GetRedLineObj().ReloadLine();
		SetAnimatorStatus("Active", smithTool.ToolCharged());
		VisualSetChargeCount();
	}
}
