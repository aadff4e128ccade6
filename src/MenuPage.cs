/*
 * Counts each menu start in a static, then runs the menu page's configured actions.
 */
using UnityEngine;

public class MenuPage : MonoBehaviour {
	public static int showedtimes;

	void Start () {
		showedtimes++;
		gameConfigs.mee.runActions(LoadXML.MENU_page, 1);
	}
}
