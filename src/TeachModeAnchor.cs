/*
 * Tags a UI object with a key that tutorial steps match to place an arrow.
 */
using UnityEngine;

public class TeachModeAnchor : MonoBehaviour {

    [Tooltip("Наименование-ключ ярлыка UI-объекта")]
    public string keyAnchor = string.Empty;

}
