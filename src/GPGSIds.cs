/// <summary>
/// Groups five achievement identifiers and one leaderboard identifier as compile-time string
/// constants, so callers can refer to each by name and the compiler inlines the literal.
/// </summary>
public static class GPGSIds
{
	public const string achievement_advanced__racer = "ACHIEVEMENT_ADVANCED_RACER_ID";

	public const string achievement_master_racer = "ACHIEVEMENT_MASTER_RACER_ID";

	public const string achievement_primary_racer = "ACHIEVEMENT_PRIMARY_RACER_ID";

	public const string achievement_elite__racer = "ACHIEVEMENT_ELITE_RACER_ID";

	public const string achievement_middle__racer = "ACHIEVEMENT_MIDDLE_RACER_ID";

	public const string leaderboard_high_level_rank = "LEADERBOARD_HIGH_LEVEL_RANK_ID";
}
