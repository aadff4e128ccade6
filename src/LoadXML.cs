/*
 * Parses the adconfig XML resource on Awake into static fields that other scripts read: root
 * attributes give ad ids, a timer, a request limit, a link and an optional promo image, and each
 * of four page elements gives its ordered list of action names. The host adds this first to the
 * boot object, so its Awake runs before the other boot scripts' Awake.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LoadXML : MonoBehaviour {
	public static bool ForMobile;
	public static string ADMOB_ID;
	public static string CHARTBOOST_ID;
	public static string CHARTBOOST_ID2;
	public static float AdmobTimer;
	public static int AdmobMaxReq;
	public static string imgLinkTo;
	public static Texture2D promoImage;

	public static string MENU_page = "Menu";
	public static string INGAME_page = "InGame";
	public static string LEVELCOMPLETE_page = "LevelComplete";
	public static string LEVELFAIL_page = "LevelFail";
	public static string ACTION_Admob = "Admob";
	public static string ACTION_Chart = "Chartboost";
	public static string ACTION_Rate = "Rate";
	public static string ACTION_Promo = "Promo";

	public static List<string> MENUfs;
	public static List<string> INGAMEfs;
	public static List<string> LEVELCOMPLETEfs;
	public static List<string> LEVELFAILfs;

	void Awake () {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(((TextAsset)Resources.Load("adconfig")).text);
		XmlElement config = doc.DocumentElement;
		ForMobile = config.GetAttribute("ForMobile") == "true";
		ADMOB_ID = config.GetAttribute("ADMOB_ID");
		CHARTBOOST_ID = config.GetAttribute("CHARTBOOST_ID");
		CHARTBOOST_ID2 = config.GetAttribute("CHARTBOOST_ID2");
		// A missing attribute reads as an empty string, which float.Parse and int.Parse reject
		// with a FormatException.
		AdmobTimer = float.Parse(config.GetAttribute("AdmobTimer"));
		AdmobMaxReq = int.Parse(config.GetAttribute("AdmobMaxReq"));
		imgLinkTo = config.GetAttribute("imgLinkTo");
		if (config.GetAttribute("promoImage") != "")
			promoImage = (Texture2D)Resources.Load(config.GetAttribute("promoImage"));

		MENUfs = pageActions(config, MENU_page);
		INGAMEfs = pageActions(config, INGAME_page);
		LEVELCOMPLETEfs = pageActions(config, LEVELCOMPLETE_page);
		LEVELFAILfs = pageActions(config, LEVELFAIL_page);
	}

	/// <summary>
	/// Collects each child node's inner text in document order; config[page] is the first child
	/// element with that name, and null when there is none.
	/// </summary>
	List<string> pageActions(XmlElement config, string page) {
		List<string> actions = new List<string>();
		foreach (XmlNode action in config[page].ChildNodes)
			actions.Add(action.InnerText);
		return actions;
	}
}
