/*
 * Keeps the game-service leaderboard and achievement IDs as static strings, records sign-in
 * success in a static flag, and unlocks achievements from counters saved in PlayerPrefs. Awake
 * hooks the instance handler to BribeviaReadXML's authentication event, and that handler is the
 * only shown code that sets isSignG. checkAchievments is static and reads the saved counts on each
 * call, so callers run it after updating those counts.
 */
using UnityEngine;

public class GSConfig : MonoBehaviour
{

	
	/// <summary>
	/// Static, so every GSConfig instance and caller shares one flag; it starts false and nothing
	/// shown sets it back.
	/// </summary>
	public static bool isSignG = false;

	void Awake () {
		BribeviaReadXML.authenticationSucceededEvent += authenticationSucceededEvent;
	}

	void Update () {
		
	}

    public static string LB_1 = "YOUR_LEADERBOARD_ID";

    #region ACH_ID
    public static string ACH_1 = "YOUR_ACHIEVEMENT_ID_1";
    public static string ACH_2 = "YOUR_ACHIEVEMENT_ID_2";
    public static string ACH_3 = "YOUR_ACHIEVEMENT_ID_3";
    public static string ACH_4 = "YOUR_ACHIEVEMENT_ID_4";
    public static string ACH_5 = "YOUR_ACHIEVEMENT_ID_5";
    public static string ACH_6 = "YOUR_ACHIEVEMENT_ID_6";
    public static string ACH_7 = "YOUR_ACHIEVEMENT_ID_7";
    public static string ACH_8 = "YOUR_ACHIEVEMENT_ID_8";
    public static string ACH_9 = "YOUR_ACHIEVEMENT_ID_9";
    public static string ACH_10 = "YOUR_ACHIEVEMENT_ID_10";


    #endregion
	

	/// <summary>
	/// The string argument is ignored; any success event just marks the player as signed in.
	/// </summary>
	private void authenticationSucceededEvent (string param) {
		
		isSignG = true;

	}
    #region updateACH
    /// <summary>
    /// Each test is exact equality, so a count that steps over a threshold, say kills going from 49
    /// to 51, never unlocks ACH_2, and a call at an unchanged count repeats the unlock request.
    /// </summary>
    public static void checkAchievments()
    {
		// Zombie kills of 1, 50, 100, 200 and 500 map to ACH_1 through ACH_5.
		// BribeviaAdsManager.Instance must be a BribeviaReadXML, or the as-cast yields null and the
		// call throws.
		if (PlayerPrefs.GetInt(gameEnum.Zombieskilled) == 1) 
		{
			
			//unlock achievement.
			(BribeviaAdsManager.Instance as BribeviaReadXML).UnlockAchievement ( ACH_1);
			
		}
        if (PlayerPrefs.GetInt(gameEnum.Zombieskilled) == 50)
        {

            //unlock achievement.
			(BribeviaAdsManager.Instance as BribeviaReadXML).UnlockAchievement ( ACH_2);
        }
        if (PlayerPrefs.GetInt(gameEnum.Zombieskilled) == 100)
        {

            //unlock achievement.
			(BribeviaAdsManager.Instance as BribeviaReadXML).UnlockAchievement ( ACH_3);
        }
        if (PlayerPrefs.GetInt(gameEnum.Zombieskilled) == 200)
        {

            //unlock achievement.
			(BribeviaAdsManager.Instance as BribeviaReadXML).UnlockAchievement ( ACH_4);
        }
        if (PlayerPrefs.GetInt(gameEnum.Zombieskilled) == 500)
        {

            //unlock achievement.
			(BribeviaAdsManager.Instance as BribeviaReadXML).UnlockAchievement ( ACH_5);
        }
        // Unlocked-level counts 6 through 10 map one to one onto ACH_6 through ACH_10.
        if (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) == 6)
        {

            //unlock achievement.
			(BribeviaAdsManager.Instance as BribeviaReadXML).UnlockAchievement ( ACH_6);
        }
        if (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) == 7)
        {

            //unlock achievement.
			(BribeviaAdsManager.Instance as BribeviaReadXML).UnlockAchievement ( ACH_7);
        }
        if (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) == 8)
        {

            //unlock achievement.
			(BribeviaAdsManager.Instance as BribeviaReadXML).UnlockAchievement ( ACH_8);
        }
        if (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) == 9)
        {

            //unlock achievement.
			(BribeviaAdsManager.Instance as BribeviaReadXML).UnlockAchievement ( ACH_9);
        }
        if (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) == 10)
        {

            //unlock achievement.
			(BribeviaAdsManager.Instance as BribeviaReadXML).UnlockAchievement ( ACH_10);
        }
    }
    #endregion
}
