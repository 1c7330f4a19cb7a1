/// <summary>
/// Type of Car.carLevel, which nothing reads.
/// </summary>
public enum CarLevel
{
}
