/*
 * Shows the selected tool in the purchase window. If configDataManager.parameterGO is set, the
 * first child image named ImageTool takes the sprite of the first image named IconActive under
 * that object.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowBuyCharge : MonoBehaviour {

	void Start () {
		if( ControlGame.Instance.configDataManager.parameterGO != null)
		{
			Image[] images = gameObject.GetComponentsInChildren<Image>();
			foreach (Image img in images) {
				if(img.name == "ImageTool")
				{
					Image[] iconTools = ControlGame.Instance.configDataManager.parameterGO.GetComponentsInChildren<Image>();
					foreach (Image iconItem in iconTools) {
						if(iconItem.name == "IconActive")
						{
							img.sprite = iconItem.sprite;
							break;
						}
					}
					break;
				}
			}
		}
	}
}
