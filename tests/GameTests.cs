/*
 * Exercises the game end to end through a test host. The constructor routes console output into a
 * captured log, wipes stored preferences, resets the static flags and counters that tests change,
 * and boots the game, so each test starts at the menu with an empty log. Tests then drive the game
 * by running host commands, tapping or dragging named objects, advancing time with Host.Wait, or
 * calling game methods directly. Assertions read static state, scene objects found by name, or how
 * often a text appears in the log. Parallel runs are disabled because every test shares this
 * static state and the redirected console.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test boots the game as the example does; the game's statics that a test sets are reset here.
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance per test, so each test gets its own empty log.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	/// <summary>
	/// The console is redirected before anything else so that output from Host.Boot itself is
	/// captured; the resets come before boot so it sees cleared prefs and default statics.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		GoogleIABManager.purchaseSucceededEvent = null;
		GoogleIABManager.purchaseFailedEvent = null;
		GoogleIABManager.queryInventorySucceededEvent = null;
		AdMobAndroid.ready = false;
		PlayGameServices.signedIn = false;
		gameConfigs.resetAll();
		gameConfigs.adMobsCount = 0;
		gameConfigs.adshowenAt = -120;
		gameConfigs.isLoggedinOnFacebook = false;
		WebViewTest.ismoreGamesShowing = false;
		MenuPage.showedtimes = 0;
		Loading.levelName = null;
		Host.Boot();
	}

	/// <summary>
	/// Counts occurrences of the text anywhere in the log, escaped so dots and brackets match
	/// literally. It matches substrings, so "AdMob requestInterstital" also counts lines that carry
	/// an ID after it.
	/// </summary>
	int Count(string text) { return Regex.Matches(log.ToString(), Regex.Escape(text)).Count; }
	/// <summary>
	/// Returns null when no active object has the name, which the promo test relies on after
	/// closing.
	/// </summary>
	static GameObject Find(string name) { return GameObject.Find(name); }

	[Fact]
	public void BootReadsConfigSetsUpServicesKeepsStoredPrefsAndLoadsMenu()
	{
		// Boot runs a second time here, after the constructor's boot, so init and rate-delay lines
		// each appear 2 times. NoAds is stored first to show that a boot keeps it.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString(GameEnums.NoAds, "true");
		Host.Boot();
		Assert.Equal(new[] { "Admob", "Rate" }, LoadXML.LEVELFAILfs);
		Assert.Equal(2, Count("AdMob init"));
		Assert.Equal(2, Count("RateMe setRemindMeDelay"));
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.NoAds));
		// Boot writes these two keys itself, since all prefs were deleted before it ran.
		Assert.Equal("somegame", PlayerPrefs.GetString("newgamename"));
		Assert.Equal("alloldgames", PlayerPrefs.GetString("oldgames"));
		Assert.Equal("Menu_Scene", Application.loadedLevelName);
		// The static gameConfigs.mee must be the very component on the scene object named
		// gameConfigs.
		Assert.Same(gameConfigs.mee, Find("gameConfigs").GetComponent<gameConfigs>());
	}

	[Fact]
	public void MenuPageCountsShowsAndRunsTheMenuActions()
	{
		// Boot showed the menu once; loading Menu again makes it 2.
		Assert.Equal(1, MenuPage.showedtimes);
		Assert.Equal(1, Count("Flurry logEvent Menu"));
		Assert.Equal(1, Count("Analytics event pages / Menu"));
		Assert.Equal(1, Count("MainActivity.hideLayout()"));
		Assert.NotNull(Find("promo"));
		Host.Run("load Menu");
		Assert.Equal(2, MenuPage.showedtimes);
	}

	[Fact]
	public void PageActionsRunWhatTheConfigNamesAndLogOtherNames()
	{
		// A page name with configured actions runs them; a name with none, such as Shop, is only
		// logged as an event joining the name and the number passed.
		gameConfigs.mee.runActions(LoadXML.LEVELCOMPLETE_page, 1);
		Assert.Equal(1, gameConfigs.adMobsCount);
		Assert.Equal(1, Count("RateMe askToRate"));
		Assert.Equal(1, Count("MainActivity.showLayout()"));
		gameConfigs.mee.runActions("Shop", 1);
		Assert.Equal(1, Count("Flurry logEvent Action_Shop_1"));
	}

	[Fact]
	public void AdMobShowsAfterItsTimerWithoutNoAdsThenGivesWayToChartboost()
	{
		// Three gates are checked in turn. adshowenAt set to now blocks the ad; moving it back by
		// AdmobTimer + 1 seconds passes the timer, but NoAds true still blocks it; with NoAds
		// false the count reaches 1 and adshowenAt becomes the current time.
		gameConfigs.adshowenAt = Time.time;
		gameConfigs.mee.runActions(LoadXML.INGAME_page, 1);
		Assert.Equal(0, gameConfigs.adMobsCount);
		gameConfigs.adshowenAt = Time.time - LoadXML.AdmobTimer - 1;
		PlayerPrefs.SetString(GameEnums.NoAds, "true");
		gameConfigs.mee.runActions(LoadXML.INGAME_page, 1);
		Assert.Equal(0, gameConfigs.adMobsCount);
		PlayerPrefs.SetString(GameEnums.NoAds, "false");
		gameConfigs.mee.runActions(LoadXML.INGAME_page, 1);
		Assert.Equal(1, gameConfigs.adMobsCount);
		Assert.Equal(Time.time, gameConfigs.adshowenAt);
		// With the timer passed again but the count above AdmobMaxReq, Chartboost is shown
		// instead, adshowenAt stays at -120, and the one AdMob display in the log is the earlier
		// one.
		gameConfigs.adshowenAt = -120;
		gameConfigs.adMobsCount = LoadXML.AdmobMaxReq + 1;
		gameConfigs.mee.runActions(LoadXML.INGAME_page, 1);
		Assert.Equal(1, Count("AdMob displayInterstital"));
		Assert.Equal(1, Count("Chartboost showInterstitial"));
		Assert.Equal(-120, gameConfigs.adshowenAt);
	}

	[Fact]
	public void ChartboostActionWaitsForThreeMenuShowsAndNotForMobileRunsNothing()
	{
		// The Chartboost action needs showedtimes of 3: at 2 nothing is shown, at 3 one
		// interstitial is, and with NoAds true the count stays at 1.
		MenuPage.showedtimes = 2;
		gameConfigs.mee.runActions(LoadXML.MENU_page, 1);
		Assert.Equal(0, Count("Chartboost showInterstitial"));
		MenuPage.showedtimes = 3;
		gameConfigs.mee.runActions(LoadXML.MENU_page, 1);
		Assert.Equal(1, Count("Chartboost showInterstitial"));
		PlayerPrefs.SetString(GameEnums.NoAds, "true");
		gameConfigs.mee.runActions(LoadXML.MENU_page, 1);
		Assert.Equal(1, Count("Chartboost showInterstitial"));
		LoadXML.ForMobile = false;
		gameConfigs.mee.runActions(LoadXML.MENU_page, 1);
		// ForMobile is not reset by the constructor, so it is restored before the assertion can
		// fail.
		LoadXML.ForMobile = true;
		// 4 is the boot's Menu event plus one for each of the three runs with ForMobile true, so
		// the run with it false added nothing.
		Assert.Equal(4, Count("Flurry logEvent Menu"));
	}

	[Fact]
	public void InGameRequestsAnAdOnlyWhenNoneIsReadyAndFortySecondsPassedSinceADismiss()
	{
		// With NoAds true and an ad already ready, no request is made; once ready is false, one
		// request with the interstitial ID appears.
		PlayerPrefs.SetString(GameEnums.NoAds, "true");
		AdMobAndroid.ready = true;
		gameConfigs.mee.runActions(LoadXML.INGAME_page, 1);
		Assert.Equal(0, Count("AdMob requestInterstital"));
		AdMobAndroid.ready = false;
		gameConfigs.mee.runActions(LoadXML.INGAME_page, 1);
		Assert.Equal(1, Count("AdMob requestInterstital ADMOB_INTERSTITIAL_ID"));
		// Displaying records the current time in delaytoAdMobReq. A run right after adds no
		// request; after waiting 41 seconds the next run makes the second.
		AdMobAndroid.displayInterstital();
		Assert.Equal(Time.time, gameConfigs.delaytoAdMobReq);
		gameConfigs.mee.runActions(LoadXML.INGAME_page, 1);
		Host.Wait(41);
		gameConfigs.mee.runActions(LoadXML.INGAME_page, 1);
		Assert.Equal(2, Count("AdMob requestInterstital"));
	}

	[Fact]
	public void RateAndRemindButtonsClearBackClicked()
	{
		// back sets backClicked, and both rate and remind clear it.
		Host.Run("back");
		Assert.True(gameConfigs.backClicked);
		Host.Run("rate");
		Assert.False(gameConfigs.backClicked);
		Host.Run("back");
		Host.Run("remind");
		Assert.False(gameConfigs.backClicked);
	}

	[Fact]
	public void LinksOpenOnceUntilResetAllAndMoreGamesAlwaysOpens()
	{
		// Two rounds of the four calls log only 3 OpenURL lines: rateUs, buyPro and promoUs open
		// once each, while moreGames shows the web view on both rounds.
		for (int i = 0; i < 2; i++) { gameConfigs.rateUs(); gameConfigs.buyPro(); gameConfigs.promoUs(); gameConfigs.moreGames(); }
		Assert.Equal(3, Count("OpenURL"));
		gameConfigs.resetAll();
		// After resetAll the three open again, so the game's store page is counted 4 times, from
		// rateUs and buyPro twice each, and the promo link 2 times.
		gameConfigs.rateUs(); gameConfigs.buyPro(); gameConfigs.promoUs();
		Assert.Equal(4, Count("OpenURL market://details?id=com.timuzsolutions.ballrun"));
		Assert.Equal(2, Count("OpenURL market://details?id=com.example.promo"));
		Assert.Equal(2, Count("WebView show"));
	}

	[Fact]
	public void BackShowsMoreGamesThenHidesThem()
	{
		// The first back shows more games; the second hides them, logging one hide.
		Host.Run("back");
		Assert.True(WebViewTest.ismoreGamesShowing);
		Host.Run("back");
		Assert.False(WebViewTest.ismoreGamesShowing);
		Assert.Equal(1, Count("WebView hide"));
	}

	[Fact]
	public void FacebookShareLogsInOnceAndPosts()
	{
		// The first post logs in and later posts reuse that login; each post logs the game's store
		// link.
		gameConfigs.postOnFacebook();
		gameConfigs.postOnFacebook();
		Assert.True(gameConfigs.isLoggedinOnFacebook);
		Assert.Equal(1, Count("Facebook login"));
		Assert.Equal(2, Count("posted: market://details?id=com.timuzsolutions.ballrun"));
	}

	[Fact]
	public void StoreButtonsBuyTheirSkuAndAnUnpaidAnswerRestoresTheInventory()
	{
		// store1 to store9 each buy one SKU, in the order of skus. Every answer comes back unpaid,
		// and each triggers an inventory query logged as zero purchases over 9 SKUs, so no coins
		// are added.
		Host.Run("load Store");
		for (int i = 1; i <= 9; i++) Host.Tap("store" + i);
		string[] skus = { "noads", "boasterpack", "propack", "superpack", "megapack", "megakeyspack", "ultrapack", "supersurpluspack", "supersmashpack" };
		// Purchase lines are joined in log order and carriage returns stripped, so both names and
		// order are compared.
		string bought = string.Join(",", log.ToString().Split('\n').Where(l => l.StartsWith("GoogleIAB purchaseProduct")));
		Assert.Equal(string.Join(",", skus.Select(s => "GoogleIAB purchaseProduct com.timuzsolutions.ballrun." + s + ": unpaid")), bought.Replace("\r", ""));
		Assert.Equal(9, Count("total purchases: 0, total skus: 9"));
		Assert.Equal(0, PlayerPrefs.GetInt(GameEnums.Coins));
	}

	[Fact]
	public void EachPurchasedSkuAddsItsOwnAmount()
	{
		Host.Run("load Store");
		// Each coin pack must add exactly its amount; the seven sum to 610000. megakeyspack adds
		// 50 keys and noads sets the pref, neither touching coins.
		string[] coinSkus = { "boasterpack", "propack", "superpack", "megapack", "ultrapack", "supersurpluspack", "supersmashpack" };
		int[] coins = { 10000, 20000, 30000, 75000, 125000, 150000, 200000 };
		for (int i = 0; i < coinSkus.Length; i++)
		{
			int before = PlayerPrefs.GetInt(GameEnums.Coins);
			GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = "com.timuzsolutions.ballrun." + coinSkus[i] });
			Assert.Equal(before + coins[i], PlayerPrefs.GetInt(GameEnums.Coins));
		}
		GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = "com.timuzsolutions.ballrun.megakeyspack" });
		GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = "com.timuzsolutions.ballrun.noads" });
		Assert.Equal(50, PlayerPrefs.GetInt(GameEnums.Keys));
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.NoAds));
		Assert.Equal(610000, PlayerPrefs.GetInt(GameEnums.Coins));
	}

	[Fact]
	public void LevelFailScreenTweensInRunsItsActionsAndPlayGoesThroughLoadingToGame()
	{
		// The power flags are set first to show that loading LevelFail clears them; the 2-second
		// wait lets the buttons reach the heights checked below.
		PlyerMStright.magnetEnabled = PlyerMStright.bonusEnabled = PlyerMStright.boosterEnabled = true;
		Host.Run("load LevelFail");
		Host.Wait(2);
		Assert.False(PlyerMStright.magnetEnabled || PlyerMStright.bonusEnabled || PlyerMStright.boosterEnabled);
		Assert.Equal(0.12f, Find("lvlMGbtn").transform.position.y, 3);
		Assert.Equal(0.75f, Find("lvlHOMEbtn").transform.position.y, 3);
		Assert.InRange(Find("totalkeystext").transform.position.y, 0.875f, 0.88f);
		Assert.True(Find("bg_rot").transform.eulerAngles.z > 50);
		// Insets are centred on the object: a 90 by 45 button gets -45, -22.5, and the 480 by 800
		// background -240, -400.
		Assert.Equal(new Rect(-45, -22.5f, 90, 45), Find("lvlMGbtn").guiTexture.pixelInset);
		Assert.Equal(new Rect(-240, -400, 480, 800), Find("bg").guiTexture.pixelInset);
		Assert.Equal(1, Count("Flurry logEvent LevelFail 1"));
		// Play sets Loading.levelName to Game, and the loading scene then moves on to Game.
		Host.Tap("lvlPLAYbtn");
		Assert.Equal("Game", Loading.levelName);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void LevelFailButtonsSignInFirstShareAndLeave()
	{
		// fromlvlcomplete starts false: Home leaves it false and the UG button sets it true. With
		// signedIn false the achievements tap shows nothing, while the leaderboard tap shows
		// AllTime scores.
		Menu_Vallavex.fromlvlcomplete = false;
		Host.Run("load LevelFail");
		Host.Wait(2);
		Host.Tap("lvlACHIVbtn");
		Assert.Equal(0, Count("PlayGameServices showAchievements"));
		Host.Tap("lvlLBbtn");
		Assert.Equal(1, Count("PlayGameServices showLeaderboard LEADERBOARD_ID AllTime"));
		Host.Tap("lvlFBSHAREBTN");
		Assert.Equal(1, Count("Facebook post"));
		Host.Tap("lvlHOMEbtn");
		Assert.Equal("Menu_Vallavex", Application.loadedLevelName);
		Assert.False(Menu_Vallavex.fromlvlcomplete);
		Host.Run("load LevelFail");
		Host.Wait(2);
		Host.Tap("lvlUGbtn");
		Assert.True(Menu_Vallavex.fromlvlcomplete);
		Assert.Equal("Menu_Vallavex", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingScreenSpinsCountsDotsFadesInAndGoesOn()
	{
		Host.Run("load LoadingScene");
		TextMesh text = Find("loadingText").GetComponent<TextMesh>();
		// The dot count cycles: after 1.2 seconds two dots, at 1.7 three, at 2.2 back to one.
		Host.Wait(1.2f);
		Assert.Equal("Loading..", text.text);
		Host.Wait(0.5f);
		Assert.Equal("Loading...", text.text);
		Host.Wait(0.5f);
		Assert.Equal("Loading.", text.text);
		// By then the background has faded to full alpha and the rotator has turned past -100
		// degrees.
		Assert.Equal(1, Find("bg").guiTexture.color.a);
		Assert.True(Find("loadRotater").transform.eulerAngles.z < -100);
		// With levelName set, reloading the loading scene goes on to that level.
		Loading.levelName = "Game";
		Host.Run("load LoadingScene");
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsSizesMuteAndOpensHomeAndMoreGames()
	{
		Host.Run("load Settings");
		// Unlike the centred insets, mute's inset starts at the origin.
		Assert.Equal(new Rect(0, 0, 80, 80), Find("mute").guiTexture.pixelInset);
		Host.Tap("Mg");
		Assert.Equal(1, Count("WebView show"));
		Host.Tap("Home");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void SwipeCheckShowsTheDirectionOfTheLargerAxis()
	{
		Host.Run("load Controls");
		GUIText text = Find("direction").guiText;
		// The axis with the larger change wins: (100,200) to (200,210) changes x by 100 and y by
		// 10, giving Right; (200,100) to (210,200) changes y by 100, giving Up.
		Host.Drag(100, 200, 200, 210);
		Assert.Equal("Right", text.text);
		Host.Drag(200, 100, 210, 200);
		Assert.Equal("Up", text.text);
		Host.Drag(200, 200, 190, 100);
		Assert.Equal("Down", text.text);
		Host.Drag(200, 200, 100, 210);
		Assert.Equal("Left", text.text);
	}

	[Fact]
	public void PromoBannerShowsItsImageOpensItsLinkOnceAndCloses()
	{
		// After 0.1 seconds the banner holds LoadXML's promo image at 320 by 160. Two taps open
		// its link once; the close button removes both objects.
		Host.Wait(0.1f);
		Assert.Equal(new Rect(0, 0, 320, 160), Find("promo").guiTexture.pixelInset);
		Assert.Same(LoadXML.promoImage, Find("promo").guiTexture.texture);
		Host.Tap("promo");
		Host.Tap("promo");
		Assert.Equal(1, Count("OpenURL market://details?id=com.example.promo"));
		Host.Tap("promoClose");
		Assert.Null(Find("promo"));
		Assert.Null(Find("promoClose"));
	}

	[Fact]
	public void PowerHudScalesItsTexturesAndClearsPowerActive()
	{
		// poweractive is set first to show that loading Game clears it.
		powertime.poweractive = true;
		Host.Run("load Game");
		Assert.False(powertime.poweractive);
		Assert.Equal(new Rect(-30, -30, 60, 60), Find("megtime").guiTexture.pixelInset);
		Assert.Equal(new Rect(-240, -400, 480, 800), Find("hudbg").guiTexture.pixelInset);
	}

	[Fact]
	public void BallsSpinAndBounceBetweenTheirBoundsAndBladesSpin()
	{
		Host.Run("load Game");
		Transform ball = Find("ball").transform, upDown = Find("ballUpDown").transform;
		Assert.True(ball.position.x > 0 && upDown.position.y > 0);
		// Each object is placed beyond its range (x 16 or -11, y 9 or -3) and within 0.1 seconds
		// must move back inward.
		ball.position = new Vector3(16, 0, 0);
		upDown.position = new Vector3(0, 9, 0);
		Host.Wait(0.1f);
		Assert.True(ball.position.x < 16 && upDown.position.y < 9);
		ball.position = new Vector3(-11, 0, 0);
		upDown.position = new Vector3(0, -3, 0);
		Host.Wait(0.1f);
		Assert.True(ball.position.x > -11 && upDown.position.y > -3);
		Assert.True(ball.eulerAngles.z > 0 && Find("blade").transform.eulerAngles.z > 0);
	}

	[Fact]
	public void RandomObjsPutsEachObjectOnALane()
	{
		Host.Run("load Game");
		themeRObjects theme = Find("themeRObjects").GetComponent<themeRObjects>();
		// Objects get y 2 and distinct z first; randomObjs may change only x, to one of the lanes
		// -11, 0 or 11.
		for (int i = 0; i < 4; i++) theme.objects[i].transform.localPosition = new Vector3(5, 2, i);
		theme.randomObjs();
		for (int i = 0; i < 4; i++)
		{
			Vector3 p = theme.objects[i].transform.localPosition;
			Assert.Contains(p.x, new[] { -11f, 0f, 11f });
			Assert.Equal(new Vector3(p.x, 2, i), p);
		}
	}
}
