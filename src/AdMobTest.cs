/*
 * Unity component with two private fields, a UI Text reference and a status string.
 */
using UnityEngine;

public class AdMobTest : MonoBehaviour {

    UnityEngine.UI.Text textObj;
    string status = string.Empty;

}
