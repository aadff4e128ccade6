// The host's part of the engine: builds the boot object and each scene the game loads, with the
// scripts and the fields the scene would give them, runs frames and turns typed lines into input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Seconds per frame; each Engine.Frame call advances Time.time by this, so 30 frames make one
	/// second.
	/// </summary>
	public const float FrameTime = 1f / 30;

	/// <summary>
	/// Boots once, then runs one command per input line until ReadLine gives null at the end of
	/// input.
	/// </summary>
	public static void Main()
	{
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Boot()
	{
		Engine.Reset();
		// Three level names share one builder, so loading any of them builds the same menu.
		Engine.scenes["Menu_Scene"] = Engine.scenes["Menu_Vallavex"] = Engine.scenes["Menu"] = Menu;
		Engine.scenes["LevelFail"] = LevelFail;
		Engine.scenes["Store"] = Store;
		Engine.scenes["Settings"] = Settings;
		Engine.scenes["Controls"] = Controls;
		Engine.scenes["LoadingScene"] = LoadingScene;
		Engine.scenes["Game"] = Game;
		// The promo set's whole tree is taken back out of the scene list, so it exists only as a
		// prefab that Resources.Load returns and Instantiate copies in.
		GameObject promoSet = PromoSet();
		foreach (GameObject g in promoSet.Tree()) GameObject.scene.Remove(g);
		Resources.prefabs["PromoSet"] = promoSet;

		// Belongs to no scene builder. Its scripts wake in the order added, every Awake before any
		// Start, so LoadXML fills its statics before the others wake.
		GameObject boot = new GameObject("gameConfigs");
		boot.AddComponent<LoadXML>();
		boot.AddComponent<gameConfigs>();
		boot.AddComponent<Facebook_Temp>();
		boot.AddComponent<WebViewTest>();
		boot.AddComponent<Analytics>();
		// 0.1 seconds rounds to three frames: Awake, Start and three rounds of Update.
		Wait(0.1f);
	}

	public static void Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// n holds each word after the command as a float, with any word that does not parse as 0,
		// so "tap 240 400" gives n = {240, 400}.
		float[] n = w.Skip(1).Select(s => float.TryParse(s, out float f) ? f : 0).ToArray();
		switch (w.Length == 0 ? "" : w[0])
		{
			// LoadLevel only marks the scene; it is built at the end of the first frame, and its
			// scripts wake in the second.
			case "load": Application.LoadLevel(w[1]); Wait(0.1f); break;
			// Exactly two arguments are coordinates; otherwise the first argument is an object
			// name.
			case "tap": if (w.Length == 3) Tap(n[0], n[1]); else Tap(w[1]); break;
			case "drag": Drag(n[0], n[1], n[2], n[3]); break;
			// Escape is cleared when the first frame ends, so GetKeyDown sees it once.
			case "back": Input.key = KeyCode.Escape; Wait(0.1f); break;
			case "rate": RateMeListener.RateClicked(); break;
			case "remind": RateMeListener.RemindMeClicked(); break;
			case "wait": Wait(n[0]); break;
			case "look": Look(); break;
			default: Console.WriteLine("commands: load SCENE, tap NAME, tap X Y, drag X1 Y1 X2 Y2, back, rate, remind, wait SECONDS, look"); break;
		}
	}

	public static void Wait(float seconds)
	{
		// The frame count is seconds over FrameTime, rounded, and at least one: wait 1 runs 30
		// frames, and wait 0 runs one.
		for (int i = 0; i < Math.Max(1, Math.Round(seconds / FrameTime)); i++) Engine.Frame(FrameTime);
	}

	// The centre of the object's screen rect, or of its collider for the camera's one-to-one mapping.
	public static void Tap(string name)
	{
		// Only objects active in their hierarchy match; with repeated names, the first in scene
		// order wins.
		GameObject g = GameObject.Find(name);
		if (g == null) { Console.WriteLine("no active object " + name); return; }
		// For lvlPLAYbtn at (0.5, 0.5) with a 300 by 150 inset on the 480 by 800 screen, the rect
		// starts at (240, 400), so the tap lands at (390, 475). Without a GUITexture, the tap hits
		// the position itself.
		Rect r = g.guiTexture != null ? g.guiTexture.GetScreenRect() : new Rect(g.transform.position.x, g.transform.position.y, 0, 0);
		Tap(r.x + r.width / 2, r.y + r.height / 2);
	}

	public static void Tap(float x, float y) { Drag(x, y, x, y); }

	/// <summary>
	/// Three frames: a press at the start point, with GetMouseButtonDown true only in that frame; a
	/// held move to the end point; then the release there.
	/// </summary>
	public static void Drag(float x1, float y1, float x2, float y2)
	{
		Input.mousePosition = new Vector3(x1, y1, 0);
		Input.down = Input.held = true;
		Engine.Frame(FrameTime);
		Input.mousePosition = new Vector3(x2, y2, 0);
		Engine.Frame(FrameTime);
		Input.held = false;
		Engine.Frame(FrameTime);
	}

	public static void Look()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject g in GameObject.scene.Where(g => g.activeInHierarchy))
		{
			GUIText text = g.guiText;
			TextMesh mesh = g.GetComponent<TextMesh>();
			Console.WriteLine("  " + g.name + " " + g.transform.position + (text != null ? " \"" + text.text + "\"" : mesh != null ? " \"" + mesh.text + "\"" : ""));
		}
		foreach (KeyValuePair<string, object> p in PlayerPrefs.prefs) Console.WriteLine("  pref " + p.Key + " = " + p.Value);
	}

	static GameObject Make(string name, GameObject parent, float x, float y)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent == null ? null : parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>
	/// x and y become screen fractions in GetScreenRect, while width and height are pixels.
	/// </summary>
	static GameObject Texture(string name, GameObject parent, float x, float y, float width, float height)
	{
		GameObject g = Make(name, parent, x, y);
		g.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, width, height);
		return g;
	}

	static T Text<T>(string name, GameObject parent, float x, float y) where T : Component, new()
	{
		return Make(name, parent, x, y).AddComponent<T>();
	}

	public static void Menu()
	{
		Make("MenuPage", null, 0, 0).AddComponent<MenuPage>();
	}

	public static void LevelFail()
	{
		GameObject ui = Make("Tryagain", null, 0, 0);
		GameObject buttons = Make("Levelfail", ui, 0, 0);
		ui.AddComponent<Tryagain_Vallavex>().Levelfail = buttons;
		Texture("bg", ui, 0.5f, 0.5f, 800, 1280).tag = "bg";
		Make("bg_rot", ui, 0, 0);
		Make("lvlFooterMain", ui, 0, 0.12f);
		Make("lvlFooterdwn", ui, 0, -0.2f);
		Make("lvlHeaderMain", ui, 0, 0.75f);
		Make("lvlHeaderup", ui, 0, 1.2f);
		string[] footer = { "lvlMGbtn", "lvlSTOREbtn", "lvlUGbtn" }, header = { "lvlHOMEbtn", "lvlACHIVbtn", "lvlLBbtn", "lvlCOIN" };
		// Footer buttons sit at x 0.2, 0.5 and 0.8, y -0.2; header buttons sit at x 0.125 to 0.875
		// in steps of 0.25, y 1.2.
		for (int i = 0; i < footer.Length; i++) Texture(footer[i], buttons, 0.2f + 0.3f * i, -0.2f, 150, 75);
		for (int i = 0; i < header.Length; i++) Texture(header[i], buttons, 0.125f + 0.25f * i, 1.2f, 150, 75);
		Texture("lvlPLAYbtn", buttons, 0.5f, 0.5f, 300, 150);
		Texture("lvlFBSHAREBTN", buttons, 0.5f, 0.35f, 150, 75);
		Text<GUIText>("totalkeystext", ui, 0.3f, 1).text = "0";
		Text<GUIText>("Coins", ui, 0.7f, 1).text = "0";
	}

	public static void Store()
	{
		Make("storeTween", null, 0, 0).AddComponent<storeTween>();
		// A three by three grid: i % 3 picks the column and i / 3 the row, so store1 is at (0.2,
		// 0.7), store5 at (0.5, 0.5) and store9 at (0.8, 0.3).
		for (int i = 0; i < 9; i++) Texture("store" + (i + 1), null, 0.2f + 0.3f * (i % 3), 0.7f - 0.2f * (i / 3), 100, 100);
	}

	public static void Settings()
	{
		Make("settings", null, 0, 0).AddComponent<settings>();
		Texture("mute", null, 0.8f, 0.8f, 64, 64);
		// These have no GUITexture and sit at pixel positions, so a raycast finds them: a tap
		// within 40 pixels of (100, 100) on both axes hits Home.
		Make("Home", null, 100, 100).AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
		Make("Mg", null, 380, 100).AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
		Make("Main Camera", null, 240, 400).AddComponent<Camera>();
	}

	public static void Controls()
	{
		controlsCheck check = Make("controlsCheck", null, 0, 0).AddComponent<controlsCheck>();
		check.gText = Text<GUIText>("direction", null, 0.5f, 0.5f);
		check.xxText = Text<GUIText>("xx", null, 0.5f, 0.4f);
		check.yyText = Text<GUIText>("yy", null, 0.5f, 0.3f);
	}

	public static void LoadingScene()
	{
		loadRotater spinner = Make("loadRotater", null, 0.5f, 0.5f).AddComponent<loadRotater>();
		spinner.bg = Texture("bg", null, 0.5f, 0.5f, 480, 800);
		spinner.bg.guiTexture.color = new Color(1, 1, 1, 1);
		spinner.loadingTxt = Text<TextMesh>("loadingText", null, 0.5f, 0.3f);
		Make("Loading", null, 0, 0).AddComponent<Loading>();
	}

	public static void Game()
	{
		GameObject hud = Make("powertime", null, 0, 0);
		GameObject powers = Make("powers", hud, 0, 0);
		hud.AddComponent<powertime>().powers = powers;
		foreach (string name in new[] { "megtime", "2xtime", "boxcoins" }) Texture(name, powers, 0.3f, -0.2f, 100, 100);
		Texture("hudbg", hud, 0.5f, 0.5f, 800, 1280).tag = "bg";
		Text<GUIText>("powertimetext", hud, 0.5f, -0.26f);
		Make("footermainposs", hud, 0, 0.1f);
		Make("footerdwnposs", hud, 0, -0.2f);
		Make("ball", null, 0, 1).AddComponent<ballmove>();
		Make("ballUpDown", null, 5, 0).AddComponent<ballrotate>();
		Make("blade", null, -5, 2).AddComponent<bladrotate>();
		themeRObjects theme = Make("themeRObjects", null, 0, 0).AddComponent<themeRObjects>();
		theme.some = new List<Transform>();
		theme.objects = Enumerable.Range(0, 4).Select(i => Make("themeObject" + i, theme.gameObject, 0, 2)).ToArray();
	}

	public static GameObject PromoSet()
	{
		GameObject set = Make("PromoSet", null, 0, 0);
		set.AddComponent<promoFun>();
		Texture("promo", set, 0.1f, 0.4f, 320, 160);
		Texture("promoClose", set, 0.8f, 0.61f, 24, 24);
		return set;
	}
}
