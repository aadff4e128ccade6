/*
 * Keeps the last awoken instance in mee; shows or hides the packaged more-games page in a web view
 * and mirrors that in ismoreGamesShowing. myStart2 only calls myStart.
 */
using UnityEngine;

public class WebViewTest : MonoBehaviour {
	public static WebViewTest mee;
	public static bool ismoreGamesShowing;
	string moreGamesPage = "file:///android_asset/moregames.html";

	void Awake () {
		mee = this;
	}

	public void myStart () {
		AndroidWebView.show(moreGamesPage);
		ismoreGamesShowing = true;
	}

	public void myStart2 () {
		myStart();
	}

	public void hidWebView () {
		AndroidWebView.hide();
		ismoreGamesShowing = false;
	}
}
