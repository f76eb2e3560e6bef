/*
 * Sets the settings window's toggles from player data, matched by the names of objects tagged
 * configParam, each of which is expected to carry a Toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WindowConfig : MonoBehaviour {

	void Start () {
		Toggle tg = null;
		GameObject[] configParameters = GameObject.FindGameObjectsWithTag("configParam");
		foreach (GameObject param in configParameters) {
			tg = param.GetComponent<Toggle>();
			if( param.name == "ToggleSound")
			{
				// Inverted: a checked sound or SFX toggle means that output is off.
				tg.isOn = !ControlGame.Instance.playerData.soundOn;
			} else if( param.name == "ToggleSFX")
			{
				tg.isOn = !ControlGame.Instance.playerData.sfxOn;
			}else if(param.name.IndexOf("ToggleLang") > -1)
			{
				// ToggleLangXX yields the code XX; the matching language checks its toggle, and
				// others are left unchanged.
				string langCode = param.name.Replace("ToggleLang", string.Empty).Trim();
				SystemLanguage lng = CommonFunctional.GetLanguageByName(langCode);				
				if( lng == ControlGame.Instance.playerData.langName)
				{
					tg.isOn = true;
				}
			}			
		
		}
	}
}
