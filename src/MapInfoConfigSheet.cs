/*
 * Plain record of integer settings for one map, with no behavior; the Serializable attribute lets
 * attribute-honoring serializers fill these public fields by name.
 */
using System;

[Serializable]
public class MapInfoConfigSheet
{
    public int mapid;
    public int scene_id;
    public int weather_id;
    public int gameType;
    public int roadType;
    public int passTimes;
    public int ainum;
    public int yellowCard;
    public int greenCard;
    public int blueCard;
    public int distance;
    public int missNum;
    public int award;
    public int exp;
}
