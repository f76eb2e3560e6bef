// Stand-in for the analytics plug-in: it prints the screens it is told of and sends nothing.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public void LogScreen(string title)
	{
		Debug.Log("Analytics: screen " + title);
	}
}
