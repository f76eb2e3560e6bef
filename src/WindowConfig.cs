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
				tg.isOn = !ControlGame.Instance.playerData.soundOn;
			} else if( param.name == "ToggleSFX")
			{
				tg.isOn = !ControlGame.Instance.playerData.sfxOn;
			}else if(param.name.IndexOf("ToggleLang") > -1)
			{
				string buffEtxt = param.name.Replace("ToggleLang", string.Empty).Trim();
				SystemLanguage stl = CommonFunctional.GetLanguageByName(buffEtxt);				
				if( stl == ControlGame.Instance.playerData.langName)
				{
					tg.isOn = true;
				}
			}			
		
		}
	}
}
