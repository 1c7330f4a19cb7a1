using System;

/// <summary>
/// One row of the car table: a car at one upgrade level. price is [unlock type, amount]; each
/// upgrade column is [currency, price, value] for that level.
/// </summary>
[Serializable]
public class CarInfoConfigSheet
{
    public int carid;
    public string carname;
    public int[] price;
    public float[] carMaxSpeed;
    public float[] carAcc;
    public int[] carBrake;
    public float[] carNos;
}
