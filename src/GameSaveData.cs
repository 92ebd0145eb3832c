/// <summary>
/// PlayerPrefs keys: prefs_v1 to prefs_v10 are the car flags, then the unlocked counts.
/// </summary>
public class GameSaveData
{
	public const string prefs_v1 = "prefs_v1";
	public const string prefs_v2 = "prefs_v2";
	public const string prefs_v3 = "prefs_v3";
	public const string prefs_v4 = "prefs_v4";
	public const string prefs_v5 = "prefs_v5";
	public const string prefs_v6 = "prefs_v6";
	public const string prefs_v7 = "prefs_v7";
	public const string prefs_v8 = "prefs_v8";
	public const string prefs_v9 = "prefs_v9";
	public const string prefs_v10 = "prefs_v10";
	public const string prefs_unlockedLevels = "prefs_unlockedLevels";
	public const string prefs_unlockedCars = "prefs_unlockedCars";
}
