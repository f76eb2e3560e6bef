/*
 * Tracks how ready one special tool is. Power gathered in play fills up to 100 and marks the tool
 * charged, and a separately set count of bought charges also keeps it ready. AddToolCharged feeds
 * power, ActivateTool spends a charge, and ToolCharged and GetCountCharge report the state.
 */
using UnityEngine;

[System.Serializable]
public class SmithTool
{
    public string toolName;
    public ToolType toolType;
    public ToolUpdateLevel upgradeLevel = ToolUpdateLevel.lvl1;

    private float toolPowerCur;
    private bool toolCharged;
    private int toolCountCharge;

    public SmithTool(ToolType curType, string name = "", ToolUpdateLevel upgLvl = ToolUpdateLevel.lvl0)
    {
        toolType = curType;
        if (name == string.Empty)
        {
            toolName = toolType.ToString();
        }
        else
        {
            toolName = name;
        }
        upgradeLevel = upgLvl;

        toolPowerCur = 0.0f;
        toolCountCharge = 0;
        toolCharged = false;
    }

    override public string ToString()
    {       
        string s = toolName + " = " + PercentCharged();
        return s;
    }

    /// <summary>
    /// Bought charges make the tool usable even when no power has been gathered.
    /// </summary>
    public bool ToolCharged()
    {
        if (toolCountCharge > 0)
        {
            return true;
        }
        else
        {
            return toolCharged;
        }
    }

    public float PercentCharged()
    {
        return toolPowerCur;
    }

    /// <summary>
    /// Power is added only while the tool is uncharged, so bought charges block it. For example, 70
    /// + 45 is clamped to 100 and sets the charged flag.
    /// </summary>
    public void AddToolCharged(float chargeValue)
    {
        if (!ToolCharged())
        {
            toolPowerCur += chargeValue;
        }
        if (toolPowerCur >= 100f)
        {
            toolPowerCur = 100f;
            toolCharged = true;
        }
    }

    //Этот метод будет вызываться при использовании инструмента
    public void ActivateTool()
    {
        if (ToolCharged())
        {
            // Spending a charge also clears gathered power, even when a bought charge was the one
            // used.
            toolCharged = false;
            if (toolCountCharge > 0)
            {
                toolCountCharge--;
            }
            toolPowerCur = 0f;
        }
    }

    public void ZeroCharge()
    {
        toolCharged = false;
        toolPowerCur = 0f;
    }

    //Этот метод будет вызываться при покупке заряда
    public void BuyCharge (int val)
    {
        // Replaces the count rather than adding to it.
        toolCountCharge = val;
    }

    public int GetCountCharge()
    {
        if (toolCountCharge > 0)
        {
            return toolCountCharge;
        }
        else if (toolCharged)
        {
            return 1;
        }

        return 0;
    }
}
