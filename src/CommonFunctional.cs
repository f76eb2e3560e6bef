/*
 * Static helpers shared across the game. They pick an ad network from stored test flags, and they
 * load sprites from Resources by name for missions, price digits and localized text images. They
 * also apply localized text to tagged UI objects, close tagged windows, and map between
 * SystemLanguage values and their names. Every sprite lookup ends in Resources.LoadAll plus a
 * linear name match, so each call reloads the whole folder. Several methods read
 * ControlGame.Instance.playerData or GamePlay.Instance, which must exist before they are called;
 * the class itself keeps no state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class CommonFunctional
{
	// Получение видеорекламы из сети
	public static void SetAdsType(int currentAdsType)
	{
		// The network other than the one passed in is tried first: a current type of 0 checks 1
		// then 0, and any other value checks 0 then 1. currentAdsType is a local copy, so the
		// choice is visible only through the typeAdsNet preference.
		if (currentAdsType != 0) {
			if (CommonFunctional.StartAds(0))
				currentAdsType = 0;
			else if (CommonFunctional.StartAds(1))
				currentAdsType = 1;
		}
		else {
			if (CommonFunctional.StartAds(1))
				currentAdsType = 1;
			else if (CommonFunctional.StartAds(0))
				currentAdsType = 0;
		}
		// If neither network passes StartAds, the passed-in value is stored unchanged.
		PlayerPrefs.SetInt("typeAdsNet", currentAdsType);
	}

	// Запуск рекламы в зависимости от типа
	public static bool StartAds(int type)
	{
		bool resultValue = true;
		// A purchase turns off both networks before any flag is read.
		if (ControlGame.Instance.playerData.hasPurchase) {
			resultValue = false;
			return resultValue;
		}
		// For each network, only a test flag of 1 with its OK flag at 0 yields false. A test flag
		// of 0 or any other value, or any type besides 0 and 1, leaves the result true. The method
		// only reads PlayerPrefs and shows nothing itself.
		if (type == 0) {
			// Admob
			if (PlayerPrefs.GetInt("adMobTest", 0) == 0) {
				resultValue = true;
			}
			else if (PlayerPrefs.GetInt("adMobTest", 0) == 1 && PlayerPrefs.GetInt("adMobTestOK") == 0) {
				resultValue = false;
			}
			else if (PlayerPrefs.GetInt("adMobTest", 0) == 1 && PlayerPrefs.GetInt("adMobTestOK") == 1) {
				resultValue = true;
			}
		}
		else if (type == 1) {
			// UnityAds
			if (PlayerPrefs.GetInt("adsUnityTest", 0) == 0) {
				resultValue = true;
			}
			else if (PlayerPrefs.GetInt("adsUnityTest", 0) == 1 && PlayerPrefs.GetInt("adsUnityTestOK") == 0) {
				resultValue = false;
			}
			else if (PlayerPrefs.GetInt("adsUnityTest", 0) == 1 && PlayerPrefs.GetInt("adsUnityTestOK") == 1) {
				resultValue = true;
			}
		}
		return resultValue;
	}

	public static Sprite GetSpriteMission (MissionType missionType)
	{
		string spriteName = string.Empty;
		// Stone and block sprites share the "stone" folder; only Score and sunDial (ui_sprites),
		// bomb (dinamite) and parts (weapon_pick) override it.
		string resPath = "stone";
		Sprite tempSprite = null;
		switch(missionType)
		{
			case MissionType.Score:
			spriteName = "ui_kubok";
			resPath = "ui_sprites";
			break;

			case MissionType.red:
			spriteName = "stone_red";
			break;

			case MissionType.green:
			spriteName = "stone_green";
			break;

			case MissionType.blue:
			spriteName = "stone_blue";
			break;

			case MissionType.orange:
			spriteName = "stone_orange";
			break;

			case MissionType.purple:
			spriteName = "stone_purple";
			break;

			case MissionType.bereza:
			spriteName = "stone_bereza";
			break;

			case MissionType.rainbow:
			spriteName = "stone_rainbow";
			break;

			case MissionType.grey:
			spriteName = "stone_grey";
			break;

			case MissionType.bomb:
			spriteName = "bomb";
			resPath = "dinamite";
			break;

			case MissionType.parts:
			spriteName = "weapons_pick_part0";
			resPath = "weapon_pick";
			break;

			case MissionType.redBlock:
			spriteName = "square_red";
			break;

			case MissionType.greenBlock:
			spriteName = "square_green";
			break;

			case MissionType.blueBlock:
			spriteName = "square_blue";
			break;

			case MissionType.orangeBlock:
			spriteName = "square_orange";
			break;

			case MissionType.purpleBlock:
			spriteName = "square_purple";
			break;

			case MissionType.berezaBlock:
			spriteName = "square_bereza";
			break;

			case MissionType.greyBlock:
			spriteName = "square_grey";
			break;

			case MissionType.BlockLite:
			spriteName = "square_liteblock";
			break;

			case MissionType.Block:
			spriteName = "square_brownblock";
			break;

			case MissionType.sunDial:
			spriteName = "ui_sand_clock";
			resPath = "ui_sprites";
			break;
		}

		// A MissionType without a case leaves spriteName empty, so null is returned without
		// loading anything.
		if (spriteName == string.Empty || resPath == string.Empty)
			return tempSprite;

		tempSprite = GetSpriteByName(resPath, spriteName);
		return tempSprite;
	}

	public static Sprite GetSpriteByName(string resPath, string spriteName)
	{	
		Sprite tempSprite = null;
		// Returns the first sprite whose name matches exactly, or null when none does or the path
		// holds nothing.
		Sprite[] spriteArray = Resources.LoadAll<Sprite>(resPath);
		foreach(Sprite curSprite in spriteArray)
		{
			if (curSprite.name == spriteName)
			{
				tempSprite = curSprite;
				break;
			}
		}
		
		return tempSprite;
		
	}

	public static Sprite GetSpriteByLanguage(SystemLanguage curLang, string keyText)
	{
		Sprite tempSprite = null;
		string resPath = "ui_text";
		// Names follow ui_<key>_<code>: key "play" with Russian gives "ui_play_ru" in the ui_text
		// folder, and languages without their own code map to "en".
		keyText = "ui_" + keyText;
		string spriteName = keyText + "_" + GetLanguageStringName(curLang, true);
		Sprite[] spriteArray = Resources.LoadAll<Sprite>(resPath);
		foreach(Sprite curSprite in spriteArray)
		{
			if (curSprite.name == spriteName)
			{
				tempSprite = curSprite;
				break;
			}
		}
		
		return tempSprite;
	}

	// Установка изображения текста в зависимости от языка
	public static void  SetTextSpriteByLang(GameObject imageTextLang)
	{
		SystemLanguage userLang = ControlGame.Instance.playerData.langName;
		// An Image takes precedence; the SpriteRenderer branch runs only when there is no Image.
		Image imgText = imageTextLang.GetComponent<Image>();
		if (imgText != null)
		{
			ImageTextParams currTextParams = imageTextLang.GetComponent<ImageTextParams>();
			if (currTextParams != null)
			{
				Sprite tmpSprite = GetSpriteByLanguage(userLang, currTextParams.keyText);
				// A missing localized sprite falls back to English, which can itself be null.
				if (tmpSprite == null)
				{
					imgText.sprite = GetSpriteByLanguage(SystemLanguage.English, currTextParams.keyText);
				}
				else
				{
					imgText.sprite = tmpSprite;
				}
				imgText.SetNativeSize();
			}
		}
		else
		{
			SpriteRenderer spriteRend = imageTextLang.GetComponent<SpriteRenderer>();
            if (spriteRend != null)
            {
				ImageTextParams currTextParams = imageTextLang.GetComponent<ImageTextParams>();
				if (currTextParams != null)
				{
					Sprite tmpSprite = GetSpriteByLanguage(userLang, currTextParams.keyText);
					if (tmpSprite == null)
					{
						spriteRend.sprite = GetSpriteByLanguage(SystemLanguage.English, currTextParams.keyText);
					}
					else
					{
						spriteRend.sprite = tmpSprite;
					}
				}
				
			}
		}
	}



	// Установка текстов по преикм текущего языка
	public static void  SetTextByLang(SystemLanguage curLang)
	{
		// FindGameObjectsWithTag returns only active objects, so inactive UI texts keep their old
		// string.
		GameObject[] textArray = GameObject.FindGameObjectsWithTag("UIText");
        foreach(var curTextObj in textArray)
        {
	        SetTextByLangObject(curLang, curTextObj);    
        }
    }
	
	public static void  SetTextByLangObject(SystemLanguage curLang, GameObject textObj)
	{
        

		UIText currTextParams = textObj.GetComponent<UIText>();
		Text textForControl = textObj.GetComponent<Text>();
		if (textForControl != null && currTextParams != null)
		{
			// Objects lacking either a Text or a UIText component are left unchanged.
			textForControl.text = ControlGame.Instance.languageText.GetText(currTextParams.keyString) ;
		}
       
	}
	
	// Устновка цен прокачки в игре и в меню
	public static void SetImageNumber(GameObject curGameObject, string stringPrice, string spriteList, string stringTypeImage)
	{
		// Four digit slots, where 10 means blank. One digit goes to slot 1, two digits to slots 1
		// and 2, three to slots 0 to 2, and four or more use only the first four characters. For
		// "75" the array becomes {10, 7, 5, 10}. Each character read must be a digit, or
		// Convert.ToInt32 throws.
		int[] numArray = new int[4] {10, 10, 10, 10};
		if (stringPrice.Trim().Length == 1)
			numArray[1] = Convert.ToInt32(stringPrice.Substring(0, 1));
		else if (stringPrice.Trim().Length == 2)
		{
			numArray[1] = Convert.ToInt32(stringPrice.Substring(0, 1));
			numArray[2] = Convert.ToInt32(stringPrice.Substring(1, 1));
		}
		else if (stringPrice.Trim().Length == 3)
		{
			numArray[0] = Convert.ToInt32(stringPrice.Substring(0, 1));
			numArray[1] = Convert.ToInt32(stringPrice.Substring(1, 1));
			numArray[2] = Convert.ToInt32(stringPrice.Substring(2, 1));
		}
		else if (stringPrice.Trim().Length > 3)
		{
			numArray[0] = Convert.ToInt32(stringPrice.Substring(0, 1));
			numArray[1] = Convert.ToInt32(stringPrice.Substring(1, 1));
			numArray[2] = Convert.ToInt32(stringPrice.Substring(2, 1));
			numArray[3] = Convert.ToInt32(stringPrice.Substring(3, 1));
		}
		// Counts children named PriceNum1 to PriceNum4. Slots are then filled in order up to that
		// count, so the children need to be numbered from 1 without gaps.
		int numObjects = 0;
		if (stringTypeImage == "Image")
		{
			Image[] imArray = new Image[4];
			Image[] imagePriceArray = curGameObject.GetComponentsInChildren<Image>();
			foreach(Image curIm in imagePriceArray)
			{
				if (curIm.name.IndexOf("PriceNum") > -1)
				{
					// The text left after removing "PriceNum" must parse as an integer, or
					// Convert.ToInt32 throws; numbers outside 1 to 4 are ignored.
					// GetComponentsInChildren also includes curGameObject itself.
					int numNumber = Convert.ToInt32(curIm.name.Replace("PriceNum", string.Empty));
					if (numNumber > 0 && numNumber < 5)
					{
						imArray[numNumber - 1] = curIm;
						numObjects++;
					}
				}
			}
			for(int i = 0; i < numObjects; i++)
			{
				int currentInt = numArray[i];
				imArray[i].enabled = true;	// цифру могла скрыть прежняя, более короткая цена
				// Slot value 10 hides the digit, and 0 to 9 loads sprite "ui_<digit>" from the
				// spriteList folder; with "75", PriceNum1 and PriceNum4 are hidden.
				if (currentInt > 9)
					imArray[i].enabled = false;
				else
					imArray[i].sprite = GetSpriteByName(spriteList, "ui_" + numArray[i]);
			}
		}
		else if (stringTypeImage == "SpriteRenderer")
		{
			// Same layout for SpriteRenderer digits; any other stringTypeImage changes nothing.
			SpriteRenderer[] imArray = new SpriteRenderer[4];
			SpriteRenderer[] imagePriceArray = curGameObject.GetComponentsInChildren<SpriteRenderer>();
			foreach(SpriteRenderer curIm in imagePriceArray)
			{
				if (curIm.name.IndexOf("PriceNum") > -1)
				{
					int numNumber = Convert.ToInt32(curIm.name.Replace("PriceNum", string.Empty));
					if (numNumber > 0 && numNumber < 5)
					{
						imArray[numNumber - 1] = curIm;
						numObjects++;
					}
				}
			}
			for(int i = 0; i < numObjects; i++)
			{
				int currentInt = numArray[i];
				imArray[i].enabled = true;	// цифру могла скрыть прежняя, более короткая цена
				if (currentInt > 9)
					imArray[i].enabled = false;
				else
					imArray[i].sprite = GetSpriteByName(spriteList, "ui_" + numArray[i]);
			}
		}
		
	}
	
	public static void GetPositionWorldToWorldUI()
	{
	}
	
	// Проверяет режим обучения для разных объектов
	public static bool GetTeachModeStatus(bool verifyMobileStone)
	{
		// Needs both the player's teach-mode flag and a live teachMode object. With
		// verifyMobileStone it also needs a mobile item and a non-zero move direction.
		if (ControlGame.Instance.playerData.teachModeOn && GamePlay.Instance.teachMode != null)
		{
			if (verifyMobileStone)
			{
				if (GamePlay.Instance.teachMode.mobileItem != null && GamePlay.Instance.teachMode.itemMoveDirection != Vector2.zero)
					return true;
				else
					return false;
			}
			else 
				return true;
		}
		else
			return false;
	}
	
	// Закрытие окна
	public static void CloseWindow(string windowName)
	{
		// Only the first active UIWindow-tagged object with that exact name is destroyed, and
		// Destroy takes effect at the end of the frame.
		GameObject[] uiWindowsArray = GameObject.FindGameObjectsWithTag("UIWindow");
		foreach(var curObj in uiWindowsArray)
		{
			if (curObj.name == windowName)
			{
				UnityEngine.Object.Destroy(curObj.gameObject);
				break;
			}
		}
	}

	// Получить объект статклассc
	public static GoogleAnalytics GetAnalyticObj()
	{
		GoogleAnalytics googleAnalytics = null;
		// Null when no object has the AnalyticObject tag or that object has no GoogleAnalytics
		// component.
		GameObject analyticObject = GameObject.FindGameObjectWithTag("AnalyticObject");
		if (analyticObject != null)
			googleAnalytics = analyticObject.GetComponent<GoogleAnalytics>();
		return googleAnalytics;
	}

	// Оставляет "Russian" и "German", остальные языки преобразует в "English"
	public static SystemLanguage GetUserLanguage(SystemLanguage langName)
	{
		SystemLanguage resName = langName;
		if (langName != SystemLanguage.Russian && langName != SystemLanguage.German)
			resName = SystemLanguage.English;
		return resName;
	}

	public static SystemLanguage GetLanguageByName(string langName)
	{
		// The match is case-sensitive, and any unlisted name yields English. Unlike
		// GetUserLanguage, this keeps Spanish and French.
		SystemLanguage resLanguage = SystemLanguage.English;
		if (langName == "Russian")
			resLanguage = SystemLanguage.Russian;
		else if (langName == "German")
			resLanguage = SystemLanguage.German;
		else if (langName == "Spanish")
			resLanguage = SystemLanguage.Spanish;
		else if (langName == "French")
			resLanguage = SystemLanguage.French;

		return resLanguage;
	}

	public static string GetLanguageStringName(SystemLanguage curLang, bool shortName)
	{
		// Any unlisted language falls back to English. The short codes are the suffixes
		// GetSpriteByLanguage appends, so a new code needs matching ui_text sprites.
		string resLangName = "English";
        if (shortName)
            resLangName = "en";

		if (curLang == SystemLanguage.German)
		{
			if (shortName)
				resLangName = "de";
			else
				resLangName = "German";
		}
		else if (curLang == SystemLanguage.Russian)
		{
			if (shortName)
				resLangName = "ru";
			else
				resLangName = "Russian";
		}
		else if (curLang == SystemLanguage.French)
		{
			if (shortName)
				resLangName = "fr";
			else
				resLangName = "French";
		}
		else if (curLang == SystemLanguage.Spanish)
		{
			if (shortName)
				resLangName = "sp";
			else
				resLangName = "Spanish";
		}

		return resLangName;
	}

	public static void WriteStatistic(string strStat)
	{
	}


}
