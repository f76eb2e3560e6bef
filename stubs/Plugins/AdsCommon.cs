// Stand-in for the ad networks' component: it prints that an advertisement was shown.
using UnityEngine;

public class AdsCommon : MonoBehaviour
{
	public void ShowAdvertisement()
	{
		Debug.Log("Ads: an advertisement was shown");
	}
}
