/// <summary>
/// Holds the string keys for background music and sound effects as constants, so callers pass these
/// names instead of literals. Most values repeat their field name, while the two background-music
/// entries use BGM0 and BGM1.
/// </summary>
public class MusicName
{
		public const string BGMName0 = "BGM0";
		public const string BGMName1 = "BGM1";
		public const string ZQ = "ZQ";
		public const string medium_horn_0 = "medium_horn_0";
		public const string medium_horn_1 = "medium_horn_1";
		public const string Collsion = "Collsion";
		public const string dq = "dq";
		public const string MoneyCounter = "MoneyCounter";
		public const string ClockTicking = "ClockTicking";
		public const string Failed = "Failed";
		public const string Success = "Success";
		public const string coins = "coins";
		public const string click = "click";
		public const string Car_Horn2 = "Car_Horn2";
		public const string CarUp = "CarUp";
		public const string Moca = "Moca";
		public const string gear = "gear";
}
