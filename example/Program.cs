// The start: plays the host's part. It makes the objects that the store and level scenes would
// hold, runs frames through the stand-in engine, feeds taps and hits, and prints the engine's log.
using Kogarasi.WebView;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Objects start active, so a component added later runs Awake at once; passing active as false
	/// holds Awake back until SetActive(true) is called.
	/// </summary>
	public static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// The position is a screen fraction that GetScreenRect multiplies by the screen size before
	/// adding pixelInset. For example, x 0.4 at 1280 pixels wide gives a 100-pixel square from 512
	/// to 612.
	/// </summary>
	public static void Button(string name, float x)
	{
		var texture = Make(name).AddComponent<GUITexture>();
		texture.pixelInset = new Rect(0, 0, 100, 100);
		texture.transform.position = new Vector3(x, 0, 1);
	}

	public static void Ads()
	{
		var ads = Make("ads");
		ads.AddComponent<LoadXML>();
		ads.AddComponent<BribeviaReadXML>();
	}

	/// <summary>
	/// Clears any earlier scene before building this one. The one frame at the end runs Start on
	/// every behaviour made here.
	/// </summary>
	public static void StoreScene()
	{
		Host.EndScene();
		Button("BG", 0);
		Button("title", 0.45f);
		Button("home", 0.1f);
		Button("mgames", 0.4f);
		Button("Noads", 0.1f);
		Button("trucks", 0.4f);
		Button("levels", 0.7f);
		Button("lock1", 0.1f);
		Button("lock2", 0.4f);
		Button("lock3", 0.7f);
		var web = Make("webview");
		web.AddComponent<WebViewBehavior>();
		web.AddComponent<WebViewBehavior2>();
		web.AddComponent<WebViewTest>();
		Ads();
		Make("store").AddComponent<Store>();
		Host.Frame(0.1f);
	}

	// A finger held on the button for one frame, then lifted.
	public static void Tap(string button)
	{
		// The rect is read when the tap happens, so any position set on the button since it was
		// made counts.
		var r = GameObject.Find(button).guiTexture.GetScreenRect();
		Input.mousePosition = new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
		// Two frames, one with the finger held and one after it lifts, so a script can act on
		// either the press or the release.
		Input.mouseHeld = true;
		Host.Frame(0.1f);
		Input.mouseHeld = false;
		Host.Frame(0.1f);
	}

	public static void LevelScene(int level = 1)
	{
		Host.EndScene();
		// The level number and the kill count are static, so they are reset here before the car
		// wakes.
		JControlledCar.currentlevel = level;
		JControlledCar.zombieskilled = 0;
		// The car is made inactive so that its three effect fields are filled before Awake copies
		// them into the static fields.
		var car = Make("car", null, false);
		var controls = car.AddComponent<JControlledCar>();
		controls.hurteffectObject = Make("hurteffect");
		controls.destoyproceedObject = Make("destoyproceed", null, false);
		controls.welldoneObject = Make("welldone", null, false);
		car.SetActive(true);
		Make("zombie").tag = "zombie";
		Make("arrow-1", Make("Arrowshow").transform).AddComponent<Renderer>();
		var obstacle = Make("obstacle").AddComponent<missilehit>();
		obstacle.gameObject.AddComponent<AudioSource>().enabled = false;
		obstacle.blast = new AudioClip { name = "blast" };
		obstacle.tagetzombies = 1;
		obstacle.timedelay = 1;
		obstacle.explosions = Make("explosions");
		Make("wall", obstacle.transform);
		Make("piece", Make("Gas", obstacle.transform).transform).AddComponent<BoxCollider>();
		var activator = Make("activator").AddComponent<TheGreatActivator>();
		activator.targets = new[] { Make("target", null, false) };
		Make("config").AddComponent<GSConfig>();
		Ads();
		Host.Frame(0.1f);
	}

	public static void Kill(string zombie)
	{
		// A kill is counted twice: once in the level's static count and once in the saved lifetime
		// total, which checkAchievments reads.
		Object.Destroy(GameObject.Find(zombie));
		JControlledCar.zombieskilled++;
		PlayerPrefs.SetInt(gameEnum.Zombieskilled, PlayerPrefs.GetInt(gameEnum.Zombieskilled) + 1);
		GSConfig.checkAchievments();
	}

	// A projectile reaching the obstacle, as the physics engine reports it.
	public static void Hit(string projectile, string tag = "Untagged")
	{
		// The projectile is stored in shoot.bulletshot before the message is sent. SendMessage
		// passes the new BoxCollider as the single argument of the obstacle's OnTriggerEnter
		// handler.
		shoot.bulletshot = Make(projectile);
		shoot.bulletshot.tag = tag;
		GameObject.Find("obstacle").SendMessage("OnTriggerEnter", shoot.bulletshot.AddComponent<BoxCollider>());
		Host.Frame(0.1f);
	}

	/// <summary>
	/// Runs ten 0.1-second frames per second of game time, so Frames(3) runs 30 frames and
	/// Frames(0.1f) runs one.
	/// </summary>
	public static void Frames(float seconds)
	{
		for (int frame = 0; frame < seconds * 10; frame++)
			Host.Frame(0.1f);
	}

	static void Main()
	{
		StoreScene();
		Tap("Noads");
		Tap("mgames");
		// Stands for the player following a link inside the more-games page, which the view
		// reports to its callback as a navigation.
		WebViewTest.mee.webview.LoadURL("http://localhost:8080/moregames?id=com.example.zombierace");
		WebViewTest.mee.hidWebView();
		// Each answer is given with the exit prompt reopened first: no closes it, rateit opens the
		// game's store page, and yes opens the exit link and quits.
		WebViewTest.mee.myStart2();
		WebViewTest.mee.webview2.LoadURL("http://localhost:8080/exit?answer=no");
		WebViewTest.mee.myStart2();
		WebViewTest.mee.webview2.LoadURL("http://localhost:8080/exit?answer=rateit");
		WebViewTest.mee.myStart2();
		WebViewTest.mee.webview2.LoadURL("http://localhost:8080/exit?answer=yes");
		WebViewTest.mee.hidWebView();
		Tap("home");

		LevelScene();
		Kill("zombie");
		Frames(3);
		// The bool cast is true only for a component that exists and is not destroyed, so a
		// missing collider prints false.
		Debug.Log("obstacle armed: " + (bool)GameObject.Find("obstacle").GetComponent<BoxCollider>());
		// Five hits, because the obstacle explodes on the fifth.
		for (int hit = 1; hit <= 5; hit++)
			Hit("sphere" + hit + "(Clone)");
		Debug.Log("obstacle exploded: " + (bool)GameObject.Find("explosions"));
		// Leaves enough time for the level to reset after the blast, which LevelTests checks after
		// two seconds.
		Frames(5);
		Debug.Log("obstacle reset, kills: " + JControlledCar.zombieskilled);
		Debug.Log("target active: " + (bool)GameObject.Find("target"));
		Debug.Log("signed in: " + GSConfig.isSignG);
	}
}
