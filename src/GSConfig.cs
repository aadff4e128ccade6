/// <summary>
/// Holds one leaderboard id as a writable static string.
/// </summary>
public static class GSConfig {
	public static string LB_1 = "LEADERBOARD_ID";
}
