/*
 * Keeps one car's saved state: the constructor pulls price and unlock type from GameDataGet's
 * catalog, then reads the lock flag, four upgrade levels and body color from
 * PreviewLabs.PlayerPrefs under keys made of a constant plus the car id. Each setter writes its
 * value back under the same key. The read-only properties turn the levels into catalog lookups:
 * Current* at the stored level, Next* one above it, and Max* at the upgrade cap, which the *Max
 * flags also compare against. Stat and price values are not cached, so each read queries
 * GameDataGet again.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Car
{
    /// <summary>
    /// Every key gets the car id appended, so car 3's lock flag is saved under "C.active3" and its
    /// speed level under "INT_SPEEDLEVEL3"; renaming a constant leaves earlier saved values under
    /// the old key.
    /// </summary>
    public const string STR_CARACTIVE = "C.active";
    public const string INT_SPEEDLEVEL = "INT_SPEEDLEVEL";
    public const string INT_BRAKELEVEL = "INT_BRAKELEVEL";
    public const string INT_FUELLEVEL = "INT_FUELLEVEL";
    public const string INT_ACCLEVEL = "INT_ACCLEVEL";

    public const string STR_COLOR = "STR_COLOR";

    public CarLevel carLevel;
    private float currentFuel, currentSpeed;
    public int id;
    private int level;
    private bool locked;
    private int fuelLevel, speedLevel, brakeLevel, accLevel;
    private Color color;
    public float maxSteerAngle;
    public string name;

    public Car(int id)
    {
        this.id = id;
        CarData carInfo = GameDataGet.Instance.GetCarInfoCoinOrDiaAndPrice(id);
        // The last entry GetCarInfos returns for this car is the upgrade cap. The *Max flags
        // compare against its level, and MaxSpeed, MaxBrake, MaxFuel and MaxAcc look it up.
        level = GameDataGet.Instance.GetCarInfos(id).Count - 1;
        price = carInfo.price;
        unLockType = carInfo.unLockType;

        // Defaults to true, so a car with no saved entry starts locked until Locked is set to
        // false.
        locked = PlayerPrefs.GetBool(STR_CARACTIVE + this.id, true);

        // Upgrade levels start at 0 when nothing is saved and are used directly as catalog levels
        // by the Current*, Next* and *Max members.
        speedLevel = PlayerPrefs.GetInt(INT_SPEEDLEVEL + this.id, 0);
        brakeLevel = PlayerPrefs.GetInt(INT_BRAKELEVEL + this.id, 0);
        fuelLevel = PlayerPrefs.GetInt(INT_FUELLEVEL + this.id, 0);
        accLevel = PlayerPrefs.GetInt(INT_ACCLEVEL + this.id, 0);

        // The fallback color is the "_Color" of the body material on the prefab at index id, so id
        // must also be a valid index into GameContext.gameContext.prefabs; once a color is saved
        // the prefab is only read for this default.
        color = PlayerPrefs.GetColor(STR_COLOR + this.id, GameContext.gameContext.prefabs[id].bodyMaterial.GetColor("_Color"));
    }

    public Color Color
    {
        get { return color; }
        set
        {
            color = value;
            PlayerPrefs.SetColor(STR_COLOR + this.id, value);
        }
    }

    public bool Locked
    {
        get { return locked; }
        set
        {
            // The only Car setter that calls Flush, so a lock change reaches storage at once
            // instead of waiting for a later Flush.
            locked = value;
            PlayerPrefs.SetBool(STR_CARACTIVE + this.id, value);
            PlayerPrefs.Flush();
        }
    }

    public int SpeedLevel
    {
        get { return speedLevel; }
        set
        {
            // No bounds check: keep the level between 0 and the cap, since Current* and Next* look
            // up the stored level as given.
            speedLevel = value;
            PlayerPrefs.SetInt(INT_SPEEDLEVEL + this.id, value);
        }
    }

    public int BrakeLevel
    {
        get { return brakeLevel; }
        set
        {
            brakeLevel = value;
            PlayerPrefs.SetInt(INT_BRAKELEVEL + this.id, value);
        }
    }

    public int FuelLevel
    {
        get { return fuelLevel; }
        set
        {
            fuelLevel = value;
            PlayerPrefs.SetInt(INT_FUELLEVEL + this.id, value);
        }
    }

    public int AccLevel
    {
        get { return accLevel; }
        set
        {
            accLevel = value;
            PlayerPrefs.SetInt(INT_ACCLEVEL + this.id, value);
        }
    }

    public bool SpeedMax
    {
        // With four catalog entries the cap is 3, so levels 0, 1 and 2 give false and 3 gives
        // true; >= also treats a stored level above the cap as maxed.
        get { return speedLevel >= level; }
    }

    public bool FuelMax
    {
        get { return fuelLevel >= level; }
    }

    public bool BrakeMax
    {
        get { return brakeLevel >= level; }
    }

    public bool AccMax
    {
        get { return accLevel >= level; }
    }

    public int NextSpeedPrice
    {
        // Reads the entry one above the current level, so it is meaningful only while SpeedMax is
        // false; at the cap level + 1 is past the last catalog entry. The same holds for every
        // Next* member.
        get { return GameDataGet.Instance.GetCarInfoSpeed(id, speedLevel + 1).price; }
    }

    public CoinDiamond NextSpeedCoinOrDiamond
    {
        get { return GameDataGet.Instance.GetCarInfoSpeed(id, speedLevel + 1).coinDiamond; }
    }

    public int NextBrakePrice
    {
        get { return GameDataGet.Instance.GetCarInfoBrake(id, brakeLevel + 1).price; }
    }

    public CoinDiamond NextBrakeCoinsOrDiamond
    {
        get { return GameDataGet.Instance.GetCarInfoBrake(id, brakeLevel + 1).coinDiamond; }
    }

    public int NextFuelPrice
    {
        // Fuel price, current, next and max values all come from GetCarInfoNos.
        get { return GameDataGet.Instance.GetCarInfoNos(id, fuelLevel + 1).price; }
    }

    public CoinDiamond NextFuelCoinsOrDiamond
    {
        get { return GameDataGet.Instance.GetCarInfoNos(id, fuelLevel + 1).coinDiamond; }
    }

    public int NextAccCoins
    {
        get { return GameDataGet.Instance.GetCarInfoAcc(id, accLevel + 1).price; }
    }

    public CoinDiamond NextAccCoinsOrDiamond
    {
        get { return GameDataGet.Instance.GetCarInfoAcc(id, accLevel + 1).coinDiamond; }
    }

    public float CurrentMaxSpeed
    {
        get { return GameDataGet.Instance.GetCarInfoSpeed(id, speedLevel).theValue; }
    }

    public float NextMaxSpeed
    {
        get { return GameDataGet.Instance.GetCarInfoSpeed(id, speedLevel + 1).theValue; }
    }

    public float MaxSpeed
    {
        // Looks up the cap set in the constructor, so it matches CurrentMaxSpeed once SpeedLevel
        // reaches the cap.
        get { return GameDataGet.Instance.GetCarInfoSpeed(id, level).theValue; }
    }

    public float CurrentBrake
    {
        get { return GameDataGet.Instance.GetCarInfoBrake(id, brakeLevel).theValue; }
    }

    public float NextBrake
    {
        get { return GameDataGet.Instance.GetCarInfoBrake(id, brakeLevel + 1).theValue; }
    }

    public float MaxBrake
    {
        get { return GameDataGet.Instance.GetCarInfoBrake(id, level).theValue; }
    }

    public float CurrentFuel
    {
        get { return GameDataGet.Instance.GetCarInfoNos(id, fuelLevel).theValue; }
    }

    public float NextFuel
    {
        get { return GameDataGet.Instance.GetCarInfoNos(id, fuelLevel + 1).theValue; }
    }

    public float MaxFuel
    {
        get { return GameDataGet.Instance.GetCarInfoNos(id, level).theValue; }
    }

    public float CurrentAcc
    {
        get { return GameDataGet.Instance.GetCarInfoAcc(id, accLevel).theValue; }
    }

    public float NextAcc
    {
        get { return GameDataGet.Instance.GetCarInfoAcc(id, accLevel + 1).theValue; }
    }

    public float MaxAcc
    {
        get { return GameDataGet.Instance.GetCarInfoAcc(id, level).theValue; }
    }
    private UnLockType unLockType;
    /// <summary>
    /// Copied from the catalog in the constructor; unlike the upgrade levels it is never saved to
    /// PlayerPrefs.
    /// </summary>
    public int price;
}
