/*
 * Sets up the task panel when a level starts. It loads the current level's data and keeps only the
 * child panel whose name number matches the level's game type, then adjusts that panel and the
 * buttons beneath this object by type. Balance levels fill mission slots with amounts and icons,
 * open-picture levels hide the buy-stars button, and make-item levels check a star gate every 19th
 * level.
 */
using UnityEngine;
using UnityEngine.UI;



public class TaskLevel : MonoBehaviour {

	LevelData levelData;

	// Use this for initialization
	void Start () {
		levelData = new LevelData();
		levelData.LoadDataFromLocal(ControlGame.Instance.playerData.numLevel, true);

		GameObject newTaskPanel = null;
		UIText[] mResArray= gameObject.GetComponentsInChildren<UIText>();
		foreach (UIText res in mResArray)
		{
			if (res.keyString == "task"){
				// Panel names are read as "PanelType" plus the GameType number, e.g. "PanelType 2"
				// becomes 2; int.Parse throws if any other text remains.
				string typeString = res.transform.parent.gameObject.name.Replace("PanelType", string.Empty).Trim();
				Debug.Log("typeString: " + typeString);
				int typeInt = int.Parse(typeString);
				GameType taskType = (GameType)typeInt;
				if (levelData.type != taskType){
					res.transform.parent.gameObject.SetActive(false);
				}
				else {
					// If several panels match, the last one found is kept; if none match, it stays
					// null and every branch below is skipped.
					newTaskPanel = res.transform.parent.gameObject;
				}
			}
		}

		if (levelData.type == GameType.balance && newTaskPanel != null) { //balance
			Sprite spriteMission = null;
			if (levelData.mode == GameLimit.TimeLimit) { //sun
				spriteMission = CommonFunctional.GetSpriteMission(MissionType.sunDial);
			}
			
			Button[] mResArray1= gameObject.GetComponentsInChildren<Button>();
			foreach (Button res in mResArray1){
				if (res.name == "Button_BuyStars"){
					res.gameObject.SetActive(false);
					break;
				}
			}
			MissionInfo[] missions1 = newTaskPanel.GetComponentsInChildren<MissionInfo>();
			if (missions1.Length > 0) {
				// Requests are consumed from the last one backwards. With 3 requests and 4 slots,
				// slot 1 gets request 2, slot 2 gets request 1, slot 3 gets request 0, and slot 4
				// is hidden.
				int n = levelData.requestMissions.Count - 1;

				MissionInfo[] missions = new MissionInfo[missions1.Length];
				foreach (MissionInfo missionInfo in missions1) {
					// The slot position comes from the parent name "ImageTaskN". Numbers outside 1
					// to the slot count are ignored, leaving that array entry empty.
					int indexMission = System.Convert.ToInt32(missionInfo.transform.parent.name.Replace("ImageTask", string.Empty));
					if (indexMission > 0 && indexMission <= missions.Length) {
						missions[indexMission - 1] = missionInfo;
					}
				}

				foreach (MissionInfo missionInfo in missions) {
					if (n > -1) {
						Text mis = missionInfo.gameObject.GetComponent<Text>();
						if (mis != null) {
							mis.text = levelData.requestMissions[n].amount.ToString();
							CommonFunctional.SetImageNumber(missionInfo.gameObject, levelData.requestMissions[n].amount.ToString(), "ui_sprites3", "Image");
						}
						Image imgMission = missionInfo.gameObject.transform.parent.gameObject.GetComponent<Image>();
						if (imgMission != null){
							imgMission.sprite = CommonFunctional.GetSpriteMission(levelData.requestMissions[n].type);
							imgMission.preserveAspect = true;
						} 
					}
					else {
						missionInfo.gameObject.transform.parent.gameObject.SetActive(false);
					}
					n--;
				}
			}
		}
		else if (levelData.type == GameType.openPic && newTaskPanel != null) {
			Button[] bt= gameObject.GetComponentsInChildren<Button>();
			foreach (Button b in bt){
				if (b.name == "Button_BuyStars"){
					b.gameObject.SetActive(false);
					break;
				}
			}
		}
		else if (levelData.type == GameType.makeItem && newTaskPanel != null) {
			// Every 19th level is a gate that needs enough stars from the levels before it.
			if (ControlGame.Instance.playerData.numLevel % 19 == 0){
				int countStars = levelData.countStarsOpenLevel;
				int openStars = 0;
				// Sums the stars of the 19 preceding entries. For level 38 that is listLevels[19]
				// through [37], and indices past the list count add nothing.
				int indexBeginLvl = ControlGame.Instance.playerData.numLevel - 19;
				Debug.Log("indexBeginLvl=" + (indexBeginLvl) + "; openLvl=" + ControlGame.Instance.playerData.numLevel);
				for (int i = indexBeginLvl; i < ControlGame.Instance.playerData.numLevel; i++) {
					if (i < ControlGame.Instance.playerData.listLevels.Count){
						LevelStatistic lvlStat = ControlGame.Instance.playerData.listLevels[i];
						openStars += lvlStat.stars;
					}
				}
				Debug.Log("all stars: " + openStars);
				// The gate is met, so the panel looks like a normal make-item level: the star
				// image and buy-stars button are hidden.
				if (openStars >= countStars) {
					MissionInfo misInfo = newTaskPanel.GetComponentInChildren<MissionInfo>();
					Image imgStar = misInfo.gameObject.GetComponent<Image>();
					if (imgStar != null){
						imgStar.gameObject.SetActive(false);
					}
					Button[] bt= gameObject.GetComponentsInChildren<Button>();
					foreach (Button b in bt){
						if (b.name == "Button_BuyStars"){
							b.gameObject.SetActive(false);
							break;
						}
					}
				}
				else {
					// The gate is not met, so the play button is hidden and each "pointLevel"
					// object named "Item" is given the required star count.
					Button[] bt= gameObject.GetComponentsInChildren<Button>();
					foreach (Button b in bt){
						if (b.name == "ButtonPlay_Task"){
							b.gameObject.SetActive(false);
							break;
						}
					}
					GameObject[] listPoints = GameObject.FindGameObjectsWithTag("pointLevel");
					foreach (GameObject item in listPoints)
					{
						if (item.name == "Item"){
							MapLevel map = item.GetComponent<MapLevel>();
							map.starsAmount = countStars; 
						}
					}
				}
			}
			else {
				// Levels that are not gates need no stars, so the star image and buy-stars button
				// are hidden.
				MissionInfo misInfo = newTaskPanel.GetComponentInChildren<MissionInfo>();
				Image imgStar = misInfo.gameObject.GetComponent<Image>();
				if (imgStar != null){
					imgStar.gameObject.SetActive(false);
				}
				Button[] bt= gameObject.GetComponentsInChildren<Button>();
				foreach (Button b in bt){
					if (b.name == "Button_BuyStars"){
						b.gameObject.SetActive(false);
						break;
					}
				}
			}
		}
	}
}
