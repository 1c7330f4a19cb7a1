/*
 * Holds the player's saved progress: level and experience, coins, tickets, best scores for four
 * modes, a stored date and time, the rate and ad flags, and lock flags for six game modes and
 * twelve scene and time-of-day pairs. The constructor reads each value from
 * PreviewLabs.PlayerPrefs with a default, taking starting coins, tickets, the experience table and
 * unlock levels from GameData. Every setter updates its field and writes the same key back; only
 * Coins calls Flush at once, the others rely on a later Flush. Setting CurLevel also recomputes
 * needExp so the two stay in step.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Player
{
    /// <summary>
    /// Keys are fixed strings with no id suffix, since one Player holds the whole save.
    /// </summary>
    public const string STR_LEVEL = "STR_LEVEL";
    public const string STR_BESTTIME = "STR_BESTTIME";
    public const string STR_STAR = "STR_STAR";
    public const string STR_COINS = "STR_COINS";
    public const string STR_TICKETS = "STR_TICKETS";
    public const string STR_EXP = "STR_EXP";

    //当前日期
    public const string STR_YEAR = "STR_YEAR";
    //当前日期
    public const string STR_MOU = "STR_MOU";
    //当前日期
    public const string STR_DAY = "STR_DAY";
    //当前时间
    public const string STR_HOU = "STR_HOU";
    //当前时间
    public const string STR_MIN = "STR_MIN";
    //当前时间
    public const string STR_SCE = "STR_SCE";

    #region 玩家属性
    /// <summary>
    /// Starts at 1 and must stay within 1 to 49, because it indexes GameData.upNeedExp.
    /// </summary>
    private int curLevel;
    private float curExp;
    /// <summary>
    /// Experience required for the current level, refreshed only by the constructor and the
    /// CurLevel setter; as a public field, writing it directly skips that and is not saved.
    /// </summary>
    public float needExp;
    /// <summary>
    /// 是否移除广告
    /// </summary>
    private bool removeads = false;

    #endregion

    public const string CONST_REMOVEADS = "CONST_REMOVEADS";

    #region 游戏数据
    /// <summary>
    /// Best scores for endless and timed modes, one-way and two-way, saved as floats with 0 as the
    /// default.
    /// </summary>
    private float endLessOneScore, endLessTwoScore, timeOneScore, timeTwoScore;
    private int coins;
    private int tickets;
    //当前日期
    private int year;
    //当前日期
    private int month;
    //当前日期
    private int day;
    //当前时间
    private int hour;
    //当前时间
    private int minute;
    //当前时间
    private int second;
    #endregion
    private int tLevel = -1;
    #region 游戏模式是否可用
    /// <summary>
    /// true means locked. These take a level-based default only while no key is saved; after that
    /// the stored value wins, so raising CurLevel alone unlocks nothing and the matching setter has
    /// to be called.
    /// </summary>
    private bool endlessOneWayLocked, endlessTwoWayLocked, timeOneWayLocked, timeTwoWayLocked, freeOneWayLocked, freeTwoWayLocked;
    private bool scene0dayLocked, scene1dayLocked, scene2dayLocked, scene3dayLocked;
    private bool scene0duskLocked, scene1duskLocked, scene2duskLocked, scene3duskLocked;
    private bool scene0nightLocked, scene1nightLocked, scene2nightLocked, scene3nightLocked;
    #endregion

    #region Key
    public const string STR_ENDLESS_ONE_SCORE = "STR_ENDLESS_ONE_SCORE";

    public const string STR_ENDLESS_TWO_SCORE = "STR_ENDLESS_TWO_SCORE";

    public const string STR_TIME_ONE_SCORE = "STR_TIME_ONE_SCORE";

    public const string STR_TIME_TWO_SCORE = "STR_TIME_TWO_SCORE";

    public const string STR_ENDLESS_ONE_WAY = "STR_ENDLESS_ONE_WAY";

    public const string STR_ENDLESS_TWO_WAY = "STR_ENDLESS_TWO_WAY";

    public const string STR_TIME_ONE_WAY = "STR_TIME_ONE_WAY";

    public const string STR_TIME_TWO_WAY = "STR_TIME_TWO_WAY";

    public const string STR_FREE_ONE_WAY = "STR_FREE_ONE_WAY";

    public const string STR_FREE_TWO_WAY = "STR_FREE_TWO_WAY";

    public const string STR_SCENE0_DAY = "STR_SCENE0_DAY";
    public const string STR_SCENE1_DAY = "STR_SCENE1_DAY";
    public const string STR_SCENE2_DAY = "STR_SCENE2_DAY";
    public const string STR_SCENE3_DAY = "STR_SCENE3_DAY";

    public const string STR_SCENE0_DUSK = "STR_SCENE0_DUSK";
    public const string STR_SCENE1_DUSK = "STR_SCENE1_DUSK";
    public const string STR_SCENE2_DUSK = "STR_SCENE2_DUSK";
    public const string STR_SCENE3_DUSK = "STR_SCENE3_DUSK";

    public const string STR_SCENE0_NIGHT = "STR_SCENE0_NIGHT";
    public const string STR_SCENE1_NIGHT = "STR_SCENE1_NIGHT";
    public const string STR_SCENE2_NIGHT = "STR_SCENE2_NIGHT";
    public const string STR_SCENE3_NIGHT = "STR_SCENE3_NIGHT";

    public const string STR_RATE = "STR_RATE";
    #endregion

    #region 标记
    private bool gameRated;
    #endregion

    public Player()
    {
        removeads = PlayerPrefs.GetBool(CONST_REMOVEADS, false);
        gameRated = PlayerPrefs.GetBool(STR_RATE, false);

        // Must be read before the lines below, since needExp and every lock default are computed
        // from curLevel.
        curLevel = PlayerPrefs.GetInt(STR_LEVEL, 1);
        coins = PlayerPrefs.GetInt(STR_COINS, GameData.defaultCoins);
        tickets = PlayerPrefs.GetInt(STR_TICKETS, GameData.defaultTickets);
        curExp = PlayerPrefs.GetFloat(STR_EXP, 0f);
        // A fresh save has curLevel 1, giving needExp = upNeedExp[0] = 11; a stored level of 0 or
        // above 49 throws here.
        needExp = GameData.upNeedExp[curLevel - 1];

        // The date and time are kept as six separate keys with fixed defaults; nothing here checks
        // that they form a valid date.
        year = PlayerPrefs.GetInt(STR_YEAR, 2017);
        month = PlayerPrefs.GetInt(STR_MOU, 7);
        day = PlayerPrefs.GetInt(STR_DAY, 1);
        hour = PlayerPrefs.GetInt(STR_HOU, 1);
        minute = PlayerPrefs.GetInt(STR_MIN, 17);
        second = PlayerPrefs.GetInt(STR_SCE, 0);

        endLessOneScore = PlayerPrefs.GetFloat(STR_ENDLESS_ONE_SCORE, 0f);
        endLessTwoScore = PlayerPrefs.GetFloat(STR_ENDLESS_TWO_SCORE, 0f);
        timeOneScore = PlayerPrefs.GetFloat(STR_TIME_ONE_SCORE, 0f);
        timeTwoScore = PlayerPrefs.GetFloat(STR_TIME_TWO_SCORE, 0f);

        // Default lock is curLevel < unlock level: a first run at level 5 leaves endless one-way
        // (2) open but time one-way (6) and the higher modes locked; a saved key overrides this.
        endlessOneWayLocked = PlayerPrefs.GetBool(STR_ENDLESS_ONE_WAY, (curLevel < GameData.endlessOneWayLockedLevel));
        endlessTwoWayLocked = PlayerPrefs.GetBool(STR_ENDLESS_TWO_WAY, (curLevel < GameData.endlessTwoWayLockedLevel));
        timeOneWayLocked = PlayerPrefs.GetBool(STR_TIME_ONE_WAY, (curLevel < GameData.timeOneWayLockedLevel));
        timeTwoWayLocked = PlayerPrefs.GetBool(STR_TIME_TWO_WAY, (curLevel < GameData.timeTwoWayLockedLevel));
        freeOneWayLocked = PlayerPrefs.GetBool(STR_FREE_ONE_WAY, (curLevel < GameData.freeOneWayLockedLevel));
        freeTwoWayLocked = PlayerPrefs.GetBool(STR_FREE_TWO_WAY, (curLevel < GameData.freeTwoWayLockedLevel));

        // Scenes follow the same rule; a fresh level-1 player has all twelve pairs locked, since
        // the lowest scene unlock level is 2.
        scene0dayLocked = PlayerPrefs.GetBool(STR_SCENE0_DAY, (curLevel < GameData.scene0dayLockedLevel));
        scene0duskLocked = PlayerPrefs.GetBool(STR_SCENE0_DUSK, (curLevel < GameData.scene0duskLockedLevel));
        scene0nightLocked = PlayerPrefs.GetBool(STR_SCENE0_NIGHT, (curLevel < GameData.scene0nightLockedLevel));

        scene1dayLocked = PlayerPrefs.GetBool(STR_SCENE1_DAY, (curLevel < GameData.scene1dayLockedLevel));
        scene1duskLocked = PlayerPrefs.GetBool(STR_SCENE1_DUSK, (curLevel < GameData.scene1duskLockedLevel));
        scene1nightLocked = PlayerPrefs.GetBool(STR_SCENE1_NIGHT, (curLevel < GameData.scene1nightLockedLevel));

        scene2dayLocked = PlayerPrefs.GetBool(STR_SCENE2_DAY, (curLevel < GameData.scene2dayLockedLevel));
        scene2duskLocked = PlayerPrefs.GetBool(STR_SCENE2_DUSK, (curLevel < GameData.scene2duskLockedLevel));
        scene2nightLocked = PlayerPrefs.GetBool(STR_SCENE2_NIGHT, (curLevel < GameData.scene2nightLockedLevel));

        scene3dayLocked = PlayerPrefs.GetBool(STR_SCENE3_DAY, (curLevel < GameData.scene3dayLockedLevel));
        scene3duskLocked = PlayerPrefs.GetBool(STR_SCENE3_DUSK, (curLevel < GameData.scene3duskLockedLevel));
        scene3nightLocked = PlayerPrefs.GetBool(STR_SCENE3_NIGHT, (curLevel < GameData.scene3nightLockedLevel));
    }

    public bool GameRated
    {
        get
        {
            return gameRated;
        }

        set
        {
            this.gameRated = value;
            PlayerPrefs.SetBool(STR_RATE, value);
        }
    }


    //是否移除广告
    public bool RemoveAds
    {
        get { return removeads; }
        // Saved under CONST_REMOVEADS with default false; written but not flushed here.
        set
        {
            removeads = value;
            PlayerPrefs.SetBool(CONST_REMOVEADS, value);
        }
    }

    //门票
    public int Tickets
    {
        get { return tickets; }
        // No check for negative counts; the value is stored as given.
        set
        {
            tickets = value;
            PlayerPrefs.SetInt(STR_TICKETS, tickets);
        }
    }

    //当前日期
    public int Year
    {
        get
        {
            return year;
        }

        set
        {
            year = value;
            PlayerPrefs.SetInt(STR_YEAR, year);
        }
    }
    //当前日期
    public int Month
    {
        get
        {
            return month;
        }

        set
        {
            month = value;
            PlayerPrefs.SetInt(STR_MOU, month);
        }
    }
    //当前日期
    public int Day
    {
        get
        {
            return day;
        }

        set
        {
            day = value;
            PlayerPrefs.SetInt(STR_DAY, day);
        }
    }
    //当前时间
    public int Hour
    {
        get
        {
            return hour;
        }
        set
        {
            hour = value;
            PlayerPrefs.SetInt(STR_HOU, hour);
        }
    }
    //当前时间
    public int Minute
    {
        get
        {
            return minute;
        }

        set
        {
            minute = value;
            PlayerPrefs.SetInt(STR_MIN, minute);
        }
    }
    //当前时间
    public int Second
    {
        get
        {
            return second;
        }

        set
        {
            second = value;
            PlayerPrefs.SetInt(STR_SCE, second);
        }
    }

    public float EndLessOneScore
    {
        get
        {
            return endLessOneScore;
        }

        set
        {
            endLessOneScore = value;
            PlayerPrefs.SetFloat(STR_ENDLESS_ONE_SCORE, value);
        }
    }

    public float EndLessTwoScore
    {
        get
        {
            return endLessTwoScore;
        }

        set
        {
            endLessTwoScore = value;
            PlayerPrefs.SetFloat(STR_ENDLESS_TWO_SCORE, value);
        }
    }

    public float TimeOneScore
    {
        get
        {
            return timeOneScore;
        }

        set
        {
            timeOneScore = value;
            PlayerPrefs.SetFloat(STR_TIME_ONE_SCORE, value);
        }
    }

    public float TimeTwoScore
    {
        get
        {
            return timeTwoScore;
        }

        set
        {
            timeTwoScore = value;
            PlayerPrefs.SetFloat(STR_TIME_TWO_SCORE, value);
        }
    }
    //玩家现有金币
    public int Coins
    {
        get
        {
            return coins;
        }

        // The one Player setter that flushes, so a balance change reaches storage at once.
        set
        {
            this.coins = value;
            PlayerPrefs.SetInt(STR_COINS, value);
            PlayerPrefs.Flush();

        }
    }

    /// <summary>
    /// Lock setters only record the flag and never compare it with CurLevel, so unlocking after a
    /// level-up needs an explicit call to the matching setter.
    /// </summary>
    public bool EndlessOneWayLocked
    {
        get
        {
            return endlessOneWayLocked;
        }

        set
        {
            endlessOneWayLocked = value;
            PlayerPrefs.SetBool(STR_ENDLESS_ONE_WAY, value);
        }
    }

    public bool EndlessTwoWayLocked
    {
        get
        {
            return endlessTwoWayLocked;
        }

        set
        {
            endlessTwoWayLocked = value;
            PlayerPrefs.SetBool(STR_ENDLESS_TWO_WAY, value);
        }
    }

    public bool TimeOneWayLocked
    {
        get
        {
            return timeOneWayLocked;
        }

        set
        {
            timeOneWayLocked = value;
            PlayerPrefs.SetBool(STR_TIME_ONE_WAY, value);
        }
    }

    public bool TimeTwoWayLocked
    {
        get
        {
            return timeTwoWayLocked;
        }

        set
        {
            timeTwoWayLocked = value;
            PlayerPrefs.SetBool(STR_TIME_TWO_WAY, value);
        }
    }

    public bool FreeOneWayLocked
    {
        get
        {
            return freeOneWayLocked;
        }

        set
        {
            freeOneWayLocked = value;
            PlayerPrefs.SetBool(STR_FREE_ONE_WAY, value);
        }
    }

    public bool FreeTwoWayLocked
    {
        get
        {
            return freeTwoWayLocked;
        }

        set
        {
            freeTwoWayLocked = value;
            PlayerPrefs.SetBool(STR_FREE_TWO_WAY, value);
        }
    }
    /// <summary>
    /// Scene locks come in day, dusk and night groups for scenes 0 to 3, each with its own
    /// STR_SCENE key.
    /// </summary>
    public bool Scene0DayLocked
    {
        get
        {
            return scene0dayLocked;
        }

        set
        {
            scene0dayLocked = value;
            PlayerPrefs.SetBool(STR_SCENE0_DAY, value);
        }
    }

    public bool Scene1DayLocked
    {
        get
        {
            return scene1dayLocked;
        }

        set
        {
            scene1dayLocked = value;
            PlayerPrefs.SetBool(STR_SCENE1_DAY, value);
        }
    }

    public bool Scene2DayLocked
    {
        get
        {
            return scene2dayLocked;
        }

        set
        {
            scene2dayLocked = value;
            PlayerPrefs.SetBool(STR_SCENE2_DAY, value);
        }
    }

    public bool Scene3DayLocked
    {
        get
        {
            return scene3dayLocked;
        }

        set
        {
            scene3dayLocked = value;
            PlayerPrefs.SetBool(STR_SCENE3_DAY, value);
        }
    }

    public bool Scene0DuskLocked
    {
        get
        {
            return scene0duskLocked;
        }

        set
        {
            scene0duskLocked = value;
            PlayerPrefs.SetBool(STR_SCENE0_DUSK, value);
        }
    }

    public bool Scene1DuskLocked
    {
        get
        {
            return scene1duskLocked;
        }

        set
        {
            scene1duskLocked = value;
            PlayerPrefs.SetBool(STR_SCENE1_DUSK, value);
        }
    }

    public bool Scene2DuskLocked
    {
        get
        {
            return scene2duskLocked;
        }

        set
        {
            scene2duskLocked = value;
            PlayerPrefs.SetBool(STR_SCENE2_DUSK, value);
        }
    }

    public bool Scene3DuskLocked
    {
        get
        {
            return scene3duskLocked;
        }

        set
        {
            scene3duskLocked = value;
            PlayerPrefs.SetBool(STR_SCENE3_DUSK, value);
        }
    }

    public bool Scene0NightLocked
    {
        get
        {
            return scene0nightLocked;
        }

        set
        {
            scene0nightLocked = value;
            PlayerPrefs.SetBool(STR_SCENE0_NIGHT, value);
        }
    }

    public bool Scene1NightLocked
    {
        get
        {
            return scene1nightLocked;
        }

        set
        {
            scene1nightLocked = value;
            PlayerPrefs.SetBool(STR_SCENE1_NIGHT, value);
        }
    }

    public bool Scene2NightLocked
    {
        get
        {
            return scene2nightLocked;
        }

        set
        {
            scene2nightLocked = value;
            PlayerPrefs.SetBool(STR_SCENE2_NIGHT, value);
        }
    }

    public bool Scene3NightLocked
    {
        get
        {
            return scene3nightLocked;
        }

        set
        {
            scene3nightLocked = value;
            PlayerPrefs.SetBool(STR_SCENE3_NIGHT, value);
        }
    }

    public int CurLevel
    {
        get
        {
            return curLevel;
        }

        // Assigns the level, recomputes needExp from it, then saves; a value outside 1 to 49
        // throws while indexing upNeedExp, after curLevel has changed in memory but before the
        // level is saved.
        set
        {
            curLevel = value;
            needExp = GameData.upNeedExp[curLevel - 1];
            PlayerPrefs.SetInt(STR_LEVEL, value);
        }
    }

    public float CurrentExp
    {
        get
        {
            return curExp;
        }

        // Stores the experience as given; nothing here compares it with needExp or raises the
        // level, so a level-up needs a separate CurLevel set.
        set
        {
            curExp = value;
            PlayerPrefs.SetFloat(STR_EXP, value);
        }
    }

}
