/*
 * Runs a store screen with three purchase buttons, a home button and a more-games button, and
 * keeps what was bought as PlayerPrefs flags. Start hooks the billing plugin's events, asks for
 * the items already owned, finds and sizes the GUITextures, and tweens them into place. Update
 * passes held touches to MovementControl, which starts a purchase, loads the menu or opens the
 * more-games view. The purchase and inventory callbacks write unlock flags and then call
 * checkLocks, which hides each lock texture whose flags are all set. A buy button only responds
 * while its lock texture is still active.
 */
#pragma warning disable 0162

using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

	
public class Store : MonoBehaviour
{
	private GUITexture background;

	
	
	private GUITexture brsh;
	
	
	
	
	private GUITexture lboard;//leaderboard
	private GUITexture  google;
	private GUITexture  achiev;//achievements
	private GUITexture  home;//home button
	private GUITexture lvlcomtext;
	private GUITexture lvlcombox;
	private GUITexture next;//next button
	private GUITexture title;
	private GUITexture mgames;//more games button
		
	private GUITexture fb;
	
	
	private GUITexture lvltext;
	
		
	private GUITexture noads;
	private GUITexture trucks;
	private GUITexture levels;
	private GUITexture lockTex1;
	private GUITexture lockTex2;
	private GUITexture lockTex3;
	/// <summary>
	/// Set when a purchase request is sent and cleared by the success or failure callback, so a
	/// held touch cannot send the same request again on every frame.
	/// </summary>
	bool onTimeclick=false;
	int nextlevel;
	bool mgamesclicked=false;
	/// <summary>
	/// Scratch results of buttoncalculations, shared with Start; each call overwrites all four, so
	/// Start reads them right after the call for the same texture.
	/// </summary>
	float xval;
	float xdashval;
	float ydashval;
	float zval;
	/// <summary>
	/// Start reads the y of _titlePos and of _noadspos through _lock3pos as MoveTo targets; home
	/// and mgames are moved to y 0 instead.
	/// </summary>
	Vector3 _titlePos=new Vector3(0.45f,0.81f,1.0f);
	Vector3 _lvlconboxpos=new Vector3(0.01f,0.079f,1.0f);
	
	Vector3 _homepos=new Vector3(0.30f,0.1f,1.0f);
	Vector3 _mgamespos=new Vector3(0.37f,0.08f,1.0f);
	Vector3 _nextpos=new Vector3(0.44f,0.075f,1.0f);

	Vector3 _fbpos=new Vector3(0.15f,0.06f,1.0f);
	Vector3 _lvlcomtxtpos=new Vector3(0.15f,0.67f,1.0f);
	Vector3 _lvltxtpos=new Vector3(0.06f,0.75f,1.0f);
	Vector3 _lboardpos=new Vector3(0.01f,0.0f,1.0f);
	
