using UnityEngine;

public class RedLine : MonoBehaviour {
	/// <summary>
	/// Drives a UI bar whose height tracks moves, score or tool charge. ActivateSizeMove must run
	/// first, because it sets the full height and the per-step size that the other methods use.
	/// </summary>
	[HideInInspector]
	public bool activated;

	[Tooltip("Тип линии: 0- уменьшается, 1-набирается, 2-заряд инструмента")]
	public int typeLine; 



	RectTransform rectTransform;
	float height=0;
	float sizeMove=1;

	// Use this for initialization
	void Awake () {

		rectTransform = gameObject.GetComponent<RectTransform>();
	}

	public void ActivateSizeMove()
	{
		
		RectTransform rt = gameObject.GetComponent<RectTransform>();
		if(rt!=null)
		{
			if(typeLine==0)
				height = rt.sizeDelta.y;
			else
			{
				RectTransform parentRect = rt.parent as RectTransform;
				// Lines that fill up take their full height from the parent's rect, not from their
				// own current size.
				height = parentRect.rect.height;
			}
			
			// With a height of 300 and limitAmount 20, each move shrinks the bar by 15.
			sizeMove = height / GetSourceValue();
		}
		activated = true;
	}

	//типо источника числа для расчёта длины на один ход, накопленного опыта или същих опытных ударов
	float GetSourceValue()
	{
		float value = 1;
		if(typeLine==0)
		{
			value = GamePlay.Instance.levelData.limitAmount;
		}
		else if(typeLine==1)
		{
			value = GamePlay.Instance.levelData.listStars[2];
		}
		else
		{
			value = 100;
		}

		// A zero source value becomes 1 so the division above cannot divide by zero.
		if(value==0)
			value=1;

		return value;
	}
	
	public void ResizeLine(float multiplyValue = 1)
	{
		if(typeLine==0)
		{
			if(rectTransform.sizeDelta.y>0)
				rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, rectTransform.sizeDelta.y-sizeMove);
		}
		else
		{
			// While below full height, the bar grows by one step times the multiplier. At or above
			// full height, it is set to exactly the full height.
			if(height>rectTransform.sizeDelta.y)
				rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, rectTransform.sizeDelta.y+sizeMove*multiplyValue);
			else
				rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);
		}
	}

	public void ReloadLine()
	{
		if(typeLine==0)
		{
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);
		}
		else
		{
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 0);
		}
	}

	public float GetCurrentSize()
	{
		return rectTransform.sizeDelta.y;
	}

	public float GetOffsetForMoves(int moves)
	{
		return sizeMove * moves;
	}

	/// <summary>
	/// Returns true when the bar is at its starting state: empty for filling lines, full for the
	/// shrinking line.
	/// </summary>
	public bool StateZero()
	{
		if(typeLine > 0)//увеличение
		{
			if(rectTransform.sizeDelta.y == 0)
				return true;
		}
		else//уменьшение
		{
			if(rectTransform.sizeDelta.y == height)
				return true;
		}
		return false;
	}
}
