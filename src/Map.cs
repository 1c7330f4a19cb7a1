/*
 * Describes one career map: the constructor copies scene, weather, road and game type, targets and
 * rewards from GameDataGet's map catalog and loads the locked and complete flags from
 * PreviewLabs.PlayerPrefs under a constant plus the map id. The Locked and Complete setters write
 * back under the same keys without calling Flush.
 */
using UnityEngine;

public class Map
{
    public const string STR_MAPLOCKED = "STR_MAPLOCKED";
    public const string STR_MAPTYPESCORE = "STR_MAPTYPESCORE";
    public const string STR_COMPLETE = "STR_COMPLETE";

    private int id;

    private bool complete;

    private bool locked;

    public string name;

    public float useTime;

    public int sceneId;
    public int weather;
    public GameMode gameMode;
    public GameWay gameWay;
    public GameType gameType;

    public int passTime;

    public int yellowCard;

    public int greenCard;

    public int blueCard;

    public float distance;

    public int missNum;

    public int award;

    public int exp;

    public int aiNum;

    public Map(int id)
    {
        this.id = id;
        // A map with no saved entry starts locked and not complete.
        locked = PreviewLabs.PlayerPrefs.GetBool(STR_MAPLOCKED + id, true);
        complete = PreviewLabs.PlayerPrefs.GetBool(STR_COMPLETE + id, false);

        MapData mapInfo = GameDataGet.Instance.GetMapInfoCoinOrDiaAndPrice(id);
        sceneId = mapInfo.sceneID;
        weather = mapInfo.weather;
        // The integer road and game types are cast straight to GameWay and GameType, so catalog
        // values must follow those enums' numbering.
        gameWay = (GameWay)mapInfo.roadType;
        gameType = (GameType)mapInfo.gameType;
        passTime = mapInfo.passTimes;
        yellowCard = mapInfo.yellowCard;
        greenCard = mapInfo.greenCard;
        blueCard = mapInfo.blueCard;
        distance = mapInfo.distance;
        missNum = mapInfo.missNum;
        aiNum = mapInfo.aiNum;
        // Maps built by id are always career maps; the parameterless constructor leaves gameMode
        // at its default.
        gameMode = GameMode.CAREER;
        exp = mapInfo.exp;
        award = mapInfo.award;
    }

    /// <summary>
    /// Reads nothing from storage; every field keeps its default, including id 0 and both flags
    /// false.
    /// </summary>
    public Map()
    {

    }

    public bool Locked
    {
        get { return locked; }
        set { locked = value; PreviewLabs.PlayerPrefs.SetBool(STR_MAPLOCKED + id, value); }
    }

    public int Id
    {
        get { return id; }
    }

    public bool Complete
    {
        get
        {
            return complete;
        }
        set
        {
            complete = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_COMPLETE + id, value);
        }
    }
}
