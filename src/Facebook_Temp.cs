/*
 * Keeps the last awoken instance in fbTemp; CallFBLogin logs in only when gameConfigs says it has
 * not, then posts the app's store link with gameConfigs' handler.
 */
using UnityEngine;

public class Facebook_Temp : MonoBehaviour {
	public static Facebook_Temp fbTemp;

	void Awake () {
		fbTemp = this;
	}

	public void CallFBLogin () {
		if (!gameConfigs.isLoggedinOnFacebook) {
			FacebookAndroid.login(() => {
				gameConfigs.isLoggedinOnFacebook = true;
				post();
			});
		}
		else
			post();
	}

	void post () {
		FacebookAndroid.post("market://details?id=" + gameConfigs.APP_ID, gameConfigs.completionHandler);
	}
}
