/*
 * Applies the localized text sprite for keyText when the object wakes.
 */
using UnityEngine;

public class ImageTextParams : MonoBehaviour 
{
	public string keyText = string.Empty;
	
	
	// Use this for initialization
	void Awake ()
	{
		CommonFunctional.SetTextSpriteByLang(gameObject);
	}
	
		
}
