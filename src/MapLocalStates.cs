/*
 * Paints a local map from player progress. Start walks the objects tagged pointLevel and marks
 * each level that has a LevelStatistic as completed, with its stars. It also places a teaching
 * arrow on level1 for a player with no statistics and picks the point to highlight. Update then
 * animates that point once, on its first frame.
 */
using UnityEngine;

public class MapLocalStates : MonoBehaviour {
	/// <summary>
	/// These fields are set in Start and read by Update; existNextCurLvl is true when the map holds
	/// a point for the first level without statistics.
	/// </summary>
	private bool curLvlAnimated = false;
	private GameObject curLvlObject = null;
	private bool existNextCurLvl = false;

	void Start()
	{
		MapLevel mMapLevel = null;
		int curLvlNumber;
		
		int firstActiveLevel = ControlGame.Instance.playerData.numLevel;
		// The next level to play: with 4 completed entries this is 5.
		int lastStatLevel = ControlGame.Instance.playerData.listLevels.Count + 1;
		
		int stateStars = 0;
		int nLevelCount = 0;
		bool stateFind = false;
		LevelStatistic curLevelStatistic = null;

		GameObject[] pointLevels = GameObject.FindGameObjectsWithTag("pointLevel");
		foreach (GameObject point in pointLevels) {
			mMapLevel = point.GetComponent<MapLevel>();
			if(mMapLevel != null)
			{
				stateFind = false;
				stateStars = 0;
				curLvlNumber = mMapLevel.gameLevelNumber;
				if(curLvlNumber > 0)
				{
					if( curLvlNumber == lastStatLevel)
					{
						existNextCurLvl = true;
					}
					// Linear search; the first statistic whose level matches is used.
					foreach (LevelStatistic curLvl in ControlGame.Instance.playerData.listLevels) {
						if(curLvl.level == curLvlNumber)
						{
							curLevelStatistic = curLvl;
							stateFind = true;
							stateStars = curLevelStatistic.stars;
							break;
						}
						
					}
					
					if( stateFind)
					{
						Animator pointAnimator = point.GetComponent<Animator>();
						if( pointAnimator != null)
						{
							// Completed points stop animating, while points without statistics
							// keep their animator as it is in the scene.
							pointAnimator.enabled = false;
						}

						nLevelCount += 1;
						SetProgressGameObject(point, stateStars);
					}
				}
			}

			if(ControlGame.Instance.playerData.teachModeOn && point.name == "level1") {
				// The arrow appears only before any level has been completed, on the point whose
				// object name is level1.
				if( ControlGame.Instance.playerData.listLevels.Count == 0)
				{
					GameObject arrowObj = (GameObject)Instantiate(Resources.Load("Prefabs/UI_Elements/MapTeachModeArrow"));
					arrowObj.transform.SetParent(point.transform);
					arrowObj.transform.localPosition = new Vector3(-1 , 1);
					arrowObj.transform.Rotate(0 , 0 , 315);
				}
			}
		}

		// Highlight the next level if this map shows it, otherwise the level last chosen in player
		// data.
		if( existNextCurLvl)
		{
			curLvlNumber = lastStatLevel;
		}else
		{
			curLvlNumber = firstActiveLevel;
		}

		foreach (GameObject point in pointLevels) {
			mMapLevel = point.GetComponent<MapLevel>();
			if( mMapLevel != null)
			{
				if( mMapLevel.gameLevelNumber == curLvlNumber)
				{
					curLvlObject = point;
					break;
				}
			}
		}
	}
	
	void Update()
	{
		// The flag is set even when no point was found, so this block runs on the first frame
		// only.
		if( !curLvlAnimated)
		{
			if( curLvlObject != null)
			{
				Animator pointAnimator = curLvlObject.GetComponent<Animator>();
				if( pointAnimator != null)
				{
					// currentPoint starts only when the highlighted point is the next level; the
					// brightLight child is switched on in both cases.
					if( existNextCurLvl)
					{
						pointAnimator.enabled = true;
						pointAnimator.SetBool("currentPoint", true);		
					}
					
					SpriteRenderer[] spriteRenders = curLvlObject.GetComponentsInChildren<SpriteRenderer>();
					foreach (SpriteRenderer renderer in spriteRenders) {
						if(renderer.gameObject.name == "brightLight")
						{
							Animator pointAnimatorBright = renderer.gameObject.GetComponent<Animator>();
							pointAnimatorBright.enabled = true;
							pointAnimatorBright.SetBool("brightPoint", true);
							break;
						}
					}
				}
			}
			curLvlAnimated = true;
		}
	}
	
	private void SetProgressGameObject(GameObject lvlObject, int starCount)
	{
		// Shows a point as completed by toggling child sprites by object name; children with other
		// names are left untouched.
		SpriteRenderer[] spriteRenders = lvlObject.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer renderer in spriteRenders) {
			switch( renderer.gameObject.name)
			{
			case "pointShine":
				renderer.enabled = true;					
				break;
			case "iconDeactive":
				renderer.enabled = false;					
				break;
			case "iconActive":
				renderer.enabled = true;
				break;
			case "lineCircleShine":
				renderer.enabled = true;
				break;
			case "lineDirectShine":
				renderer.enabled = true;
				break;
			// Stars fill from the first: starCount 2 turns star1 and star2 gold and leaves star3
			// as it is.
			case "star1":
				if( starCount > 0)
				{
					renderer.sprite = CommonFunctional.GetSpriteByName("ui_sprites", "ui_star_gold");;
				}
				break;
			case "star2":
				if( starCount > 1)
				{
					renderer.sprite = CommonFunctional.GetSpriteByName("ui_sprites", "ui_star_gold");
				}
				break;
			case "star3":
				if( starCount > 2)
				{
					renderer.sprite = CommonFunctional.GetSpriteByName("ui_sprites", "ui_star_gold");
				}
				break;
			case "icon":
				renderer.enabled = true;
				break;
			case "lock":
				renderer.enabled = false;
				break;
			case "lineDirectShine1":
				renderer.enabled = true;
				break;
			case "lineDirectShine2":
				renderer.enabled = true;
				break;
			case "lineDirectShine3":
				renderer.enabled = true;
				break;
			case "lineDirectShine4":
				renderer.enabled = true;
				break;
			case "lineDirectShine5":
				renderer.enabled = true;
				break;
			case "lineDirectShine6":
				renderer.enabled = true;
				break;
			case "lineTriangleShine1":
				renderer.enabled = true;
				break;
			case "lineTriangleShine2":
				renderer.enabled = true;
				break;
			case "lineTriangleShine3":
				renderer.enabled = true;
				break;
			}
		}
		
	}

	public void SetAnimatedObjectProgress()
	{
	}	
}
