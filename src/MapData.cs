/// <summary>
/// Holds one map's settings, copied field by field from a map config row by GameDataGet.
/// </summary>
public class MapData
{
    public int sceneID;
    public int weather;
    public int roadType;
    public int gameType;
    public int passTimes;
    public int yellowCard;
    public int greenCard;
    public int blueCard;
    public int distance;
    public int missNum;
    public int aiNum;
    public int award;
    public int exp;
}
