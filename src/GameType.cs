/// <summary>
/// Four type values, numbered zero to three; Nothing is three.
/// </summary>
public enum GameType
{
	Prop,
	Distance,
	Miss,
	Nothing,
}
