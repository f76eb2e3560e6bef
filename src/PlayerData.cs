/*
 * Serializable record of one player's currency, progress, purchases and settings, written and read
 * whole by UserDataManager through BinaryFormatter. GetAllStars works out the star total from the
 * per-level statistics each time it is called, without keeping a stored sum.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//Информация об игроке
[System.Serializable]
public class PlayerData
{
    //////////////////////////////////////////////////////////////////////////////////////////////////
    //	                                   Public                                                    //
    //////////////////////////////////////////////////////////////////////////////////////////////////	
    public int gold;
    public List<SmithTool> activeTools;
    public List<LevelStatistic> listLevels;
    public List<string> listItems; //Купленные бонусы
    public string mapGlobalLevel;
    public string mapLevel;
    public int numLevel;
    public string gameLevel;
    public bool hasPurchase;
    public SystemLanguage langName;
    public bool soundOn;
    public bool sfxOn;

    public bool teachModeOn;
    public List<int> teachLevelsComplete;

    public bool ratingAppWindow;

    /// <summary>
    /// Sets the starting state for a new player: 150 gold, first global map, sound and effects on,
    /// teaching mode on. BinaryFormatter restores fields without running constructors, so these
    /// defaults apply only to a player that was never loaded from a file.
    /// </summary>
    public PlayerData(SystemLanguage curLang)
    {
        activeTools = new List<SmithTool>();
        listLevels = new List<LevelStatistic>();
        listItems = new List<string>();
        gold = 150;
		langName = CommonFunctional.GetUserLanguage(curLang);
        mapGlobalLevel = "MapGlobal1";
        mapLevel = string.Empty;
        numLevel = 0;
        gameLevel = string.Empty;
        soundOn = true;
        sfxOn = true;

        teachModeOn = true;
        teachLevelsComplete = new List<int>();

        hasPurchase = false;
        ratingAppWindow = false;
    }

    /// <summary>
    /// Adds up stars over listLevels on every call. For example, levels with 3, 2 and 0 stars give
    /// 5, and an empty list gives 0.
    /// </summary>
    public int GetAllStars()
    {
        int stars = 0;
        foreach (LevelStatistic lvl in listLevels)
        {
            stars += lvl.stars;
        }
        return stars;
    }
}
