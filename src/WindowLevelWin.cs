/*
 * Builds the level-won window: each MissionInfo on a textMission object prints its amount, then a
 * coroutine reveals the window's stars in order.
 */
using UnityEngine;
using System.Collections;

public class WindowLevelWin : MonoBehaviour {
	void Start () {
		GameObject[] infos = GameObject.FindGameObjectsWithTag("textMission");
		foreach (GameObject info in infos) {
			MissionInfo obj = info.GetComponent<MissionInfo>();
			if(obj != null)
			{
				obj.printAmount();
			}
		}
		StartCoroutine( OnStars());

	}
	
	public IEnumerator OnStars()
	{
		StarObject[] listStars = gameObject.GetComponentsInChildren<StarObject>();

		StarObject[] listSortStars = new StarObject[listStars.Length];

		foreach (StarObject starObj in listStars) {
			// Order comes from the name suffix: ImageStar2 goes to slot 1, and a number outside 1
			// to the star count is dropped.
			int indexSort = System.Convert.ToInt32(starObj.name.Replace("ImageStar", string.Empty));
			if(indexSort > 0 && indexSort <= listStars.Length)
			{
				listSortStars[indexSort - 1] = starObj;
			}
		}
		// Each star copies the score of the game star with the same starNumber, then waits half a
		// second, so three stars appear at 0.5, 1.0 and 1.5 seconds.
		foreach (StarObject starObj in listSortStars) {
			foreach (StarObject gamePoleStar in GamePlay.Instance.listStars) {
				if(gamePoleStar.starNumber == starObj.starNumber)
				{
					starObj.score = gamePoleStar.score;
					break;
				}
			}

			yield return new WaitForSeconds(0.5f);
			starObj.SetActiveStar(GamePlay.Instance.curLevelScore);
		}

	}
}
