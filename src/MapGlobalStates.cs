/*
 * Sets up the world map when its scene starts. It may open an item window or a one-time rating
 * dialog depending on the player's level count, then unlocks level points. Points whose item code
 * the player owns show as active, and the single point after the last owned item opens as the next
 * playable one. With the tutorial on and no levels played, an arrow marks Item1.
 */
using UnityEngine;

public class MapGlobalStates : MonoBehaviour {
	void Start () {

        Debug.Log("count lvl: " + ControlGame.Instance.playerData.listLevels.Count);
        Debug.Log(ControlGame.Instance.configDataManager.parameterItemString);
        // A count that is a multiple of 19, including 0, loads the item window when the config has
        // an item parameter. The rating dialog can load only when that branch is skipped.
        if (ControlGame.Instance.playerData.listLevels.Count % 19 == 0 
            && ControlGame.Instance.configDataManager.parameterItemString != null)
        {
            Debug.Log("item: " + ControlGame.Instance.configDataManager.parameterItemString.GetValue());
            Application.LoadLevelAdditive("CreatedItemWindow");
        }
        else if (!ControlGame.Instance.playerData.ratingAppWindow && ControlGame.Instance.playerData.listLevels.Count > 20)
        {            
            Application.LoadLevelAdditive("DialogRatingApplication");
            // The flag is saved at once, so the dialog opens only once.
            ControlGame.Instance.userDataManager.playerData.ratingAppWindow = true;
            ControlGame.Instance.userDataManager.Save();

        }

       
        int count = ControlGame.Instance.playerData.listItems.Count;
        int num = 0;
        if (count > 0)
        {
            string codeItem = ControlGame.Instance.playerData.listItems[count - 1];
            // FindIndex returns the first match of the last code, so num ends one past it. For
            // example, [A, B, C] gives 3 and unlocks Item4, [A, B, A] gives 1 and Item2, and an
            // empty list gives 0 and Item1.
            num = ControlGame.Instance.playerData.listItems.FindIndex(
                delegate (string obj)
                {
                    return (obj == codeItem);
                }
            );
            if (num < 0) { num = 0; }
            else { num++; }
        }
        
        MapLevel itemMap = null;
        GameObject[] allGameObjects = GameObject.FindGameObjectsWithTag("pointLevel");
        foreach (GameObject item in allGameObjects)
        {
            itemMap = item.GetComponent<MapLevel>();
            if (itemMap != null)
            {
                if (ControlGame.Instance.playerData.listItems.Contains(itemMap.itemNameCode))
                {
                    SpriteRenderer[] imgs = item.GetComponentsInChildren<SpriteRenderer>();
                    foreach (SpriteRenderer img in imgs)
                    {
                        if (img.name == "IconActive")
                        {
                            img.enabled = true;
                        }
                        else if (img.name == "Lock")
                        {
                            img.enabled = false;
                        }
                    }

                    itemMap.SetItemAvailable();
                }
                else
                {
                    // Point names must be Item followed by a number, because Convert.ToInt32
                    // throws otherwise.
                    int number = System.Convert.ToInt32(item.name.Replace("Item", string.Empty));
                    // Only the point numbered one above num opens, showing the inactive icon
                    // without the lock; other points are left unchanged.
                    if (number - 1 == num) {
                        itemMap.SetItemAvailable();

                        SpriteRenderer[] imgs = item.GetComponentsInChildren<SpriteRenderer>();
                        foreach (SpriteRenderer img in imgs)
                        {
                            if (img.name == "IconActive")
                            {
                                img.enabled = false;
                            }
                            else if (img.name == "IconDeactive")
                            {
                                img.enabled = true;
                            }
                            else if (img.name == "Lock")
                            {
                                img.enabled = false;
                            }
                        }
                    }
                }
            }

            //TEACH MODE
            if (ControlGame.Instance.playerData.teachModeOn 
                && item.name == "Item1" && ControlGame.Instance.playerData.listLevels.Count == 0)
            {
                // Runs for every tagged point, even one without a MapLevel component.
                GameObject mapArrow = (GameObject)Instantiate(Resources.Load("Prefabs/UI_Elements/" + "MapTeachModeArrow"));
                mapArrow.transform.SetParent(item.transform);
                mapArrow.transform.localPosition = new Vector3(-1.5f, 0f);
            }
        }
    }
}
