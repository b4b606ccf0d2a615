/// <summary>
/// The PlayerPrefs key names.
/// </summary>
public class gameEnum
{
	/// <summary>
	/// The tests store NoAds, gplusclicked and the gun flags as the string "true", and
	/// Zombieskilled and LevelsUnlocked as integers.
	/// </summary>
	public static string Zombieskilled = "Zombieskilled";
	public static string LevelsUnlocked = "LevelsUnlocked";
	public static string NoAds = "NoAds";
	public static string Gun2unlocked = "Gun2unlocked";
	public static string Gun3unlocked = "Gun3unlocked";
	public static string Gun4unlocked = "Gun4unlocked";
	public static string Gun5unlocked = "Gun5unlocked";
	public static string Gun6unlocked = "Gun6unlocked";
	public static string gplusclicked = "gplusclicked";
}
