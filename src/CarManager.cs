using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 车辆管理: one Car per car prefab, the car shown in the garage and the colour being previewed.
/// </summary>
public class CarManager
{
    public static CarManager Instance;

    public List<Car> carList = new List<Car>();

    public Car currentCar;

    /// <summary>
    /// The colour being previewed; it is saved on the car only when applied.
    /// </summary>
    public Color currentColor;

    int index;

    public CarManager(int count)
    {
        Instance = this;

        for (int i = 0; i < count; i++)
        {
            carList.Add(new Car(i));
        }
        // The first car is owned from the start, as the first map is open.
        carList[0].Locked = false;
        currentCar = carList[0];
    }

    /// <summary>
    /// Moves currentCar to the next car, wrapping round, and returns it.
    /// </summary>
    public Car GetNextCar()
    {
        index = (index + 1) % carList.Count;
        currentCar = carList[index];
        return currentCar;
    }

    public Car GetPreCar()
    {
        index = (index + carList.Count - 1) % carList.Count;
        currentCar = carList[index];
        return currentCar;
    }
}
