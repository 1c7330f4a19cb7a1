/*
 * Carries one finished run's results to the game-over screen: score, distance, misses and top
 * speed, the coins earned from each, and level and experience before and after.
 */
using UnityEngine;

public class OverArgs
{
    public bool showRatePanel;

    public float score; 

    public int coins = 0;

    public float dis;

    public int miss;

    public float highSpeed;

    public int missCoins;

    public int disCoins;

    public int highSpeedCoins;

    public int awardCoins;

    public int currentMapID;

    public int highLevel;

    public int lastLevel;

    public float lastExp;

    public float lastNeedExp;

    public int currentLevel;

    public float currentExp;

    public float currentNeedExp;


}
