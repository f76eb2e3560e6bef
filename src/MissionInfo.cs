/*
 * Writes one counter into the UI Text on the same object, reading goal progress, gold, level
 * number, score, moves or time from the GamePlay and ControlGame singletons. The inspector fields
 * pick the source, and printAmount can append a slash and a maximum from getEndValue. Awake caches
 * the Text, so printAmount must not run before it.
 */
using UnityEngine;
using System;

public class MissionInfo : MonoBehaviour {

    public MissionType typeMission;

    /// <summary>
    /// Assigned by other code; printAmount reads it whenever isMission is true, so it must be set
    /// before that call.
    /// </summary>
    [HideInInspector]
    public Mission curMission;
    public bool inverseCount = false;
    UnityEngine.UI.Text curText;

    public bool isMission = true;
    public string langKeyHeader = string.Empty;

    public bool needEndValue = true;

    void Awake () {
        curText = gameObject.GetComponent<UnityEngine.UI.Text>();
    }

    public void printAmount () 
	{
        int entityValue = 0;
        string txtHeader = string.Empty;

		// The order of the checks decides the source: mission progress first, then the gold,
		// goldLevel, levelNumber and levelScore keys, then the target of a non-default
		// typeMission, and last moves or time, by the level's limit mode.
		if (isMission) 
		{
            if (inverseCount)
            {
                Mission m = GamePlay.Instance.levelData.GetMission(typeMission);
                if (m != null)
                {
                    // Counts down: a target of 30 with 12 done shows 18, while 35 done gives -5,
                    // which is clamped to 0. If the level has no such mission the value stays 0.
                    entityValue = m.amount - curMission.amount;
                    if (entityValue < 0)
                    {
                        entityValue = 0;
                    }
                }
            }
            else
            {
                entityValue = curMission.amount;
            }
        }
        else if (langKeyHeader == "gold")
        {
            entityValue = ControlGame.Instance.playerData.gold;
        }
        else if (langKeyHeader == "goldLevel")
        {
            entityValue = GamePlay.Instance.curLevelGold;
        }
        else if (langKeyHeader == "levelNumber")
        {            
            entityValue = GamePlay.Instance.currentLevel;
            txtHeader = "" + getKey();
        }
        else if (langKeyHeader == "levelScore")
        {            
            entityValue = GamePlay.Instance.curLevelScore;
        }
        else if (typeMission != default(MissionType))
        {   
            Mission m = GamePlay.Instance.levelData.GetMission(typeMission);
            if (m != null)
            {
                entityValue = m.amount;
            }
        }
        else if (GamePlay.Instance.levelData.mode == GameLimit.MoveLimit)
        {
            entityValue = GamePlay.Instance.levelData.limitAmount;
        }
        else
        {
            // The cast truncates, so 12.9 seconds shows as 12.
            entityValue = (int)GamePlay.Instance.gameOverTime;
        }            

        curText.text = txtHeader + entityValue;

        if (needEndValue)
        {

            int endValue = getEndValue();

            // Caps the display at the maximum: 12 of 10 prints 10/10, while 7 of 10 appends to the
            // text already set and gives 7/10.
            if (entityValue > endValue)
            {
                curText.text = txtHeader + endValue + "/" + endValue;
            }
            else
            {
                curText.text = curText.text + "/" + endValue;
            }
        }
	}

    /// <summary>
    /// The maximum is the mission target (0 if the mission is absent), allAmount in move mode, or
    /// allAmount plus the TimeBeginOffset setting otherwise, e.g. 60 + 5 = 65.
    /// </summary>
    private int getEndValue()
    {
        int num = 0;
        if (isMission)
        {
            Mission m = GamePlay.Instance.levelData.GetMission(typeMission);
            if (m != null)
            {
                num = m.amount;
            }
        }
        else if (GamePlay.Instance.levelData.mode == GameLimit.MoveLimit)
        {
            num = GamePlay.Instance.levelData.allAmount;
        }
        else
        {
            int timeBeginOffset = ControlGame.Instance.configDataManager.GetParameterInt("TimeBeginOffset");
            num = GamePlay.Instance.levelData.allAmount + timeBeginOffset;
        }

        return num;
    }

    /// <summary>
    /// A key containing Move yields Move: or Time: by the level mode, a key containing levelNumber
    /// yields the localized level text, and any other key yields an empty prefix.
    /// </summary>
    private string getKey()
    {
        string key = string.Empty;

        if (this.langKeyHeader.Length > 0)
        {
            if (this.langKeyHeader.IndexOf("Move") > -1)
            {
                if (GamePlay.Instance.levelData.mode == GameLimit.MoveLimit)
                {
                    key = "Move: ";
                }
                else
                {
                    key = "Time: ";
                }
            }
            else if (this.langKeyHeader.IndexOf("levelNumber") > -1)
            {
                key = ControlGame.Instance.languageText.GetText("level");
            }
        }
        
        return key;
    }
}
