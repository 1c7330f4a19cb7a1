/// <summary>
/// The currency a car is unlocked with, the first entry of a car row's price.
/// </summary>
public enum UnLockType
{
	None,
	Coin,
}
