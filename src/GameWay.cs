/// <summary>
/// Three values numbered zero to two; No is two.
/// </summary>
public enum GameWay
{
	One,
	Two,
	No,
}
