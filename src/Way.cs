/// <summary>
/// The four lanes, in RoadSetting.roadWay order.
/// </summary>
public enum Way
{
	One,
	Two,
	Three,
	Foure,
}
