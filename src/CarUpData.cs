/// <summary>
/// One upgrade level of a car stat: what it is paid in, its price and the stat's value.
/// </summary>
public class CarUpData
{
    public CoinDiamond coinDiamond;
    public int price;
    public float theValue;
}
