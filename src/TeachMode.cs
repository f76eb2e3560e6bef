/*
 * Loads a level's tutorial from the text resource Maps/teach_mode plus the level number and shows
 * it one step at a time. LoadDataFromLocal parses each STEP block into a TeachModeStep stored in
 * listStepsTeachMode. Each SetMaskMap call then applies the step at currentStep: it finds the item
 * to move and its target square on the step grid, and spawns a localized message panel with an
 * optional arrow on the UI canvas. LoadDataFromLocal must run first, and Map.Instance must hold
 * the board whenever a step has its grid on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class TeachMode {

    /// <summary>
    /// Index of the next step SetMaskMap will show.
    /// </summary>
    public int currentStep = 0;

    public TeachModeStep teachModeStep;

    //Двигаемый блок-предмет
    public Item mobileItem;

    //Сам список компонентов "учебника"
    public List<TeachModeStep> listStepsTeachMode = new List<TeachModeStep>();

    //Временные данные шага "учебника"    
    int[] map = new int[Map.maxRow * Map.maxCol];
    /// <summary>
    /// These parse buffers are fields, so a step that omits its TEXT or MAP content keeps the
    /// previous step's values.
    /// </summary>
    bool mapON = false;
    string messageKey = string.Empty;
    float messageTimer = 0f;
    //Вектор направления перемещения блока-предмета
    public Vector2 itemMoveDirection = Vector2.zero;

    /// <summary>
    /// Steps are appended, so loading twice doubles the list. A missing resource returns with the
    /// list unchanged.
    /// </summary>
    public void LoadDataFromLocal(int currentLevel)
    {

        TextAsset resTxtLevelAsset = Resources.Load("Maps/" + "teach_mode" + currentLevel) as TextAsset;
        if (resTxtLevelAsset == null)
        {
            return;
        }

        string content = resTxtLevelAsset.text;

        // Blank lines are dropped, so positions count only non-empty lines.
        string[] arrayLines = content.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

        int inpLen = arrayLines.Length;
        int ind = 0;
        // inpLen counts the unread lines from ind onward, and every extra line a step consumes
        // decrements both counters. Lines outside a STEP block are skipped by the ind++ at the end
        // of the loop. Trace: STEP, TEXT hi/3, MAP OFF starts with inpLen 3, which falls to 1
        // after the block, so the anchor check is skipped, the step is added and the loop exits.
        for (; inpLen > 0; inpLen--)
        {
            string curLayoutLine = arrayLines[ind];

            if (curLayoutLine.StartsWith("STEP"))
            {
                Vector3 uiArrowDirection = Vector3.zero;
                string uiAnchor = string.Empty;

                // The line after STEP is always consumed as the TEXT line, even when it starts
                // with something else.
                ind++;
                inpLen--;

                curLayoutLine = arrayLines[ind];
                if (curLayoutLine.StartsWith("TEXT"))
                {
                    string parts = curLayoutLine.Replace("TEXT", string.Empty).Trim();
                    // TEXT key/5 gives messageKey key and messageTimer 5. The timer must be a
                    // whole number, and any further parts overwrite it.
                    string[] partsArray = parts.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0; j < partsArray.Length; j++)
                    {
                        if (j == 0)
                        {
                            messageKey = partsArray[j].Trim();
                        }
                        else
                        {
                            messageTimer = System.Convert.ToInt32(partsArray[j].Trim());
                        }
                    }
                }

                ind++;
                inpLen--;
                
                curLayoutLine = arrayLines[ind];
                // The next line is likewise taken as the MAP line. MAP ON reads one following line
                // of space-separated integers per row, and anything else turns the grid off.
                if (curLayoutLine.StartsWith("MAP"))
                {
                    string mobileEnable = curLayoutLine.Replace("MAP", string.Empty).Trim();
                    if (mobileEnable.StartsWith("ON"))
                    {
                        mapON = true;
                        for (int i = 0; i < Map.maxRow; i++)
                        {
                            ind++;
                            inpLen--;
                            curLayoutLine = arrayLines[ind];
                            string[] lineArr2 = curLayoutLine.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                            for (int j = 0; j < lineArr2.Length; j++)
                            {
                                map[i * Map.maxCol + j] = int.Parse(lineArr2[j].Trim());
                            }
                        }
                    }
                    else
                    {
                        mapON = false;
                    }
                }

                // A following line must exist before it is peeked at, which keeps arrayLines[ind +
                // 1] in range. UIANCHOR must be followed directly by UIARROWDIRECTION x/y/z.
                if (inpLen > 1)
                {
                    if (arrayLines[ind + 1].StartsWith("UIANCHOR"))
                    {
                        ind++;
                        inpLen--;

                        curLayoutLine = arrayLines[ind];
                        if (curLayoutLine.StartsWith("UIANCHOR"))
                        {
                            uiAnchor = curLayoutLine.Replace("UIANCHOR", string.Empty).Trim();
                        }

                        ind++;
                        inpLen--;

                        curLayoutLine = arrayLines[ind];
                        if (curLayoutLine.StartsWith("UIARROWDIRECTION"))
                        {
                            string parts = curLayoutLine.Replace("UIARROWDIRECTION", string.Empty).Trim();
                            string[] partsArray = parts.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            // x and y scale the arrow's offset by the anchor's size, and z is the
                            // arrow's rotation in degrees. All three must be whole numbers.
                            int x = System.Convert.ToInt32(partsArray[0]);
                            int y = System.Convert.ToInt32(partsArray[1]);
                            int z = System.Convert.ToInt32(partsArray[2]);
                            uiArrowDirection = new Vector3(x, y, z);
                        }
                    }
                }


                // The step copies the grid, so later steps that overwrite the shared buffer do not
                // change it.
                TeachModeStep step = new TeachModeStep(map, mapON, messageKey, messageTimer, uiAnchor, uiArrowDirection);
                
                Debug.Log(step.ToString());

                listStepsTeachMode.Add(step);                
            }

            ind++;

        }

        if (listStepsTeachMode.Count > 0)
        {
            currentStep = 0;
        }

    }

    /// <summary>
    /// Shows the next step; once every step has been used, calls do nothing.
    /// </summary>
    public void SetMaskMap ()
    {       
        if (currentStep >= listStepsTeachMode.Count)
        {
            return;
        }

        teachModeStep = listStepsTeachMode[currentStep];
        
        Debug.Log("currentStep: " + currentStep + "; " + teachModeStep.ToString());

        // The index advances before the step is applied, so each call moves on by exactly one
        // step.
        currentStep++;

        // mobileItem is cleared for each step, but itemMoveDirection keeps its last value when a
        // step lacks an item or a target.
        mobileItem = null;
        Square squareDirection = null;

        //MAP
        if (teachModeStep.mapON)
        {
            for (int i = 0; i < Map.maxRow; i++)
            {
                for (int j = 0; j < Map.maxCol; j++)
                {
                    // Cell 0 is skipped, 2 marks the square whose item must be moved, and 3 marks
                    // the square to move it to. Other values are ignored, and if several cells
                    // share a code the last one scanned wins.
                    int type = teachModeStep.map[i * Map.maxCol + j];
                    if (type == 0)
                    {
                        continue;
                    }

                    if (type == 2)
                    {
                        Square squareMobile = Map.Instance.GetSquare(i, j);
                        mobileItem = squareMobile.item;
                        Debug.Log("mobileItem: " + mobileItem.type + "(" + mobileItem.staySquare.row + "," + mobileItem.staySquare.col + ")");
                    }
                    else if (type == 3)
                    {
                        squareDirection = Map.Instance.GetSquare(i, j);
                        Debug.Log("squareDirection: " + squareDirection.type + "(" + squareDirection.row + "," + squareDirection.col + ")");
                    }
                }
            }

            if (mobileItem != null && squareDirection != null)
            {
                // The direction is the column difference, then the row difference: an item at row
                // 3, col 2 with its target at row 3, col 3 gives (1, 0).
                itemMoveDirection = new Vector2(squareDirection.col - mobileItem.staySquare.col, squareDirection.row - mobileItem.staySquare.row);
                Debug.Log("itemMoveDirection: " + itemMoveDirection);
            }
        }

        //MESSAGE
        if (teachModeStep.keyMessage.Length > 0)
        {
            // Nothing is shown unless the step has a message key and a canvas tagged UICanvas
            // exists.
            GameObject canvas = GameObject.FindGameObjectWithTag("UICanvas");

            if (canvas != null)
            {

                GameObject messageObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI_Elements/" + "MessagePanel"));
                RectTransform canvasRT = canvas.GetComponent<RectTransform>();
                messageObj.transform.SetParent(canvasRT);
                RectTransform mesRT = messageObj.GetComponent<RectTransform>();
                mesRT.localScale = Vector3.one;
                mesRT.localPosition = new Vector3(214f, 0f);

                Vector2 pos = Vector2.zero;

                //ARROW
                if (mobileItem != null && squareDirection != null)
                {
                    // The target square's world position is taken to screen space and back onto
                    // the canvas plane, so the panel and arrow land at the square's spot.
                    Vector3 squarePosition = squareDirection.squareObject.transform.position;

                    pos = Camera.main.WorldToScreenPoint(squarePosition);

                    Debug.Log("mobileItem + squareDirection");

                    Vector3 globalPos;
                    Camera cam = Camera.main;
                    if (RectTransformUtility.ScreenPointToWorldPointInRectangle(canvasRT, pos, cam, out globalPos))
                    {
                        Debug.Log("globalPos: " + globalPos);
                        // The panel sits left of the square by a hundredth of its own width, and
                        // the arrow sits half a unit left.
                        mesRT.position = new Vector3(globalPos.x - (mesRT.sizeDelta.x / 100f), globalPos.y);
                        GameObject arrow = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI_Elements/" + "UIArrow1"));
                        arrow.transform.SetParent(canvasRT);
                        RectTransform arrowRT = arrow.GetComponent<RectTransform>();
                        arrowRT.localScale = Vector3.one;

                        arrowRT.position = new Vector3(globalPos.x - 0.5f, globalPos.y);
                    }

                    // When there is a move target the panel's Button is disabled, so clicking the
                    // panel does nothing; in other steps the Button stays enabled.
                    messageObj.GetComponent<UnityEngine.UI.Button>().enabled = false;

                }
                else if (teachModeStep.uiAnchor.Length > 0)
                {
                    //UIANCHOR
                    
                    TeachModeAnchor[] anchorsInUI = canvas.GetComponentsInChildren<TeachModeAnchor>();
                    // Only active children are searched, so a hidden anchor gets no arrow, and if
                    // no anchor matches no arrow appears.
                    foreach (TeachModeAnchor anchor in anchorsInUI)
                    {
                        if (anchor.keyAnchor == teachModeStep.uiAnchor)
                        {
                            Debug.Log("" + anchor.keyAnchor + " = " + teachModeStep.uiAnchor);

                            GameObject arrow = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI_Elements/" + "UIArrow1"));
                            arrow.transform.SetParent(canvasRT);
                            RectTransform arrowRT = arrow.GetComponent<RectTransform>();
                            RectTransform anchorRT = anchor.gameObject.GetComponent<RectTransform>();
                            arrowRT.localScale = Vector3.one;

                            Debug.Log("anchorRT anchoredPosition: " + anchorRT.anchoredPosition);
                            Debug.Log("anchorRT localPosition: " + anchorRT.localPosition);
                            Debug.Log("anchorRT position: " + anchorRT.position);

                            arrowRT.Rotate(0, 0, teachModeStep.uiArrowDirection.z);
                            // Example: direction (1, 0, 90) on an anchor 200 wide puts the arrow 2
                            // units right of the anchor's position, turned 90 degrees.
                            arrowRT.position = new Vector3(anchorRT.position.x + teachModeStep.uiArrowDirection.x * anchorRT.sizeDelta.x / 100f, 
                                anchorRT.position.y + teachModeStep.uiArrowDirection.y * anchorRT.sizeDelta.y / 100f);

                            Debug.Log("arrowRT.position: " + arrowRT.position);

                            break; //Выходим, т.к. предполагаем, что объект с таким ключом только один
                        }
                    }                    
                }

                UnityEngine.UI.Text[] txts = messageObj.GetComponentsInChildren<UnityEngine.UI.Text>();
                foreach (UnityEngine.UI.Text txt in txts)
                {

                    // A timer above zero shows the localized click_to_continue hint on the Close
                    // texts, and a zero timer hides them. Every other Text gets the step's
                    // localized message.
                    if (teachModeStep.messageDisplayTime > 0.0f
                        && txt.name.IndexOf("Close") > -1)
                    {
                        txt.text = ControlGame.Instance.languageText.GetText("click_to_continue");
                    }
                    else if (txt.name.IndexOf("Close") > -1)
                    {
                        txt.enabled = false;
                    }
                    else
                    {
                        txt.text = ControlGame.Instance.languageText.GetText(teachModeStep.keyMessage);
                    }
                }
            }
            
        }           

    }
}


public class TeachModeStep
{
    /// <summary>
    /// Default grid used when a step has MAP off, since the constructor copies the parsed grid only
    /// when mapON is set.
    /// </summary>
    public int[] map = new int[7 * 7]
    {
        1,1,1,1,1,1,1,
        1,1,1,1,1,1,1,
        1,1,1,1,1,1,1,
        1,1,1,1,1,1,1,
        1,1,1,1,1,1,1,
        1,1,1,1,1,1,1,
        1,1,1,1,1,1,1,
    };

    public bool mapON = false;
    public string keyMessage;
    public float messageDisplayTime = 0f;
    public string uiAnchor = string.Empty;
    public Vector3 uiArrowDirection = Vector3.zero;

    public TeachModeStep (int[] stepMap, bool stepMapON, string stepKeyMessage, float stepMessageTimer, string anchorKey, Vector3 arrowDirection)
    {
        mapON = stepMapON;
        if (mapON)
        {
            for (int i = 0; i < stepMap.Length; i++)
            {
                map[i] = stepMap[i];
            }
        }
        keyMessage = stepKeyMessage;
        messageDisplayTime = stepMessageTimer;
        uiAnchor = anchorKey;
        uiArrowDirection = arrowDirection;
    }

    override public string ToString()
    {
        string s = "mapON: " + mapON + "; keyMessage: " + keyMessage + "; timer: " + messageDisplayTime + "; anchor:" + uiAnchor + "; vector: " + uiArrowDirection.ToString();
        return s;
    }
}