	Vector3 _googlepos=new Vector3(0.632f,0.09f,1.0f);
	Vector3 _achpos=new Vector3(0.1f,0.0f,1.0f);
	Vector3 _brshpos=new Vector3 (0.20f,0.2f,1.0f);
	Vector3 _noadspos=new Vector3(0.23f,0.25f,1.0f);
	Vector3 _truckspos=new Vector3(0.23f,0.25f,1.0f);
	Vector3 _levelspos=new Vector3(0.23f,0.25f,1.0f);
	Vector3 _lock1pos=new Vector3(0.23f,0.23f,1.0f);
	Vector3 _lock2pos=new Vector3(0.23f,0.23f,1.0f);
	Vector3 _lock3pos=new Vector3(0.23f,0.23f,1.0f);
		

		
		



	
	/// <summary>
	/// Product ids sent to queryInventory. The same strings are written out again in
	/// MovementControl and in both purchase callbacks, so they must match these.
	/// </summary>
	private static string[] skus = new string[] {"com.calvivia.battlepath3dze.noads", "com.calvivia.battlepath3dze.unlockallvehicles", "com.calvivia.battlepath3dze.unlockalllevelsandvehicles"};

		
	void Start () 
	{
		// The textures are not found yet, so the lockTex checks inside checkLocks are false here
		// and only the call at the end of Start can hide a lock.
		checkLocks ();
		var key =
			"YOUR_GOOGLE_PLAY_LICENSE_KEY";
		GoogleIAB.init (key);
		// The plugin's events are static, so these handlers are removed again in OnDisable.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		onTimeclick = false;
		// An owned item shows up in queryInventorySucceededEvent, which sets its flags, so a
		// reinstall still unlocks it.
		GoogleIAB.queryInventory (skus);

		
		background=GameObject.Find ("BG").guiTexture;
		background.pixelInset=new Rect(0,0,Screen.width,Screen.height);

		title=GameObject.Find ("title").guiTexture;
		title.pixelInset=new Rect(0,0,Screen.width/24,0);
		home=GameObject.Find ("home").guiTexture;
		// Each button's authored inset size is read before it is overwritten and used as the size
		// on a 1280-wide reference screen.
		buttoncalculations(home.pixelInset.width,home.pixelInset.height,1280f,720f);
		home.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		mgames=GameObject.Find ("mgames").guiTexture;
		buttoncalculations(mgames.pixelInset.width,mgames.pixelInset.height,1280f,720f);
		mgames.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		noads=GameObject.Find ("Noads").guiTexture;
		buttoncalculations(noads.pixelInset.width,noads.pixelInset.height,1280f,720f);
		noads.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		trucks=GameObject.Find ("trucks").guiTexture;
		buttoncalculations(trucks.pixelInset.width,trucks.pixelInset.height,1280f,720f);
		trucks.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		levels=GameObject.Find ("levels").guiTexture;
		buttoncalculations(levels.pixelInset.width,levels.pixelInset.height,1280f,720f);
		levels.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		lockTex1=GameObject.Find ("lock1").guiTexture;
		buttoncalculations(lockTex1.pixelInset.width,lockTex1.pixelInset.height,1280f,720f);
		lockTex1.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		lockTex2=GameObject.Find ("lock2").guiTexture;
		buttoncalculations(lockTex2.pixelInset.width,lockTex2.pixelInset.height,1280f,720f);
		lockTex2.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		lockTex3=GameObject.Find ("lock3").guiTexture;
		buttoncalculations(lockTex3.pixelInset.width,lockTex3.pixelInset.height,1280f,720f);
		lockTex3.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);


