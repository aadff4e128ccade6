/*
 * A persistent Unity component that sets up the ad, rating and analytics plugins on mobile builds,
 * seeds default PlayerPrefs and then loads the menu scene. Screens report themselves through
 * runActions, which matches the page name against LoadXML values, logs analytics, shows or hides a
 * native layout and passes that page's action list to loadActions. loadActions then shows
 * interstitials, a rate prompt or a promo prefab. Static fields hold the shared state: per-session
 * click guards that resetAll clears on disable, and timers that pace AdMob requests and displays.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
public class gameConfigs : MonoBehaviour
{

	public static bool isLoggedinOnFacebook = false;
	public static bool haspublishpermissions = false;
	/// <summary>
	/// Set in Awake to the live instance so static code can reach it.
	/// </summary>
	public static gameConfigs mee;
	private static AndroidJavaObject pushwoosh;
	public static bool rateClcikedOnce;
	public static bool promoteClickOnce;
	private static bool mgClcikedOnce;
	private static bool FbClcikedOnce;
	private static bool buyProClcikedOnce;
	private static bool gamePromoClcikedOnce;
	private static bool gamePromoClcikedOnce2;

	public static int adMobsCount;
	/// <summary>
	/// Time base for interstitial requests: runActions requests one only once Time.time exceeds
	/// this by 40 seconds.
	/// </summary>
	public static float delaytoAdMobReq;
	private string actionn = string.Empty;
	private int k;
	 /// <summary>
	 /// showAdMobAd shows only when Time.time &gt; adshowenAt + AdmobTimer; with AdmobTimer 60,
	 /// -120 + 60 = -60, so the first call can show at once.
	 /// </summary>
	 public static float adshowenAt = -120;//AtFirstTime;
	public static bool AdMobReqDone = true;//AtFirstTime
	public static string APP_ID="com.timuzsolutions.ballrun";
	public static bool rated;
	public static bool backClicked;
	
	void Awake()
	{		
		// Keeps the object alive across the LoadLevel in Start; without it, loading the menu would
		// destroy this component and its Update and event handlers.
		DontDestroyOnLoad(this.gameObject);
		print("AWAke function called in gameconfigs");
		mee=this;
	}
	// Use this for initialization
	void Start()
	{

		if(LoadXML.ForMobile){
			AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
			// Starting 40 seconds back lets the first in-game page request an interstitial
			// immediately.
			delaytoAdMobReq=Time.time-40;
			AdMobAndroidManager.failedToReceiveAdEvent+=failedToReceiveAdEvent;
			AdMobAndroidManager.interstitialDismissingScreenEvent+=interstitialDismissingScreenEvent;

			ChartboostAndroid.init(LoadXML.CHARTBOOST_ID,LoadXML.CHARTBOOST_ID2,true);
			ChartboostAndroid.cacheInterstitial("splash-screen");
			ChartboostAndroidManager.didCacheInterstitialEvent+= didCacheInterstitialEvent;
			ChartboostAndroidManager.didFinishInterstitialEvent+=didFinishInterstitialEvent;
			
			//rateListener....................
			RateMeListener.OnRateClickedEvent += OnRateClicked;
			RateMeListener.OnRemindMeClickedEvent += OnRemindMeClicked;
			RateMe.setRemindMeDelay(new TimeSpan(0, 0, 0, 1));
		}
		
		// Keys are written only when missing, so values saved earlier survive restarts; NoAds is a
		// string compared against "true".
		if(!PlayerPrefs.HasKey(GameEnums.NoAds))
			PlayerPrefs.SetString(GameEnums.NoAds,"false");

		if(!PlayerPrefs.HasKey("newgamename"))
			PlayerPrefs.SetString("newgamename","somegame");

		if(!PlayerPrefs.HasKey("oldgames"))
			PlayerPrefs.SetString("oldgames","alloldgames");
			
		Application.LoadLevel("Menu_Scene");
		
	}
	
	void ResetAllPLayerPrefs(){
		
	}
	
	void UnlockAllPlayerPrefs(){
		
	}
	
	void didCacheInterstitialEvent( string location )
	{
		Debug.Log( "didCacheInterstitialEvent: " + location );
	}
	
	void didFinishInterstitialEvent( string param )
	{
		Debug.Log( "didFinishInterstitialEvent: " + param );
	}
	/// <summary>
	/// Clears every once-per-session click guard; OnDisable calls it.
	/// </summary>
	public static void resetAll()
	{
		rateClcikedOnce = false;
		promoteClickOnce = false;
		mgClcikedOnce = false;
		FbClcikedOnce = false;
		buyProClcikedOnce = false;
		gamePromoClcikedOnce = false;
		gamePromoClcikedOnce2 = false;
	}
	
	#region facebook

	public static void postOnFacebook()
	{
		Facebook_Temp.fbTemp.CallFBLogin();
	}
	#endregion
	#region Facebook Callbacks

	/// <summary>
	/// Logs the error when one is given, otherwise dumps the result object.
	/// </summary>
	public static void completionHandler( string error, object result )
	{
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			Prime31.Utils.logObject( result );
		}
	}
	#endregion
	
	public static void moreGames()
	{
	
		if (!mgClcikedOnce)
		{
			WebViewTest.mee.myStart();
		}
		
	}
	
	
	public static void rateUs()
	{
		// The guard is set after opening, so repeat taps do nothing until resetAll runs.
		if (!rateClcikedOnce)
		{
			Application.OpenURL("market://details?id=com.timuzsolutions.ballrun");
			rateClcikedOnce = true;
		}
		
	}
	
	public static void buyPro()
	{
		if (!buyProClcikedOnce)
		{
			Application.OpenURL("market://details?id=com.timuzsolutions.ballrun");
			buyProClcikedOnce = true;
		}
		
	}
	
	public static void  promoUs()
	{
		if(!promoteClickOnce){
			Application.OpenURL(LoadXML.imgLinkTo);
			promoteClickOnce = true;
		}

	}
	
	//admob events
	void failedToReceiveAdEvent( string error )
	{
	}
	void interstitialDismissingScreenEvent()
	{
		// Dismissal restarts the 40 second wait before the next interstitial request.
		delaytoAdMobReq=Time.time;
		AdMobReqDone=false;
		Debug.Log( "interstitialDismissingScreenEvent" );
	}


	void showAdMobAd()
	{
		// Both the display interval and the NoAds preference must allow an ad.
		if(Time.time>adshowenAt+LoadXML.AdmobTimer && PlayerPrefs.GetString(GameEnums.NoAds)!="true")
		{
			// Once the count exceeds AdmobMaxReq, Chartboost is used instead; with a max of 3,
			// counts 0 to 3 show AdMob. adshowenAt is not updated on this branch, so the timer
			// keeps measuring from the last AdMob display.
			if (adMobsCount > LoadXML.AdmobMaxReq)
			{
				//ChartBot
				ChartboostAndroid.showInterstitial("splash-screen");
			}else{
				adshowenAt=Time.time;
				AdMobAndroid.displayInterstital();
				if(Analytics.Instance)
				{
					Analytics.gua.sendEventHit("pages", "Admobt displayedInterstital",null, -1);
				}
			}
			// Counts attempts on both branches.
			adMobsCount ++;
			print("adMobsCount" + adMobsCount);
		}
	}
	void forRateCheck()
	{
		// Escape is the Android back key: it hides the more-games web view if one is showing,
		// otherwise it calls myStart2.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log( "unity Clicked...onEscp");
			backClicked=true;
			if(WebViewTest.ismoreGamesShowing)
			{
				Debug.Log( "unity Hidinggg clicked hidWebView");
				WebViewTest.mee.hidWebView();
			}else
			{
				Debug.Log( "unity EEEEEEEEEEEEEscape clicked");
				WebViewTest.mee.myStart2();

			}

		}
	}
	public void OnRateClicked()
	{
		// Clears the back-key flag set in forRateCheck.
		backClicked=false;
		Debug.Log( "RateMePluginExample - Rate button clicked" );
	}
	
	public void OnRemindMeClicked()
	{
		Debug.Log( "Rate RemindMe button clicked backClicked"+backClicked );

				backClicked=false;
	}	
	
	void OnDisable()
	{
		resetAll();
	}
	
	void Update()
	{
		forRateCheck();
	}
	
	/// <summary>
	/// Entry point for screens; on builds where ForMobile is off it returns before any plugin call.
	/// </summary>
	public void runActions( string actionn,int levelNo)
	{
		if(!LoadXML.ForMobile)
		{
			  print("runActions..You Don't Have Mobile..?");
			 return;
		}
		print("Unittyy Running ADActions"+actionn);
		if (actionn == LoadXML.MENU_page)
		{
			loadActions(LoadXML.MENUfs);
			//FlurrySet.
			FlurryAndroid.logEvent("Menu");
			if(Analytics.Instance)
			{
				Analytics.gua.sendEventHit("pages", "Menu",null, -1);
			}
			// Calls a static method on the native activity class, then disposes the JNI handle;
			// menu and in-game pages hide the layout, level complete and fail pages show it.
			AndroidJavaClass jc = new AndroidJavaClass("com.example.passmsg.MainActivity");
			jc.CallStatic("hideLayout");
			jc.Dispose();
		}
		else if (actionn == LoadXML.INGAME_page)
		{
			print("balatm InGame request Add..");
			// Requests only when no interstitial is ready and the 40 second wait has passed.
			if(!AdMobAndroid.isInterstitalReady()&& Time.time>delaytoAdMobReq+40)
			{
				AdMobAndroid.requestInterstital(LoadXML.ADMOB_ID);
				FlurryAndroid.logEvent("InGame "+1);
				if(Analytics.Instance)
				{
					Analytics.gua.sendEventHit("pages", "InGame "+1,null, -1);
				}
				
			}

			loadActions(LoadXML.INGAMEfs);
			AndroidJavaClass jc1 = new AndroidJavaClass("com.example.passmsg.MainActivity");
			jc1.CallStatic("hideLayout");
			jc1.Dispose();
		}
		else if (actionn == LoadXML.LEVELCOMPLETE_page)
		{
			loadActions(LoadXML.LEVELCOMPLETEfs);
			FlurryAndroid.logEvent("LevelComplete "+1);
	
			if(Analytics.Instance)
			{
				Analytics.gua.sendEventHit("pages","LevelComplete "+1, null, -1);
			}
			
			AndroidJavaClass jc2 = new AndroidJavaClass("com.example.passmsg.MainActivity");
			jc2.CallStatic("showLayout");
			jc2.Dispose();

		}
		else if (actionn == LoadXML.LEVELFAIL_page)
		{
			loadActions(LoadXML.LEVELFAILfs);
			FlurryAndroid.logEvent("LevelFail "+levelNo);
			if(Analytics.Instance)
			{
				Analytics.gua.sendEventHit("pages", "LevelFail "+1,null, -1);
			}
			AndroidJavaClass jc3 = new AndroidJavaClass("com.example.passmsg.MainActivity");
			jc3.CallStatic("showLayout");
			jc3.Dispose();
		}
		else
		{
			// Unrecognized actions are only logged to analytics.
			FlurryAndroid.logEvent("Action_"+actionn+"_"+1);
			if(Analytics.Instance)
			{
				Analytics.gua.sendEventHit("Action ",actionn, null, -1);
			}
		}
	}
	/// <summary>
	/// Runs each named action in list order; the loop uses the fields k and actionn rather than
	/// locals.
	/// </summary>
	private void loadActions( List<string> allActions)
	{
		for (k=0; k<allActions.Count; k++)
		{
			actionn = allActions[k];
			Debug.Log( "unity Run Action****************"+actionn);
			if (actionn == LoadXML.ACTION_Admob)
			{
				showAdMobAd();
			}
			else if (actionn == LoadXML.ACTION_Chart)
			{
				// Chartboost shows only after the menu has been shown more than twice and NoAds is
				// not "true".
				if(MenuPage.showedtimes>2 && PlayerPrefs.GetString(GameEnums.NoAds)!="true")
				ChartboostAndroid.showInterstitial("splash-screen");
			}
			else if (actionn == LoadXML.ACTION_Rate)
			{
				//RateMe
				RateMe.askToRate(APP_ID,"Congratulationsss..","Please rate 3D Ball Run and Play Next Level!","Rate",null,"Cancle");

			}
			else if (actionn == LoadXML.ACTION_Promo)
			{
				print("can load Promo Img");
				// Spawns the PromoSet prefab loaded from Resources.
				Instantiate(Resources.Load("PromoSet"));

			}
		}
		
	}
	


}
