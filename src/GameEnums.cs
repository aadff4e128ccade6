/// <summary>
/// Three writable static strings, each set to its own field's name.
/// </summary>
public static class GameEnums {
	public static string NoAds = "NoAds";
	public static string Coins = "Coins";
	public static string Keys = "Keys";
}
