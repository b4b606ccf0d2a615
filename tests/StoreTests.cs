/*
 * Builds the store scene with Program.StoreScene and checks its layout, the billing flow, the lock
 * buttons and the two web views. Billing answers every query with no purchases and fails every
 * purchase, so paid and owned products reach the store only through direct calls to
 * GoogleIABManager. Those calls raise the same events that a device would, and the store's
 * handlers save the unlocks to PlayerPrefs and hide the matching lock buttons.
 */
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
	/// <summary>
	/// Each SKU is gameConfigs.APP_ID followed by a product suffix.
	/// </summary>
	const string NoAds = "com.calvivia.battlepath3dze.noads";
	const string Vehicles = "com.calvivia.battlepath3dze.unlockallvehicles";
	const string Levels = "com.calvivia.battlepath3dze.unlockalllevelsandvehicles";

	static bool[] Locks()
	{
		// Builds a fresh store scene on each call, so the locks reflect whatever preferences are
		// saved at that moment.
		Program.StoreScene();
		return new[] { Active("lock1"), Active("lock2"), Active("lock3") };
	}

	[Fact]
	public void OpeningSizesPlacesQueriesAndHidesSavedLocks()
	{
		PlayerPrefs.SetString(gameEnum.NoAds, "true");
		// At twice the usual width the 100-pixel buttons become 200 pixels, as the home inset
		// shows. The width is static, so it is restored in the finally block.
		Screen.width = 2560;
		try { Program.StoreScene(); } finally { Screen.width = 1280; }
		var home = GameObject.Find("home").guiTexture;
		Assert.Equal(new Rect(0, 0, 200, 200), home.pixelInset);
		Assert.Equal(0.25f, GameObject.Find("Noads").transform.position.y);
		Assert.Equal(0.23f, GameObject.Find("lock3").transform.position.y);
		Assert.Equal(1, Logged("billing: init"));
		Assert.Equal(1, Logged("billing: query inventory"));
		// A saved NoAds of "true" hides lock1 as soon as the store opens, before any billing
		// answer arrives.
		Assert.Equal(new[] { false, true, true }, new[] { Active("lock1"), Active("lock2"), Active("lock3") });
	}

	[Fact]
	public void UnpaidPurchaseFailsRequeriesAndKeepsTheLock()
	{
		Program.StoreScene();
		// The tap starts a purchase, billing fails it on the next frame, and the failure leads to
		// a second inventory query.
		Program.Tap("Noads");
		Assert.Equal(1, Logged("billing: purchase " + NoAds));
		Assert.Equal(2, Logged("billing: query inventory"));
		Assert.True(Active("lock1"));
		Assert.Equal("", PlayerPrefs.GetString(gameEnum.NoAds));
	}

	[Fact]
	public void PaidPurchasesSaveTheirUnlocksAndHideTheirLocks()
	{
		Program.StoreScene();
		GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = NoAds });
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.NoAds));
		Assert.False(Active("lock1"));
		// The vehicles product saves Gun6unlocked and gplusclicked and hides lock2, while lock3
		// stays.
		GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = Vehicles });
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.Gun6unlocked));
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.gplusclicked));
		Assert.False(Active("lock2"));
		Assert.True(Active("lock3"));
		GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = Levels });
		Assert.Equal(11, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));
		Assert.False(Active("lock3"));
	}

	[Fact]
	public void OwnedProductsAreRestored()
	{
		Program.StoreScene();
		var owned = new List<GooglePurchase> { new GooglePurchase { productId = NoAds }, new GooglePurchase { productId = Levels } };
		// An inventory listing owned products restores their unlocks as a purchase would. The
		// levels product also unlocks the vehicles, so all three locks go.
		GoogleIABManager.queryInventorySucceeded(owned, new List<GoogleSkuInfo>());
		Assert.Equal(11, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.Gun2unlocked));
		Assert.Equal(new[] { false, false, false }, new[] { Active("lock1"), Active("lock2"), Active("lock3") });
	}

	[Fact]
	public void HomeLoadsTheMenu()
	{
		Program.StoreScene();
		Program.Tap("home");
		Assert.Equal(1, Logged("LoadLevel Menu"));
		// LoadLevel ends the scene, so the store object is gone.
		Assert.False(Active("store"));
	}

	[Fact]
	public void MoreGamesShowsItsViewAndOpensLongGameLinks()
	{
		Program.StoreScene();
		Program.Tap("mgames");
		Assert.True(WebViewTest.mee.webview.visible);
		Assert.True(WebViewTest.ismoreGamesShowing);
		// While more games is showing, a tap on a store button starts no purchase.
		Program.Tap("Noads");
		Assert.Equal(0, Logged("billing: purchase " + NoAds));
		WebViewTest.mee.webview.LoadURL("http://localhost/games?id=com.example.game");
		// The id "short" opens nothing, while com.example.game opens its market page.
		WebViewTest.mee.webview.LoadURL("http://localhost/games?id=short");
		Assert.Equal(1, Logged("OpenURL market://details?id=com.example.game"));
		Assert.Single(Host.log.FindAll(l => l.StartsWith("OpenURL")));
	}

	[Fact]
	public void ExitPromptAnswers()
	{
		Program.StoreScene();
		var prompt = WebViewTest.mee.webview2;
		WebViewTest.mee.myStart2();
		Assert.True(prompt.visible && WebViewTest.ismoreGamesShowing);
		prompt.LoadURL("http://localhost/exit?a=no");
		Assert.False(prompt.visible || WebViewTest.ismoreGamesShowing);
		WebViewTest.mee.myStart2();
		prompt.LoadURL("http://localhost/exit?a=rateit");
		Assert.False(prompt.visible);
		Assert.Equal(1, Logged("OpenURL market://details?id=" + gameConfigs.APP_ID));
		// An answer other than no, rateit or yes opens the market page for that id.
		prompt.LoadURL("http://localhost/exit?a=com.example.other");
		Assert.Equal(1, Logged("OpenURL market://details?id=com.example.other"));
		prompt.LoadURL("http://localhost/exit?a=yes");
		// yes opens the exit link read from LoadXML.xml and then quits, in that order.
		Assert.Equal(new[] { "OpenURL " + LoadXML.exitGame, "Quit" }, Host.log.GetRange(Host.log.Count - 2, 2));
		WebViewTest.mee.myStart();
		WebViewTest.mee.myStart2();
		WebViewTest.mee.hidWebView();
		Assert.False(WebViewTest.mee.webview.visible || prompt.visible || WebViewTest.ismoreGamesShowing);
	}

	[Fact]
	public void ViewsAreBuiltOnlyForMobile()
	{
		var web = Program.Make("webview");
		web.AddComponent<Kogarasi.WebView.WebViewBehavior>();
		var test = web.AddComponent<WebViewTest>();
		// The flag is set before the frame in which the behaviours start, so no view is built. It
		// is not reset afterwards, and LoadXML's Awake reads it again in any scene that has an ads
		// object.
		LoadXML.ForMobile = false;
		Host.Frame(0.1f);
		Assert.Null(test.webview);
	}

	[Fact]
	public void LocksFollowTheSavedUnlocks()
	{
		foreach (var key in new[] { gameEnum.Gun2unlocked, gameEnum.Gun3unlocked, gameEnum.Gun4unlocked, gameEnum.Gun5unlocked, gameEnum.Gun6unlocked })
			PlayerPrefs.SetString(key, "true");
		// The gun flags alone leave all three locks in place. lock2 goes once gplusclicked is also
		// saved with LevelsUnlocked at 9, and lock3 goes only when LevelsUnlocked reaches 10.
		Assert.Equal(new[] { true, true, true }, Locks());
		PlayerPrefs.SetString(gameEnum.gplusclicked, "true");
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 9);
		Assert.Equal(new[] { true, false, true }, Locks());
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 10);
		Assert.Equal(new[] { true, false, false }, Locks());
		// With lock2 and lock3 gone, tapping their products starts no purchase.
		Program.Tap("trucks");
		Program.Tap("levels");
		Assert.Empty(Host.log.FindAll(l => l.StartsWith("billing: purchase")));
	}
}
