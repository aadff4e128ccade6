// Plain stand-ins for the game's Android plug-ins and services: AdMob, Chartboost, Flurry, the rate
// prompt, Google Play billing, Prime31's Utils, Play Games, analytics, the web view and Facebook.
// Nothing reaches a network or a store: each call prints a line and raises what the real one would.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class AdMobAndroid
{
	internal static bool ready;
	public static void init(string publisherId) { Debug.Log("AdMob init " + publisherId); }
	/// <summary>
	/// The ad is ready at once here, where the plug-in fetches it over the network first.
	/// </summary>
	public static void requestInterstital(string unitId) { Debug.Log("AdMob requestInterstital " + unitId); ready = true; }
	public static bool isInterstitalReady() { return ready; }
	public static void displayInterstital()
	{
		Debug.Log("AdMob displayInterstital" + (ready ? "" : ": none ready"));
		if (!ready) return;
		ready = false;
		// The dismiss event fires inside this call here; on a device it follows only when the user
		// closes the ad.
		if (AdMobAndroidManager.interstitialDismissingScreenEvent != null) AdMobAndroidManager.interstitialDismissingScreenEvent();
	}
}

public static class AdMobAndroidManager
{
	public static Action<string> failedToReceiveAdEvent;
	public static Action interstitialDismissingScreenEvent;
}

public static class ChartboostAndroid
{
	public static void init(string appId, string appSignature, bool requestInFirstSession) { Debug.Log("Chartboost init " + appId); }
	public static void cacheInterstitial(string location)
	{
		Debug.Log("Chartboost cacheInterstitial " + location);
		// Caching succeeds and reports within the call here, where Chartboost loads over the
		// network and reports later.
		if (ChartboostAndroidManager.didCacheInterstitialEvent != null) ChartboostAndroidManager.didCacheInterstitialEvent(location);
	}
	public static void showInterstitial(string location)
	{
		Debug.Log("Chartboost showInterstitial " + location);
		if (ChartboostAndroidManager.didFinishInterstitialEvent != null) ChartboostAndroidManager.didFinishInterstitialEvent(location);
	}
}

public static class ChartboostAndroidManager { public static Action<string> didCacheInterstitialEvent, didFinishInterstitialEvent; }

public static class FlurryAndroid { public static void logEvent(string eventName) { Debug.Log("Flurry logEvent " + eventName); } }

public static class RateMe
{
	public static void setRemindMeDelay(TimeSpan delay) { Debug.Log("RateMe setRemindMeDelay " + delay); }
	public static void askToRate(string appId, string title, string message, string rate, string remind, string cancel)
	{
		Debug.Log("RateMe askToRate " + title + " " + message + " [" + rate + "] [" + cancel + "]");
	}
}

// The native dialog's buttons call RateClicked and RemindMeClicked.
public static class RateMeListener
{
	public static Action OnRateClickedEvent, OnRemindMeClickedEvent;
	public static void RateClicked() { if (OnRateClickedEvent != null) OnRateClickedEvent(); }
	public static void RemindMeClicked() { if (OnRemindMeClickedEvent != null) OnRemindMeClickedEvent(); }
}

public class GooglePurchase
{
	public string productId;
	public override string ToString() { return "GooglePurchase " + productId; }
}

public class GoogleSkuInfo
{
	public string productId;
	public override string ToString() { return "GoogleSkuInfo " + productId; }
}

// Nothing is ever paid here: every purchase fails, and the inventory holds no purchases.
public static class GoogleIAB
{
	public static void init(string publicKey) { Debug.Log("GoogleIAB init"); }
	public static void purchaseProduct(string sku, string developerPayload)
	{
		Debug.Log("GoogleIAB purchaseProduct " + sku + ": unpaid");
		if (GoogleIABManager.purchaseFailedEvent != null) GoogleIABManager.purchaseFailedEvent("unpaid " + sku);
	}
	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB queryInventory " + string.Join(", ", skus));
		List<GoogleSkuInfo> info = new List<GoogleSkuInfo>();
		foreach (string sku in skus) info.Add(new GoogleSkuInfo { productId = sku });
		if (GoogleIABManager.queryInventorySucceededEvent != null) GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase>(), info);
	}
}

public static class GoogleIABManager
{
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent, queryInventoryFailedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	// Only a test's own call raises a success.
	public static void purchaseSucceeded(GooglePurchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable list = obj as IEnumerable;
			if (list == null || obj is string) Debug.Log(obj);
			else foreach (object item in list) logObject(item);
		}
	}
}

public enum GPGLeaderboardTimeScope { AllTime }

public static class PlayGameServices
{
	internal static bool signedIn;
	public static bool isSignedIn() { return signedIn; }
	public static void authenticate() { signedIn = true; Debug.Log("PlayGameServices signed in"); }
	public static void showAchievements() { Debug.Log("PlayGameServices showAchievements"); }
	public static void showLeaderboard(string id, GPGLeaderboardTimeScope scope) { Debug.Log("PlayGameServices showLeaderboard " + id + " " + scope); }
}

public class Analytics : MonoBehaviour
{
	public static Analytics Instance;
	public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();
	void Awake() { Instance = this; }
}

public class GoogleUniversalAnalytics
{
	public void sendEventHit(string category, string action, string label, int value) { Debug.Log("Analytics event " + category + " / " + action); }
}

public static class AndroidWebView
{
	public static void show(string url) { Debug.Log("WebView show " + url); }
	public static void hide() { Debug.Log("WebView hide"); }
}

public static class FacebookAndroid
{
	/// <summary>
	/// Login succeeds at once without a dialog here, and the post handler always gets a result with
	/// no error.
	/// </summary>
	public static void login(Action onLogin) { Debug.Log("Facebook login"); onLogin(); }
	public static void post(string message, Action<string, object> completionHandler) { Debug.Log("Facebook post " + message); completionHandler(null, "posted: " + message); }
}
