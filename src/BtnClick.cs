/*
 * Handles every UI button click in the game, choosing an action from the button's BtnType and, for
 * some types, from its GameObject name. Purchase cases read price and quantity from a
 * ShopArticleParams on the same object. They check the price against the player's gold, apply the
 * goods, deduct the gold and save. Dialogs open as additively loaded scenes and close through
 * CloseWindow, which destroys them by name. The plus case stores the clicked slot in
 * configDataManager.parameterGO, and a later buy_charges click reads it back, so the two clicks
 * must happen in that order.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using OnePF;

/// <summary>
/// Attach to a button and set btnType in the Inspector; wire the button's click event to Clicked.
/// </summary>
public class BtnClick : MonoBehaviour
{
    public BtnType btnType;

    /// <summary>
    /// Every click is logged and plays a click sound before the switch, including the close type,
    /// which does nothing more.
    /// </summary>
    public void Clicked()
    {
        Debug.Log(gameObject.name + " click: " + btnType);

        SoundEffect.Instance.PlaySoundRandom(SoundEffect.Click);

        switch (btnType)
        {
            case BtnType.shop:

                // Analytics is optional: when the object is missing, the screen view is not
                // logged, but the shop still opens.
                if (ControlGame.Instance.googleAnalytics != null)
                {
                    string gaStoreID = "ShopView";
                    ControlGame.Instance.googleAnalytics.LogScreen(gaStoreID);

                    Debug.Log(gaStoreID);
                }

                Application.LoadLevelAdditive("Shop");
                break;

            case BtnType.store_purchase:
                ShopArticleParams shopArticle = gameObject.GetComponent<ShopArticleParams>();
                // The purchase runs only for articles marked as store goods and uses their SKU
                // with an empty payload; the result is not handled here.
                if (shopArticle != null && shopArticle.storeGoods)
                {
                    OpenIAB.purchaseProduct(shopArticle.storeSKU, string.Empty);
                }
                break;

            case BtnType.buy_moves:

                ShopArticleParams param1 = gameObject.GetComponent<ShopArticleParams>();

                // The SKU doubles as the article kind, so a moves button whose article has any
                // other SKU does nothing.
                if (param1 != null && param1.storeSKU == "MoveAmount")
                {
                    int gps = Convert.ToInt32(param1.storeSKUprice);                    

                    // A price higher than current gold opens the not-enough-gold dialog, and the
                    // break leaves the whole switch, so nothing is bought.
                    if (gps > ControlGame.Instance.userDataManager.playerData.gold)
                    {
                        Application.LoadLevelAdditive("DialogNotGold");
                        break;
                    }

                    GameObject gameController = GameObject.FindGameObjectWithTag("GameController");

                    // Gold is deducted only inside these checks, so if no GameController-tagged
                    // object with a GamePlay exists, the click does nothing after the price check.
                    if (gameController != null)
                    {
                        GamePlay gamePlayInstance = gameController.GetComponent<GamePlay>();

                        if (gamePlayInstance != null)
                        {
                            if (ControlGame.Instance.googleAnalytics != null)
                            {
                                string gaStoreID = "Buy" + gamePlayInstance.currentLevel + "moves";

                                ControlGame.Instance.googleAnalytics.LogScreen(gaStoreID);
                                Debug.Log(gaStoreID);
                            }

                            // Move-limited levels add the bought count to both the total and the
                            // remaining limit. Other levels replace gameOverTime rather than add
                            // to it.
                            if (gamePlayInstance.levelData.mode == GameLimit.MoveLimit)
                            {
                                gamePlayInstance.levelData.allAmount += param1.countGoods;
                                gamePlayInstance.levelData.limitAmount += param1.countGoods;
                            }
                            else
                            {
                                int timeFactor = ControlGame.Instance.configDataManager.GetParameterInt("TimeFactor");

                                // A TimeFactor of zero falls back to 1, so the bought count
                                // becomes seconds as is; for example, countGoods 5 with TimeFactor
                                // 10 gives gameOverTime 50.
                                if (timeFactor == 0)
                                {
                                    timeFactor = 1;
                                }

                                gamePlayInstance.gameOverTime = param1.countGoods * timeFactor;
                            }

                            ControlGame.Instance.userDataManager.playerData.gold -= gps;
                            ControlGame.Instance.userDataManager.Save();

                            // The level resumes only after gold is saved: the state returns to
                            // Playing and input is unblocked before the end-of-level window is
                            // destroyed.
                            gamePlayInstance.currentState = GameState.Playing;
                            gamePlayInstance.BlockInput(false);

                            CloseWindow("CanvasUIEnd");
                        }
                    }
                }
                break;

            case BtnType.buy_charges:

                ShopArticleParams param2 = gameObject.GetComponent<ShopArticleParams>();

                if (param2 != null && param2.storeSKU == "ToolCharge")
                {
                    int gps = Convert.ToInt32(param2.storeSKUprice);

                    if (gps > ControlGame.Instance.userDataManager.playerData.gold)
                    {
                        Application.LoadLevelAdditive("DialogNotGold");
                        break;
                    }

                    // parameterGO is the slot stored by an earlier plus click. Without one, or
                    // without a DragTool on it, no charge is bought and no gold is spent.
                    GameObject go = ControlGame.Instance.configDataManager.parameterGO;

                    if (go != null)
                    {
                        DragTool tool = go.GetComponent<DragTool>();

                        if (tool != null)
                        {
                            // One charge is bought per click, whatever countGoods says. The tool's
                            // animator, charge counter and red line (resized to 100) are refreshed
                            // before gold is deducted.
                            SmithTool smithTool = tool.GetSmithTool();
                            smithTool.BuyCharge(1);

                            tool.SetAnimatorStatus("Active", true);
                            tool.VisualSetChargeCount();
                            tool.GetRedLineObj().ResizeLine(100f);

                            ControlGame.Instance.userDataManager.playerData.gold -= gps;
                            ControlGame.Instance.userDataManager.Save();

                            CloseWindow("CanvasUIBuyCharge");
                        }
                    }

                    // This analytics event is sent whenever the price check passes and a GamePlay
                    // exists, even if the charge itself was not bought above.
                    GameObject gameController = GameObject.FindGameObjectWithTag("GameController");

                    if (gameController != null)
                    {
                        GamePlay gamePlayInstance = gameController.GetComponent<GamePlay>();

                        if (gamePlayInstance != null)
                        {
                            if (ControlGame.Instance.googleAnalytics != null)
                            {
                                string gaStoreID = "Buy" + gamePlayInstance.currentLevel + "charges";

                                ControlGame.Instance.googleAnalytics.LogScreen(gaStoreID);
                                Debug.Log(gaStoreID);
                            }
                        }
                    }
                }
                break;

            case BtnType.buy_gold:
                CloseWindow("CanvasUINotGold");
                Application.LoadLevelAdditive("Shop");
                break;

            case BtnType.buy_stars:

                // The same type serves two buttons: this one only closes the win window and opens
                // the star-buying dialog; the dialog's own button does the purchase below.
                if (gameObject.name == "Button_BuyStars")
                {
                    CloseWindow("CanvasUIWinTask");
                    Application.LoadLevelAdditive("DialogBuyStars");
                    break;
                }

                ShopArticleParams param = gameObject.GetComponent<ShopArticleParams>();

                if (param != null && param.storeSKU == "StarPrice")
                {
                    int gps = Convert.ToInt32(param.storeSKUprice);

                    if (gps > ControlGame.Instance.userDataManager.playerData.gold)
                    {
                        Application.LoadLevelAdditive("DialogNotGold");
                        break;
                    }

                    if (ControlGame.Instance.googleAnalytics != null)
                    {
                        // The event name counts levels in ControlGame.Instance.playerData, while
                        // the stars below are added to userDataManager.playerData.
                        string gaStoreID = "BuyStars" + ControlGame.Instance.playerData.listLevels.Count;

                        ControlGame.Instance.googleAnalytics.LogScreen(gaStoreID);
                        Debug.Log(gaStoreID);
                    }

                    int lvlFrom = 0;
                    int lvlTo = 0;

                    MapLevel mapLvl = null;

                    GameObject[] obj = GameObject.FindGameObjectsWithTag("pointLevel");

                    // The first level point with isItem set fixes the range of 18 levels before
                    // it; for example, gameLevelNumber 20 gives levels 2 to 19. If none is found,
                    // the range stays 0 to 0.
                    foreach (GameObject current in obj)
                    {
                        mapLvl = current.GetComponent<MapLevel>();

                        if (mapLvl != null && mapLvl.isItem)
                        {
                            lvlTo = mapLvl.gameLevelNumber - 1;
                            lvlFrom = mapLvl.gameLevelNumber - 18;
                            break;
                        }
                    }

                    int buyStar = param.countGoods;

                    // Bought stars fill levels in list order, each up to the cap of 3. For
                    // example, 4 stars over levels holding 1, 2 and 0 stars give +2, +1 and +1,
                    // and the loop stops when none are left.
                    foreach (LevelStatistic element in ControlGame.Instance.userDataManager.playerData.listLevels)
                    {
                        if (element.level >= lvlFrom && element.level <= lvlTo)
                        {
                            int buy = 0;

                            if (element.stars < 3)
                            {
                                if (buyStar >= 3 - element.stars)
                                {
                                    buy = 3 - element.stars;
                                }
                                else
                                {
                                    buy = buyStar;
                                }

                                element.stars += buy;
                                buyStar -= buy;

                                if (buyStar <= 0)
                                {
                                    break;
                                }

                                // The breaking level is not logged, since the loop stops before
                                // this line once the stars run out.
                                Debug.Log("lvlStat: " + element.ToString());
                            }
                        }
                    }

                    // The full price is charged even if no level in the range could take stars.
                    // The map scene is then reloaded to show the new totals.
                    ControlGame.Instance.userDataManager.playerData.gold -= gps;
                    ControlGame.Instance.userDataManager.Save();

                    Application.LoadLevel(ControlGame.Instance.playerData.mapLevel);
                }
                break;

            case BtnType.quit:

                // Name checks run in this order and the first substring match wins, so a name
                // containing "Shop" or "Task" is handled by those branches before any more
                // specific name is tested.
                if (gameObject.name.IndexOf("Shop") > -1)
                {
                    CloseWindow("CanvasUIShop");
                }
                else if (gameObject.name.IndexOf("Task") > -1)
                {
                    CloseWindow("CanvasUIWinTask");
                }
                else if (gameObject.name.IndexOf("ButtonX_NotGoldDialog") > -1)
                {
                    CloseWindow("CanvasUINotGold");
                }
                else if (gameObject.name.IndexOf("ButtonX_BuyCharge") > -1)
                {
                    CloseWindow("CanvasUIBuyCharge");
                }
                else if (gameObject.name.IndexOf("ButtonStopPlay") > -1)
                {
                    Application.LoadLevelAdditive("DialogPause");
                }
                else if (gameObject.name.IndexOf("ButtonX_PauseDialog") > -1)
                {
                    CloseWindow("CanvasUIDialogPause");
                }
                else if (gameObject.name.IndexOf("ButtonX_TimeLevelDialog") > -1)
                {
                    CloseWindow("CanvasUIDialogTimeLevel");
                }
                else if (gameObject.name.IndexOf("ButtonX_NotMatch3Dialog") > -1)
                {
                    CloseWindow("CanvasUIDialogNotMatch3");
                }
                else if (gameObject.name.IndexOf("ButtonX_ComingSoonDialog") > -1)
                {
                    CloseWindow("CanvasUIDialogComingSoon");
                }
                else if (gameObject.name.IndexOf("ButtonX_MindBreakerDialog") > -1)
                {
                    CloseWindow("CanvasUIDialogMindBreaker");
                }
                else if (gameObject.name.IndexOf("ButtonX_RatingDialog") > -1)
                {
                    CloseWindow("CanvasUIDialogRatingApp");
                }
                else if (gameObject.name.IndexOf("ButtonContinue_RatingDialog") > -1)
                {
                    string appUrl = "https://play.google.com/store/apps/details?id=YOUR_APP_ID";
                    Application.OpenURL(appUrl);
                    CloseWindow("CanvasUIDialogRatingApp");
                }
                else if (gameObject.name.IndexOf("ButtonX_ConfigDialog") > -1)
                {
                    CloseWindow("CanvasUIDialogConfig");
                }
                else if (gameObject.name.IndexOf("ButtonX_CreatedItem") > -1)
                {
                    CloseWindow("CanvasUIWinCreatedItem");
                }
                else if (gameObject.name.IndexOf("MessagePanel") > -1)
                {
                    // Message panels close the window named like the button itself, plus the
                    // tutorial arrow clone.
                    CloseWindow(gameObject.name);
                    CommonFunctional.CloseWindow("UIArrow1(Clone)");
                }
                else
                {
                    // Any other quit button leaves the level. When the current level number is a
                    // multiple of 19, the global map is loaded instead of the local one.
                    string numLevel = string.Empty;

                    if ((ControlGame.Instance.playerData.numLevel % 19) == 0)
                    {
                        Debug.Log("cur level num = " + ControlGame.Instance.playerData.numLevel);
                        numLevel = ControlGame.Instance.playerData.mapGlobalLevel;
                    }
                    else
                    {
                        numLevel = ControlGame.Instance.playerData.mapLevel;
                    }

                    // An ad is shown unless the level count is a multiple of 19, which includes a
                    // count of 0. A missing ad object or AdsCommon simply skips the ad.
                    if (ControlGame.Instance.playerData.listLevels.Count % 19 != 0)
                    {
                        GameObject advObject = GameObject.FindGameObjectWithTag("adMobObject");

                        if (advObject != null)
                        {
                            AdsCommon ads = advObject.GetComponent<AdsCommon>();

                            if (ads != null)
                            {
                                Debug.Log("adMobObject show advertisement");

                                ads.ShowAdvertisement();
                            }
                        }
                    }

                    // An empty scene name means no scene is loaded, and the player stays where
                    // they are.
                    if (numLevel.Length > 0)
                    {
                        Application.LoadLevel(numLevel);
                    }
                }

                break;

            case BtnType.play:

                // The task dialog's play button shows an ad and then loads the stored game level.
                // Any other play button opens the task dialog first.
                if (gameObject.name.IndexOf("Task") > -1)
                {
                    string numLevel = ControlGame.Instance.playerData.gameLevel;

                    GameObject advObject = GameObject.FindGameObjectWithTag("adMobObject");

                    if (advObject != null)
                    {
                        AdsCommon ads = advObject.GetComponent<AdsCommon>();

                        if (ads != null)
                        {
                            Debug.Log("adMobObject show advertisement");

                            ads.ShowAdvertisement();
                        }
                    }

                    Application.LoadLevel(numLevel);
                    break;
                }

                Application.LoadLevelAdditive("levelTask");
                break;

            case BtnType.config:
                Application.LoadLevelAdditive("DialogConfig");
                break;

            case BtnType.close:
                break;

            case BtnType.plus:
                // Remembers which tool slot was clicked so that the buy_charges case can find it
                // after the dialog loads.
                ControlGame.Instance.configDataManager.parameterGO = gameObject.transform.parent.gameObject;

                Application.LoadLevelAdditive("DialogBuyCharge");
                break;

            case BtnType.config_sound:

                Toggle tgl1 = gameObject.GetComponent<Toggle>();

                if (tgl1 != null)
                {
                    // The stored flag is the inverse of the toggle, so a checked toggle means
                    // sound off.
                    ControlGame.Instance.playerData.soundOn = !tgl1.isOn;
                }

                // Music follows the stored flag even when the button has no Toggle, using the
                // previous value.
                if (ControlGame.Instance.playerData.soundOn)
                {
                    AudioSource audio = ControlGame.Instance.GetComponent<AudioSource>();
                    audio.Play();
                }
                else
                {
                    AudioSource audio = ControlGame.Instance.GetComponent<AudioSource>();
                    audio.Stop();
                }

                break;

            case BtnType.config_sfx:

                Toggle tgl2 = gameObject.GetComponent<Toggle>();

                if (tgl2 != null)
                {
                    ControlGame.Instance.playerData.sfxOn = !tgl2.isOn;
                }
                break;

            case BtnType.config_lang:

                Toggle tgl3 = gameObject.GetComponent<Toggle>();

                if (tgl3 != null)
                {
                    // The language code is the toggle's name without its prefix; for example,
                    // "ToggleLangEN" gives "EN".
                    string langCode = tgl3.name.Replace("ToggleLang", string.Empty).Trim();
                    SystemLanguage lng = CommonFunctional.GetLanguageByName(langCode);

                    ControlGame.Instance.playerData.langName = lng;

                    GameObject gobj = GameObject.FindGameObjectWithTag("imageTextLang");

                    // The language is stored in either case, but the on-screen text is refreshed
                    // only while an object tagged imageTextLang exists.
                    if (gobj != null)
                    {
                        CommonFunctional.SetTextSpriteByLang(gobj);
                        CommonFunctional.SetTextByLang(ControlGame.Instance.playerData.langName);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Destroys the first UIWindow-tagged object whose name matches exactly, and does nothing if
    /// none does. Unity's Destroy takes effect at the end of the frame.
    /// </summary>
    private void CloseWindow(string windowName)
    {
        GameObject[] obj = GameObject.FindGameObjectsWithTag("UIWindow");

        foreach (GameObject current in obj)
        {
            if (current.name == windowName)
            {
                Destroy(current.gameObject);
                break;
            }
        }
    }
}
