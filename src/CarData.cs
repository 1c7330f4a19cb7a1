/// <summary>
/// A car's unlock price, filled by GameDataGet.GetCarInfoCoinOrDiaAndPrice.
/// </summary>
public class CarData
{
    public UnLockType unLockType;
    public int price;
    public string carName;
}
