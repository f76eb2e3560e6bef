/*
 * Works out how many stars the player still lacks for the item point and prices buying them. The
 * total comes from the MapLevel on the pointLevel object named Item, less the stars recorded for
 * the last 19 levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowsBuyStars : MonoBehaviour {

	void Awake () {
		int sumPossibleStars = 0;

		int sumCollectedStar = 0;

		GameObject[] pointLevels = GameObject.FindGameObjectsWithTag("pointLevel");
		foreach (GameObject point in pointLevels) {
			if(point.name == "Item")
			{
				MapLevel mMapLevel = point.GetComponent<MapLevel>();
				sumPossibleStars = mMapLevel.starsAmount;
				break;
			}
		}

		int offset = ControlGame.Instance.playerData.numLevel - 19; //входим в окно на уровне 20, проверяем 19 пройденных
		// With numLevel 20 this sums listLevels[1] to listLevels[19], skipping indices not yet
		// recorded.
		for (int i = offset; i < ControlGame.Instance.playerData.numLevel; i++) {
			
			if( i < ControlGame.Instance.playerData.listLevels.Count)
			{
				LevelStatistic levBuff = ControlGame.Instance.playerData.listLevels[i];
				sumCollectedStar += levBuff.stars;
			}
		}

		// E.g. 50 possible and 42 collected leaves 8, priced at 8 times the per-star price from
		// config; the text shows the result even when it is zero or negative.
		sumPossibleStars -= sumCollectedStar;
		
		if( sumPossibleStars > 0)
		{
			ShopArticleParams shopParm = gameObject.GetComponentInChildren<ShopArticleParams>();
			if( shopParm != null)
			{
				int storePrice = ControlGame.Instance.configDataManager.GetParameterInt(shopParm.storeSKU);
				shopParm.storeSKUprice = string.Empty + (sumPossibleStars * storePrice);
				shopParm.countGoods = sumPossibleStars;
			}
		}

		GameObject[] textMesh = GameObject.FindGameObjectsWithTag("UIText");
		foreach (GameObject objText in textMesh) {
			if( objText.name.IndexOf("TextStarsCount") > -1)
			{
				Text infoText = objText.GetComponent<Text>();
				if(infoText!= null)
				{
					infoText.text = sumPossibleStars.ToString();
				}
			}
		}
	}

}
