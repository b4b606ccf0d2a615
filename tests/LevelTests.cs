/*
 * Builds a level scene with Program.LevelScene, drives it through kills, frames and projectile
 * hits, and checks the obstacle, the car's effect objects, the activator and the achievements.
 * Each test relies on SceneTest's constructor to clear the engine's objects, the log and the saved
 * preferences. Time moves only through Host.Frame, so each assertion comes after a number of
 * 0.1-second frames chosen to fall just before or just after a delay in the game's scripts.
 */
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	static GameObject Obstacle { get { return GameObject.Find("obstacle"); } }

	/// <summary>
	/// The obstacle counts as armed whenever it has a BoxCollider at all, since the bool conversion
	/// is false for a missing component.
	/// </summary>
	static bool Armed() { return Obstacle.GetComponent<BoxCollider>(); }

	[Fact]
	public void ObstacleArmsExplodesOnTheFifthHitAndResets()
	{
		Program.LevelScene();
		var arrow = GameObject.Find("arrow-1").GetComponent<Renderer>();
		// The arrow stays hidden until the obstacle arms.
		Assert.False(arrow.enabled);
		Program.Kill("zombie");
		// One frame after the kill is enough for the obstacle to arm: its collider grows to 20 by
		// 4 by 3, hurteffect goes off and destoyproceed shows.
		Program.Frames(0.1f);
		Assert.Equal(new Vector3(20, 4, 3), Obstacle.GetComponent<BoxCollider>().size);
		Assert.False(JControlledCar.hurteffect.activeSelf);
		Assert.True(arrow.enabled && JControlledCar.destoyproceed.activeSelf);
		// A little over three seconds later, the destoyproceed message has gone again.
		Program.Frames(3.1f);
		Assert.False(JControlledCar.destoyproceed.activeSelf);
		for (int hit = 1; hit <= 4; hit++)
			Program.Hit("sphere" + hit + "(Clone)");
		// Each of the first four hits destroys its projectile without exploding the obstacle.
		Assert.False(shoot.bulletshot);
		Assert.False(Active("explosions"));
		Program.Hit("sphere5(Clone)");
		Assert.Equal(1, Logged("sound blast"));
		var wall = GameObject.Find("wall");
		Assert.Equal(0.2f, wall.GetComponent<Rigidbody>().mass);
		Assert.Equal(100, wall.GetComponent<Rigidbody>().explosionForce);
		Assert.True(wall.GetComponent<BoxCollider>());
		var piece = GameObject.Find("piece");
		Assert.True(piece.GetComponent<Rigidbody>());
		Assert.False(piece.GetComponent<BoxCollider>());
		Assert.True(Active("explosions"));
		Assert.False(Obstacle.GetComponent<BoxCollider>().enabled);
		// Set by hand to check that the reset after the blast clears it.
		JControlledCar.stopvehicle = true;
		Program.Frames(2);
		// Two seconds after the blast the level has reset: the kills are back to 0, the arrow is
		// hidden and welldone is shown.
		Assert.Equal(0, JControlledCar.zombieskilled);
		Assert.False(JControlledCar.stopvehicle);
		Assert.False(Active("Arrowshow"));
		Assert.True(JControlledCar.welldone.activeSelf);
		Program.Frames(3.1f);
		Assert.False(JControlledCar.welldone.activeSelf);
		// A second kill re-arms the same obstacle, with its collider enabled and resized again.
		Program.Kill("zombie");
		Program.Frames(0.1f);
		Assert.True(JControlledCar.destoyproceed.activeSelf);
		Assert.True(Obstacle.GetComponent<BoxCollider>().enabled);
		Assert.Equal(new Vector3(20, 4, 3), Obstacle.GetComponent<BoxCollider>().size);
		for (int hit = 1; hit <= 5; hit++)
			Program.Hit("sphere" + hit + "(Clone)");
		Assert.False(Obstacle.GetComponent<BoxCollider>().enabled);
		Program.Frames(2);
		Assert.True(JControlledCar.welldone.activeSelf);
	}

	[Fact]
	public void ObstacleArmsOnlyWithTheKillsMadeAndNoZombieLeft()
	{
		// Arming needs both the kill target reached and no object tagged zombie left. The steps
		// below meet one condition at a time, and only the last step arms the obstacle.
		Program.LevelScene(2);
		JControlledCar.zombieskilled = 1;
		Program.Frames(1);
		Assert.False(Armed());
		Object.Destroy(GameObject.Find("zombie"));
		Obstacle.GetComponent<missilehit>().tagetzombies = 2;
		Program.Frames(1);
		Assert.False(Armed());
		JControlledCar.zombieskilled = 2;
		Program.Frames(0.1f);
		Assert.True(Armed() && Active("Arrowshow"));
		for (int hit = 0; hit < 5; hit++)
			Program.Hit("rock");
		Assert.True(shoot.bulletshot);
		for (int hit = 0; hit < 5; hit++)
			Program.Hit("bullet", "Sphere");
		Assert.True(Active("explosions"));
		Program.Frames(2);
		// Shows that arming again, after the reset, turns hurteffect off.
		JControlledCar.hurteffect.SetActive(true);
		JControlledCar.zombieskilled = 2;
		Program.Frames(0.1f);
		Assert.False(JControlledCar.hurteffect.activeSelf);
	}

	[Fact]
	public void ActivatorWaitsForItsDelay()
	{
		Program.LevelScene();
		// The activator's delay falls between 2.3 and 2.6 seconds after the scene's first frame.
		Host.Frame(2.3f);
		Assert.False(Active("target"));
		Host.Frame(0.3f);
		Assert.True(Active("target"));
	}

	[Fact]
	public void FirstKillUnlocksTheFirstAchievement()
	{
		Program.LevelScene();
		Program.Kill("zombie");
		Assert.Equal(1, Logged("achievement unlocked: " + GSConfig.ACH_1));
	}

	[Fact]
	public void AchievementsUnlockOnlyAtTheirExactCounts()
	{
		Program.Ads();
		// A first check with no saved counts must unlock nothing, which the final total of ten
		// confirms.
		GSConfig.checkAchievments();
		int[] kills = { 1, 50, 100, 200, 500 };
		string[] killAchievements = { GSConfig.ACH_1, GSConfig.ACH_2, GSConfig.ACH_3, GSConfig.ACH_4, GSConfig.ACH_5 };
		string[] levelAchievements = { GSConfig.ACH_6, GSConfig.ACH_7, GSConfig.ACH_8, GSConfig.ACH_9, GSConfig.ACH_10 };
		for (int n = 0; n < 5; n++)
		{
			PlayerPrefs.SetInt(gameEnum.Zombieskilled, kills[n]);
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 6 + n);
			GSConfig.checkAchievments();
			Assert.Equal(1, Logged("achievement unlocked: " + killAchievements[n]));
			Assert.Equal(1, Logged("achievement unlocked: " + levelAchievements[n]));
		}
		// Counts below a threshold, or past the highest one, unlock nothing more, so the total
		// stays at one per threshold.
		PlayerPrefs.SetInt(gameEnum.Zombieskilled, 49);
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 11);
		GSConfig.checkAchievments();
		PlayerPrefs.SetInt(gameEnum.Zombieskilled, 501);
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 5);
		GSConfig.checkAchievments();
		Assert.Equal(10, Host.log.FindAll(l => l.StartsWith("achievement")).Count);
	}

	[Fact]
	public void SignInIsHeardWhicheverObjectStartsFirst()
	{
		Program.LevelScene();
		Assert.True(GSConfig.isSignG);
		Host.EndScene();
		GSConfig.isSignG = false;
		Program.Ads();
		// The ads object is made before config here, the reverse of LevelScene, so their Start
		// calls run in the other order.
		Program.Make("config").AddComponent<GSConfig>();
		Host.Frame(0.1f);
		Assert.True(GSConfig.isSignG);
	}
}
