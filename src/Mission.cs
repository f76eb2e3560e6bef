/// <summary>
/// Holds one level goal: a mission type with a target amount and a completed flag, and ToString
/// prints them as "type - amount".
/// </summary>
public class Mission {
    public int amount = 0;
    public bool completed = false;
    public MissionType type = MissionType.Score;

    public Mission(int pAmount, MissionType missionType)
    {
        amount = pAmount;
        type = missionType;
    }

    override public string ToString()
    {
        string s = "" + type + " - " + amount;
        return s;
    }
}
