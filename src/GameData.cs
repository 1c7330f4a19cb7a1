//游戏数据
public class GameData
{
    #region 车辆基础参数

    /// <summary>
    /// Top speed for car 0 at each of four upgrade levels, lowest first; every carNMaxSpeed table
    /// has four ascending entries and the numeral is the car index.
    /// </summary>
    private static float[] car0MaxSpeed = { 135, 140, 145, 150 };

    private static float[] car1MaxSpeed = { 140, 145, 150, 155 };

    private static float[] car2MaxSpeed = { 145, 150, 155, 160 };

    private static float[] car3MaxSpeed = { 150, 160, 170, 180 };

    private static float[] car4MaxSpeed = { 155, 165, 175, 185 };

    private static float[] car5MaxSpeed = { 160, 170, 180, 190 };

    private static float[] car6MaxSpeed = { 165, 180, 195, 210 };

    private static float[] car7MaxSpeed = { 170, 185, 200, 215 };

    private static float[] car8MaxSpeed = { 175, 190, 205, 220 };

    private static float[] car9MaxSpeed = { 180, 195, 210, 225 };

    private static float[] car10MaxSpeed = { 185, 200, 215, 230 };

    /// <summary>
    /// Acceleration per upgrade level, four entries per car; each car starts 0.5 above the previous
    /// car and gains 0.5 per level.
    /// </summary>
    private static float[] car0Acc = { 8.5f, 9f, 9.5f, 10f };
    private static float[] car1Acc = { 9, 9.5f, 10, 10.5f };
    private static float[] car2Acc = { 9.5f, 10, 10.5f, 11 };
    private static float[] car3Acc = { 10, 10.5f, 11, 11.5f };
    private static float[] car4Acc = { 10.5f, 11, 11.5f, 12 };
    private static float[] car5Acc = { 11, 11.5f, 12, 12.5f };
    private static float[] car6Acc = { 11.5f, 12, 12.5f, 13 };
    private static float[] car7Acc = { 12, 12.5f, 13, 13.5f };
    private static float[] car8Acc = { 12.5f, 13, 13.5f, 14 };
    private static float[] car9Acc = { 13, 13.5f, 14, 14.5f };
    private static float[] car10Acc = { 13.5f, 14, 14.5f, 15 };

    /// <summary>
    /// Brake values, four per car, each level 2 higher than the one before.
    /// </summary>
    private static float[] car0Brake = { 20, 22, 24, 26 };
    private static float[] car1Brake = { 26, 28, 30, 32 };
    private static float[] car2Brake = { 30, 32, 34, 36 };
    private static float[] car3Brake = { 34, 36, 38, 40 };
    private static float[] car4Brake = { 35, 37, 39, 41 };
    private static float[] car5Brake = { 37, 39, 41, 43 };
    private static float[] car6Brake = { 38, 40, 42, 44 };
    private static float[] car7Brake = { 40, 42, 44, 46 };
    private static float[] car8Brake = { 42, 44, 46, 48 };
    private static float[] car9Brake = { 43, 45, 47, 49 };
    private static float[] car10Brake = { 44, 46, 48, 50 };

    /// <summary>
    /// Fuel values, four per car; here the step between levels varies by car, from 0.5 for car 0 to
    /// 3 for car 9's first step.
    /// </summary>
    private static float[] car0Fuel = { 5, 5.5f, 6, 6.5f };
    private static float[] car1Fuel = { 5, 6, 7, 8 };
    private static float[] car2Fuel = { 6, 7, 8, 9 };
    private static float[] car3Fuel = { 6, 7.5f, 9, 10.5f };
    private static float[] car4Fuel = { 7f, 9, 11, 13 };
    private static float[] car5Fuel = { 9, 10, 11, 12 };
    private static float[] car6Fuel = { 10, 11, 12, 13 };
    private static float[] car7Fuel = { 8, 10, 12, 14 };
    private static float[] car8Fuel = { 9, 11, 13, 15 };
    private static float[] car9Fuel = { 9, 12, 14, 16 };
    private static float[] car10Fuel = { 10, 13, 15, 17 };

    #endregion

    #region 玩家升级属性
    /// <summary>
    /// Experience needed at each player level: entry n - 1 is 11 * n, 49 entries in all. Player
    /// reads it as upNeedExp[curLevel - 1], so level 1 needs 11 and level 49 needs 539, and a level
    /// outside 1 to 49 throws IndexOutOfRangeException.
    /// </summary>
    public static int[] upNeedExp = { 11, 22, 33, 44, 55, 66, 77, 88, 99, 110, 121, 132, 143, 154, 165, 176, 187, 198, 209, 220, 231, 242, 253, 264, 275, 286, 297, 308, 319, 330, 341, 352, 363, 374, 385, 396, 407, 418, 429, 440, 451, 462, 473, 484, 495, 506, 517, 528, 539 };

    #endregion
    #region 默认属性
    /// <summary>
    /// Starting coins and tickets, used by Player only while no value has been saved.
    /// </summary>
    public static int defaultCoins = 1000;

    public static int defaultTickets = 1;
    #endregion


    #region 游戏模式解锁等级
    /// <summary>
    /// Player level at which each mode unlocks: Player defaults a lock to curLevel &lt; value, so
    /// with 2 a level-1 player finds endless one-way locked and a level-2 player finds it open.
    /// </summary>
    public static int endlessOneWayLockedLevel = 2;
    public static int endlessTwoWayLockedLevel = 20;
    public static int timeOneWayLockedLevel = 6;
    public static int timeTwoWayLockedLevel = 24;
    public static int freeOneWayLockedLevel = 14;
    public static int freeTwoWayLockedLevel = 32;

    //不同天气地图解锁等级
    public static int scene0dayLockedLevel = 2;
    /// <summary>
    /// Same rule per scene and time of day; scene0 day opens first at level 2 and scene3 night last
    /// at 40.
    /// </summary>
    public static int scene0duskLockedLevel = 10;
    public static int scene0nightLockedLevel = 16;
    public static int scene1dayLockedLevel = 12;
    public static int scene1duskLockedLevel = 18;
    public static int scene1nightLockedLevel = 28;
    public static int scene2dayLockedLevel = 22;
    public static int scene2duskLockedLevel = 30;
    public static int scene2nightLockedLevel = 36;
    public static int scene3dayLockedLevel = 34;
    public static int scene3duskLockedLevel = 38;
    public static int scene3nightLockedLevel = 40;
    #endregion


}
