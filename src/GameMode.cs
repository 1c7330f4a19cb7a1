/// <summary>
/// Four mode values, numbered zero to three in declared order.
/// </summary>
public enum GameMode
{
	CAREER,
	ENDLESS,
	TIME,
	FREE,
}
