/*
 * Reads car and map configuration from two assets under Resources and answers lookups on them. The
 * constructor stores the object in the static Instance and loads both assets; each lookup reloads
 * an asset only while its field is still null. Car lookups collect every config row whose carid
 * matches, in asset order, and treat a row's position in that list as an upgrade level. Levels
 * past the end are clamped to the last row. Map lookups index the map array directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameDataGet
{
    public static GameDataGet Instance;
    public CarInfoConfigSheetSerializableSet carInfoSet;
    public MapInfoConfigSheetSerializableSet mapInfoSet;

    public GameDataGet()
    {
        GameDataGet.Instance = this;
        this.InitCarInfo();
        this.InitMapInfo();
    }

    private void InitCarInfo()
    {
        // Returns early once loaded; if the asset is missing or of another type, the field stays
        // null and the next lookup tries again.
        if (this.carInfoSet != null)
            return;
        this.carInfoSet = Resources.Load("CarInfoConfigSheetSerializableSet") as CarInfoConfigSheetSerializableSet;
    }

    private void InitMapInfo()
    {
        if (this.mapInfoSet != null)
            return;
        this.mapInfoSet = Resources.Load("MapInfoConfigSheetSerializableSet") as MapInfoConfigSheetSerializableSet;
    }

    public List<CarInfoConfigSheet> GetCarInfos(int carid)
    {
        this.InitCarInfo();
        List<CarInfoConfigSheet> carInfoConfigSheetList = new List<CarInfoConfigSheet>();
        // A linear scan over all rows, so an unknown carid yields an empty list rather than null.
        for (int index = 0; index < this.carInfoSet.CarInfoConfigs.Length; ++index)
        {
            if (this.carInfoSet.CarInfoConfigs[index].carid == carid)
                carInfoConfigSheetList.Add(this.carInfoSet.CarInfoConfigs[index]);
        }
        return carInfoConfigSheetList;
    }

    public CarData GetCarInfoCoinOrDiaAndPrice(int carid)
    {
        CarData carData = new CarData();
        List<CarInfoConfigSheet> carInfos = this.GetCarInfos(carid);
        // Only the first matching row is read: price[0] holds the unlock type and price[1] the
        // price. An unknown carid makes the empty list throw here.
        carData.unLockType = (UnLockType) carInfos[0].price[0];
        carData.price = carInfos[0].price[1];
        carData.carName = carInfos[0].carname;
        return carData;
    }

    public CarUpData GetCarInfoSpeed(int carid, int level)
    {
        CarUpData carUpData = new CarUpData();
        List<CarInfoConfigSheet> carInfos = this.GetCarInfos(carid);
        // Levels at or past the row count fall back to the last row. With 3 rows for a car, level
        // 5 reads row 2. A negative level is not caught and throws.
        if (level < carInfos.Count)
        {
            // Each stat array is a triple of currency type, price and stat value, and the first
            // two are cast to int.
            carUpData.coinDiamond = (CoinDiamond) (int) carInfos[level].carMaxSpeed[0];
            carUpData.price = (int) carInfos[level].carMaxSpeed[1];
            carUpData.theValue = carInfos[level].carMaxSpeed[2];
        }
        else
        {
            carUpData.coinDiamond = (CoinDiamond) (int) carInfos[carInfos.Count - 1].carMaxSpeed[0];
            carUpData.price = (int) carInfos[carInfos.Count - 1].carMaxSpeed[1];
            carUpData.theValue = carInfos[carInfos.Count - 1].carMaxSpeed[2];
        }
        return carUpData;
    }

    public CarUpData GetCarInfoAcc(int carid, int level)
    {
        CarUpData carUpData = new CarUpData();
        List<CarInfoConfigSheet> carInfos = this.GetCarInfos(carid);
        // Uses the same clamping and triple layout as GetCarInfoSpeed, read from the acceleration
        // array.
        if (level < carInfos.Count)
        {
            carUpData.coinDiamond = (CoinDiamond) (int) carInfos[level].carAcc[0];
            carUpData.price = (int) carInfos[level].carAcc[1];
            carUpData.theValue = carInfos[level].carAcc[2];
        }
        else
        {
            carUpData.coinDiamond = (CoinDiamond) (int) carInfos[carInfos.Count - 1].carAcc[0];
            carUpData.price = (int) carInfos[carInfos.Count - 1].carAcc[1];
            carUpData.theValue = carInfos[carInfos.Count - 1].carAcc[2];
        }
        return carUpData;
    }

    public CarUpData GetCarInfoBrake(int carid, int level)
    {
        CarUpData carUpData = new CarUpData();
        List<CarInfoConfigSheet> carInfos = this.GetCarInfos(carid);
        // Uses the same level clamp; the brake triple is read without int casts.
        if (level < carInfos.Count)
        {
            carUpData.coinDiamond = (CoinDiamond) carInfos[level].carBrake[0];
            carUpData.price = carInfos[level].carBrake[1];
            carUpData.theValue = carInfos[level].carBrake[2];
        }
        else
        {
            carUpData.coinDiamond = (CoinDiamond) carInfos[carInfos.Count - 1].carBrake[0];
            carUpData.price = carInfos[carInfos.Count - 1].carBrake[1];
            carUpData.theValue = carInfos[carInfos.Count - 1].carBrake[2];
        }
        return carUpData;
    }

    public CarUpData GetCarInfoNos(int carid, int level)
    {
        CarUpData carUpData = new CarUpData();
        List<CarInfoConfigSheet> carInfos = this.GetCarInfos(carid);
        // Uses the same level clamp and triple layout, read from the carNos array.
        if (level < carInfos.Count)
        {
            carUpData.coinDiamond = (CoinDiamond) (int) carInfos[level].carNos[0];
            carUpData.price = (int) carInfos[level].carNos[1];
            carUpData.theValue = carInfos[level].carNos[2];
        }
        else
        {
            carUpData.coinDiamond = (CoinDiamond) (int) carInfos[carInfos.Count - 1].carNos[0];
            carUpData.price = (int) carInfos[carInfos.Count - 1].carNos[1];
            carUpData.theValue = carInfos[carInfos.Count - 1].carNos[2];
        }
        return carUpData;
    }

    public MapData GetMapInfoCoinOrDiaAndPrice(int mapid)
    {
        // mapid is used as an array position and is not matched against any field, so an id
        // outside the array throws. The returned MapData copies the row field by field.
        this.InitMapInfo();
        return new MapData()
        {
            sceneID = this.mapInfoSet.MapInfoConfigs[mapid].scene_id,
            weather = this.mapInfoSet.MapInfoConfigs[mapid].weather_id,
            roadType = this.mapInfoSet.MapInfoConfigs[mapid].roadType,
            gameType = this.mapInfoSet.MapInfoConfigs[mapid].gameType,
            passTimes = this.mapInfoSet.MapInfoConfigs[mapid].passTimes,
            yellowCard = this.mapInfoSet.MapInfoConfigs[mapid].yellowCard,
            greenCard = this.mapInfoSet.MapInfoConfigs[mapid].greenCard,
            blueCard = this.mapInfoSet.MapInfoConfigs[mapid].blueCard,
            distance = this.mapInfoSet.MapInfoConfigs[mapid].distance,
            missNum = this.mapInfoSet.MapInfoConfigs[mapid].missNum,
            aiNum = this.mapInfoSet.MapInfoConfigs[mapid].ainum,
            award = this.mapInfoSet.MapInfoConfigs[mapid].award,
            exp = this.mapInfoSet.MapInfoConfigs[mapid].exp
        };
    }
}
