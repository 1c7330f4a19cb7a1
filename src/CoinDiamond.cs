/// <summary>
/// The currency an upgrade is paid in; None cannot be paid.
/// </summary>
public enum CoinDiamond
{
	None,
	Coin,
}
