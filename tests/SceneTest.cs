using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The stand-in engine and the game keep static state: each test starts from a fresh device.
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.EndScene();
		Host.log.Clear();
		PlayerPrefs.DeleteAll();
		WebViewTest.ismoreGamesShowing = false;
		GSConfig.isSignG = false;
	}

	protected static int Logged(string line) { return Host.log.FindAll(l => l == line).Count; }

	protected static bool Active(string name) { return GameObject.Find(name); }
}
