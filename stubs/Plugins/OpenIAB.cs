// Stand-in for the app-store billing plug-in: no store is reached, so every purchase stays unpaid.
using UnityEngine;

namespace OnePF
{
	public static class OpenIAB
	{
		public static void purchaseProduct(string sku, string developerPayload)
		{
			Debug.Log("Billing: the purchase of " + sku + " did not complete");
		}
	}
}