		iTween.FadeTo(background.gameObject,iTween.Hash("alpha",1 ,"time",0.5, "delay",0, "easetype","easeincubic" ));
		iTween.FadeTo(title.gameObject,iTween.Hash("alpha",1 ,"time",1,"delay",0.2, "easetype","easeincubic" ));
		iTween.ScaleTo (title.gameObject, iTween.Hash ("x",0.1,"y", 0.1, "time",1, "delay",0, "easetype","easeOutElastic"));
		iTween.MoveTo(title.gameObject,iTween.Hash ("y",_titlePos.y, "time",1,"delay",0, "easetype","easeOutElastic"));
			iTween.MoveTo(home.gameObject,iTween.Hash ( "y",0, "time",0.5,"delay",1, "easetype","easeOutQuint"));
		iTween.MoveTo(mgames.gameObject,iTween.Hash ("y",0, "time",1,"delay",1, "easetype","easeOutQuint"));
		iTween.MoveTo(noads.gameObject,iTween.Hash ("y",_noadspos.y, "time",0.75,"delay",1, "easetype","easeOutQuint"));
		iTween.MoveTo(trucks.gameObject,iTween.Hash ("y",_truckspos.y, "time",0.75,"delay",1, "easetype","easeOutQuint"));
		iTween.MoveTo(levels.gameObject,iTween.Hash ("y",_levelspos.y, "time",0.75,"delay",1, "easetype","easeOutQuint"));
		iTween.MoveTo(lockTex1.gameObject,iTween.Hash ("y",_lock1pos.y, "time",0.75,"delay",1, "easetype","easeOutQuint"));
		iTween.MoveTo(lockTex2.gameObject,iTween.Hash ("y",_lock2pos.y, "time",0.75,"delay",1, "easetype","easeOutQuint"));
		iTween.MoveTo(lockTex3.gameObject,iTween.Hash ("y",_lock3pos.y, "time",0.75,"delay",1, "easetype","easeOutQuint"));
		  checkLocks();
	}
	
	void Update () 
	{
		// GetMouseButton is true on every frame the button is held, not only on the first, and
		// taps are ignored while the more-games view is shown.
		if(Input.GetMouseButton(0)&& !WebViewTest.ismoreGamesShowing)
			MovementControl(Input.mousePosition);
	}
	
	void OnDisable()
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	
	/// <summary>
	/// The checks do not return early, so a touch inside overlapping rects triggers each matching
	/// action in the same call.
	/// </summary>
	void MovementControl(Vector2 position)
	{
		
		if(home.GetScreenRect().Contains(position))
		{
			Application.LoadLevel("Menu");
		}
		// The lock texture doubles as the "not yet owned" state: once checkLocks hides it, this
		// button stops responding.
		if((noads.GetScreenRect().Contains(position))&&!onTimeclick&&lockTex1.gameObject.activeInHierarchy)
					{
						GoogleIAB.purchaseProduct("com.calvivia.battlepath3dze.noads","payload that gets stored and returned");
						onTimeclick=true;
					}
		if((trucks.GetScreenRect().Contains(position))&&!onTimeclick&&lockTex2.gameObject.activeInHierarchy)
					{
						GoogleIAB.purchaseProduct("com.calvivia.battlepath3dze.unlockallvehicles","payload that gets stored and returned");
						onTimeclick=true;
	}
		if((levels.GetScreenRect().Contains(position))&&!onTimeclick&&lockTex3.gameObject.activeInHierarchy)
		{
			GoogleIAB.purchaseProduct("com.calvivia.battlepath3dze.unlockalllevelsandvehicles","payload that gets stored and returned");
			onTimeclick=true;
		}
		if(mgames.GetScreenRect().Contains(position)&&!mgamesclicked)
		{
			// myStart shows the view and sets ismoreGamesShowing, which stops Update from handling
			// taps until the view is hidden.
			WebViewTest.mee.myStart();
		}
	}
	
	
	/// <summary>
	/// Flags are stored as the string "true"; a missing key returns an empty string and so counts
	/// as not set.
	/// </summary>
	void checkLocks()
	{
		if(PlayerPrefs.GetString(gameEnum.NoAds)=="true"&&lockTex1)
			lockTex1.gameObject.SetActive(false);
		// The vehicles lock hides only when all five gun flags and gplusclicked are "true",
		// whether they were set by purchase or otherwise.
		if(PlayerPrefs.GetString(gameEnum.Gun2unlocked)=="true"&&
		   PlayerPrefs.GetString(gameEnum.Gun3unlocked)=="true"&&
		   PlayerPrefs.GetString(gameEnum.Gun4unlocked)=="true"&&
		   PlayerPrefs.GetString(gameEnum.Gun5unlocked)=="true"&&
		   PlayerPrefs.GetString(gameEnum.Gun6unlocked)=="true"&&
		   PlayerPrefs.GetString(gameEnum.gplusclicked)=="true"&&lockTex2)
		{
			lockTex2.gameObject.SetActive(false);
		}
		// Needs the same six flags plus at least 10 unlocked levels; the full purchase stores 11,
		// which passes this check.
		if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=10&&lockTex3&&lockTex3.gameObject.activeInHierarchy&&PlayerPrefs.GetString(gameEnum.Gun2unlocked)=="true"&&
		   PlayerPrefs.GetString(gameEnum.Gun3unlocked)=="true"&&
		   PlayerPrefs.GetString(gameEnum.Gun4unlocked)=="true"&&
		   PlayerPrefs.GetString(gameEnum.Gun5unlocked)=="true"&&
		   PlayerPrefs.GetString(gameEnum.Gun6unlocked)=="true"&&
		   PlayerPrefs.GetString(gameEnum.gplusclicked)=="true"&&lockTex3)
		{
			lockTex3.gameObject.SetActive(false);
		}
		
	}

	/// <summary>
	/// Clears onTimeclick first so another purchase can be started, then sets the flags for the
	/// bought product and hides its lock.
	/// </summary>
	void purchaseSucceededEvent(GooglePurchase purchase){
		onTimeclick=false;
		
		if(purchase.productId=="com.calvivia.battlepath3dze.noads")
			{
				PlayerPrefs.SetString(gameEnum.NoAds,"true");
				lockTex1.gameObject.SetActive(false);
			}
		if(purchase.productId=="com.calvivia.battlepath3dze.unlockallvehicles")
		{
			PlayerPrefs.SetString(gameEnum.Gun2unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Gun3unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Gun4unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Gun5unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Gun6unlocked,"true");
			PlayerPrefs.SetString(gameEnum.gplusclicked,"true");
			lockTex2.gameObject.SetActive(false);
		}
		if(purchase.productId=="com.calvivia.battlepath3dze.unlockalllevelsandvehicles")
		{
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,11);
			PlayerPrefs.SetString(gameEnum.Gun2unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Gun3unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Gun4unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Gun5unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Gun6unlocked,"true");
			PlayerPrefs.SetString(gameEnum.gplusclicked,"true");
			lockTex3.gameObject.SetActive(false);
		}


		
		// Re-checks every lock, so a flag set by one product can also hide another lock that now
		// has all of its flags.
		checkLocks();
	}
	
	
	/// <summary>
	/// Re-queries inventory so an item that is already owned is still picked up, as happens when
	/// that item's purchase fails.
	/// </summary>
	void  purchaseFailedEvent( string error)
	{
		onTimeclick=false;
		GoogleIAB.queryInventory (skus);
	}
	
	void  queryInventoryFailedEvent( string error)
	{
	}
	

	
		/// <summary>
		/// The skus parameter hides the static field of the same name inside this method. Flags are
		/// set for each owned product before checkLocks runs once at the end.
		/// </summary>
		void queryInventorySucceededEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	    {
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
			foreach (GooglePurchase purchase in purchases) {

		     if(purchase.productId=="com.calvivia.battlepath3dze.noads")
					PlayerPrefs.SetString(gameEnum.NoAds,"true");
				
			if(purchase.productId=="com.calvivia.battlepath3dze.unlockallvehicles"){
				PlayerPrefs.SetString(gameEnum.Gun2unlocked,"true");
				PlayerPrefs.SetString(gameEnum.Gun3unlocked,"true");
				PlayerPrefs.SetString(gameEnum.Gun4unlocked,"true");
				PlayerPrefs.SetString(gameEnum.Gun5unlocked,"true");
				PlayerPrefs.SetString(gameEnum.Gun6unlocked,"true");
				PlayerPrefs.SetString(gameEnum.gplusclicked,"true");
				
			}
			if(purchase.productId=="com.calvivia.battlepath3dze.unlockalllevelsandvehicles"){
				PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,11);
				PlayerPrefs.SetString(gameEnum.Gun2unlocked,"true");
				PlayerPrefs.SetString(gameEnum.Gun3unlocked,"true");
				PlayerPrefs.SetString(gameEnum.Gun4unlocked,"true");
				PlayerPrefs.SetString(gameEnum.Gun5unlocked,"true");
				PlayerPrefs.SetString(gameEnum.Gun6unlocked,"true");
				PlayerPrefs.SetString(gameEnum.gplusclicked,"true");
			}
				
				}
		
		
		
		checkLocks();
	}
		/// <summary>
		/// For a 128x64 button: xval = 2, xdashval = 128*720/1280 = 72, ydashval = 10, zval = 20.
		/// On a screen 1920 wide the inset becomes 1920/10 = 192 by 1920/20 = 96, which is the
		/// authored size scaled by Screen.width/1280.
		/// </summary>
		private void xfun(float buttonwidth, float buttonheight)
		{
			xval = buttonwidth / buttonheight;
		}
		
		private void xdashfun(float buttonwidth, float pageres, float minscreen)
		{
			xdashval = buttonwidth * minscreen / pageres;
		}
		
		private void ydashfun(float minscreen, float xdashval)
		{
			ydashval = minscreen / xdashval;
		}
		
		private void zfun()
		{
			zval = xval * ydashval;
		}
		
		/// <summary>
		/// The order matters: ydashfun needs the fresh xdashval, and zfun needs both xval and
		/// ydashval.
		/// </summary>
		private void buttoncalculations(float buttonwidth, float buttonheight, 
		                                float pageres, float minscreen)
		{
			xfun(buttonwidth,buttonheight);
			xdashfun(buttonwidth,pageres,minscreen);
			ydashfun(minscreen,xdashval);
			zfun();
		}
}
