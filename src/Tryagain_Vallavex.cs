/*
 * Drives a level-fail screen. Start scales every child GUITexture to the screen width, caches
 * texts and position markers, clears three static player flags and tweens header and footer
 * buttons into view. It also starts a coroutine that runs the LEVELFAIL_page actions after one
 * second. Each frame spins a background object, slides two texts down until they settle, and on a
 * press tests the pointer against named buttons. Those buttons load scenes, open Play Games
 * achievements or leaderboards, or call gameConfigs.postOnFacebook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tryagain_Vallavex : MonoBehaviour {
	public GameObject Levelfail;
	GUITexture[] LevelfailGUI;
	GUITexture[] allscreens;
	GameObject Lvlfootermainposs;
	GameObject Lvlfooterdwnposs;
	
	GameObject Lvlheadmainposs;
	GameObject Lvlheadupposs;

	GameObject rotateplane;
	
	/// <summary>
	/// Scratch values written by buttoncalculations and overwritten for each texture that
	/// resolutionIndependent scales.
	/// </summary>
	private float xval;
	private float xdashval;
	private float ydashval;
	private float zval;
	GUIText totalKeys;
	GUIText Coins;
	/// <summary>
	/// Viewport units subtracted from both texts' y on every frame, not scaled by Time.deltaTime.
	/// </summary>
	float textspeed;
	void Start () {
		// Started by name, so forAdd must stay an IEnumerator with exactly this name.
		StartCoroutine("forAdd");
		textspeed=0.005f;
		LevelfailGUI= Levelfail.transform.GetComponentsInChildren<GUITexture>();
		allscreens = transform.GetComponentsInChildren<GUITexture>();
		// Needs allscreens filled first, since it iterates that array.
		resolutionIndependent();
		// GameObject.Find only sees active objects, so these must be active when Start runs or the
		// property access throws.
		totalKeys = GameObject.Find("totalkeystext").guiText;
		Coins = GameObject.Find("Coins").guiText;
			
		Lvlfootermainposs=GameObject.Find("lvlFooterMain");
		Lvlfooterdwnposs=GameObject.Find("lvlFooterdwn");
		Lvlheadmainposs=GameObject.Find("lvlHeaderMain");
		Lvlheadupposs=GameObject.Find("lvlHeaderup");
		
		rotateplane = GameObject.Find("bg_rot");
		
		// Static flags outlive scene loads, so they are cleared explicitly here.
		PlyerMStright.magnetEnabled = false;
		PlyerMStright.bonusEnabled = false;
		PlyerMStright.boosterEnabled = false;
		
		
		// Reads the marker positions, so it must come after the Find calls above.
		LvlFailIn();
	}
	
	
	void Update ()
	{
		// Turns 30 degrees per second about z, independent of frame rate.
		rotateplane.transform.Rotate(0, 0, 30 * Time.deltaTime);
		
		
		// Only totalKeys is tested and Coins moves with it. For example, from y 1.0 at 0.005 per
		// frame they stop after about 24 frames, at roughly 0.88.
		if(totalKeys.transform.position.y>0.88){
			totalKeys.transform.position = new Vector3(totalKeys.transform.position.x, totalKeys.transform.position.y-textspeed, totalKeys.transform.position.z);
			Coins.transform.position = new Vector3(Coins.transform.position.x, Coins.transform.position.y-textspeed, Coins.transform.position.z);
		}
		
		// True only on the press frame, so one click is handled once.
		if (Input.GetMouseButtonDown(0)){
			MouseClick( Input.mousePosition ); 
		}
		

	}

	/// <summary>
	/// Each button is tested on its own with no else, so overlapping rects would all fire. Each
	/// object is looked up again on every click.
	/// </summary>
	private void MouseClick(Vector2 position){
		
		if (GameObject.Find("lvlPLAYbtn").guiTexture.GetScreenRect().Contains(position)){
			// The target scene name goes into the static Loading.levelName before LoadingScene is
			// loaded.
			Loading.levelName = "Game";
			Application.LoadLevel("LoadingScene");
		}
		if (GameObject.Find("lvlHOMEbtn").guiTexture.GetScreenRect().Contains(position)){
			Application.LoadLevel("Menu_Vallavex");
		}
		if (GameObject.Find("lvlUGbtn").guiTexture.GetScreenRect().Contains(position)){
			// Static, so the flag is still set when Menu_Vallavex starts.
			Menu_Vallavex.fromlvlcomplete=true;
			Application.LoadLevel("Menu_Vallavex");
		}


		if (GameObject.Find("lvlACHIVbtn").guiTexture.GetScreenRect().Contains(position)){
			print("achievements");
			// When signed out, a tap only authenticates, and a second tap is needed to show
			// achievements.
			if( !PlayGameServices.isSignedIn() )
			{
				PlayGameServices.authenticate();
			}
			else
			{
				PlayGameServices.showAchievements();
			}
			
		}
		if (GameObject.Find("lvlLBbtn").guiTexture.GetScreenRect().Contains(position)){
			if( !PlayGameServices.isSignedIn() )
			{
				PlayGameServices.authenticate();
			}

			else
				PlayGameServices.showLeaderboard( GSConfig.LB_1, GPGLeaderboardTimeScope.AllTime );
		}
		
		
				
		if (GameObject.Find("lvlFBSHAREBTN").guiTexture.GetScreenRect().Contains(position)){

				gameConfigs.postOnFacebook();
		}
		

		
	}
	
	/// <summary>
	/// Only y is animated. Footer buttons go to the footer marker's y and header buttons to the
	/// header marker's y, each over 0.8 s with delays staggered at 0.5, 0.6 and 0.7 s.
	/// </summary>
	private void LvlFailIn(){
		
		iTween.MoveTo(GameObject.Find("lvlMGbtn").gameObject,iTween.Hash("y",Lvlfootermainposs.transform.position.y,"time",0.8,"delay",0.5,"easetype",iTween.EaseType.easeOutQuint));
		iTween.MoveTo(GameObject.Find("lvlSTOREbtn").gameObject,iTween.Hash("y",Lvlfootermainposs.transform.position.y,"time",0.8,"delay",0.6,"easetype",iTween.EaseType.easeOutQuint));

		iTween.MoveTo(GameObject.Find("lvlUGbtn").gameObject,iTween.Hash("y",Lvlfootermainposs.transform.position.y,"time",0.8,"delay",0.7,"easetype",iTween.EaseType.easeOutQuint));

		iTween.MoveTo(GameObject.Find("lvlHOMEbtn").gameObject,iTween.Hash("y",Lvlheadmainposs.transform.position.y,"time",0.8,"delay",0.5,"easetype",iTween.EaseType.easeOutQuint));
		iTween.MoveTo(GameObject.Find("lvlACHIVbtn").gameObject,iTween.Hash("y",Lvlheadmainposs.transform.position.y,"time",0.8,"delay",0.6,"easetype",iTween.EaseType.easeOutQuint));
		iTween.MoveTo(GameObject.Find("lvlLBbtn").gameObject,iTween.Hash("y",Lvlheadmainposs.transform.position.y,"time",0.8,"delay",0.7,"easetype",iTween.EaseType.easeOutQuint));
		iTween.MoveTo(GameObject.Find("lvlCOIN").gameObject,iTween.Hash("y",Lvlheadmainposs.transform.position.y,"time",0.8,"delay",0.7,"easetype",iTween.EaseType.easeOutQuint));
		
	}
	
	
	/// <summary>
	/// Textures tagged bg are stretched to the full screen. Each other texture is resized and
	/// centred on its position. The math reduces to width = Screen.width*w/800 and height =
	/// Screen.width*h/800, so the aspect ratio is kept and 1280 cancels out. For example, a 200x100
	/// inset on a 720-pixel-wide screen becomes 180x90.
	/// </summary>
	private void resolutionIndependent(){
		
		foreach(GUITexture r in allscreens){
			if(r.gameObject.tag != "bg"){
				buttoncalculations(r.pixelInset.width ,r.pixelInset.height,800.0f,1280.0f);
				r.pixelInset=new Rect(-(Screen.width/ydashval)/2,-(Screen.width/zval)/2,Screen.width/ydashval,Screen.width/zval);
			}
			else{
				r.pixelInset=new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
			}
		}
	}
	private void xfun(float buttonwidth, float buttonheight){
		xval =buttonwidth / buttonheight ;
		
	}

	private void xdashfun(float buttonwidth , float pageres , float minscreen)
	{
		xdashval =(buttonwidth*minscreen)/pageres;
		
	}
	private void ydashfun(float minscreen , float xdashval)
	{
		ydashval =(minscreen /xdashval) ;
		
	}
	private void zfun()
	{
		zval =(xval*ydashval);
		
	}
	/// <summary>
	/// Order matters: each step reads the fields written by the steps before it, and zfun needs
	/// both xval and ydashval.
	/// </summary>
	private void buttoncalculations(float buttonwidth ,float buttonheight,float pageres,float minscreen){
		xfun (buttonwidth , buttonheight);
		xdashfun(buttonwidth , pageres , minscreen);
		ydashfun(minscreen , xdashval);
		zfun();
	}	




	/// <summary>
	/// Waits one second, then runs the level-fail page actions with argument 1.
	/// </summary>
	IEnumerator forAdd(){
		yield return new WaitForSeconds(1.0f);
		gameConfigs.mee.runActions(LoadXML.LEVELFAIL_page, 1);
	}
}
