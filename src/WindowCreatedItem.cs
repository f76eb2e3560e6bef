/*
 * Fills the item-created window from the item name that MapLevel stored in configDataManager, and
 * destroys the window when none was stored. Tool items are also added to the player's active
 * tools. The header and image are chosen to match the item.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class WindowCreatedItem : MonoBehaviour {

	void Start () {
		if( ControlGame.Instance.configDataManager.parameterItemString == null)
		{
			Destroy(gameObject);
			return;
		}

		bool isTool = false;

		List<string> listTool = new List<string>(); 
		listTool.Add("weapons_pick1");
		listTool.Add("weapons_hammer1");
		listTool.Add("weapons_showel1");
		listTool.Add("weapons_wand1");

		string itemName = ControlGame.Instance.configDataManager.parameterItemString.GetValue();

		if( listTool.Contains(itemName))
		{
			isTool = true;

			// The position in listTool becomes the ToolType value, so the list order must match
			// the enum: weapons_hammer1 at index 1 gives (ToolType)1.
			int indexTool = listTool.FindIndex( obj => obj == itemName);
			ToolType toolType = (ToolType)indexTool;
			string toolName = toolType.ToString();
			ToolUpdateLevel lvl = ToolUpdateLevel.lvl1;
			SmithTool tmpSmithTool = new SmithTool(toolType, toolName, lvl);
			if( !ControlGame.Instance.userDataManager.playerData.activeTools.Contains(tmpSmithTool))
			{
				ControlGame.Instance.userDataManager.playerData.activeTools.Add(tmpSmithTool);
			}
		}

		ImageTextParams[] fields = gameObject.GetComponentsInChildren<ImageTextParams>();
		foreach (ImageTextParams field in fields) {		
			// Tools hide Head3 and other items hide Head2, leaving the other header visible.
			if( isTool)
			{
				if(field.name == "Head3")
				{
					field.gameObject.SetActive(false);
				}
			}
			else
			{
				if(field.name == "Head2")
				{
					field.gameObject.SetActive(false);
				}
			}
		}

		Image[] itemImages = gameObject.GetComponentsInChildren<Image>();
		foreach (Image img in itemImages) {		
			if(img.name == "ImageTask1")
			{
				img.sprite = CommonFunctional.GetSpriteByName("weapons", itemName);
			}
		}
	}
}
