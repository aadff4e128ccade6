/*
 * Manages a power-up footer. Start caches the timer text, resets the static poweractive flag,
 * finds the footer markers and scales every child GUITexture to the screen width. The powerend
 * coroutine waits 0.1 s, drops the timer text to a fixed y and tweens three footer objects down to
 * the lower marker's y. powerend reads fortime and footerdwnposs, so it only works after Start has
 * run.
 */
using UnityEngine;
using System.Collections;

public class powertime : MonoBehaviour {



	public GameObject powers;
	GUITexture[] powerGUI;
	GUITexture[] allscreens;
	GameObject footermainposs;
	GameObject footerdwnposs;
	private float xval;
	private float xdashval;
	private float ydashval;
	private float zval;
	
	/// <summary>
	/// Static, so it is shared by every instance and survives scene loads; Start resets it to
	/// false.
	/// </summary>
	public static bool poweractive;


	GUIText fortime;

	// Use this for initialization
	void Start () {
	
		fortime = GameObject.Find("powertimetext").guiText;
		poweractive=false;
		powerGUI= powers.transform.GetComponentsInChildren<GUITexture>();
		allscreens = transform.GetComponentsInChildren<GUITexture>();
		footermainposs=GameObject.Find("footermainposs");
		footerdwnposs=GameObject.Find("footerdwnposs");
		// Must follow the allscreens assignment, since it iterates that array.
		resolutionIndependent();

	
	}
	
	// Update is called once per frame
	void Update () {
	

	
	}
	
	IEnumerator powerend(){
		yield return new WaitForSeconds(0.1f);
		// Moved directly, without a tween.
		fortime.transform.position=new Vector3(fortime.transform.position.x,-0.2645843f,fortime.transform.position.z);
		// Each of the three objects tweens over 0.3 s after a 0.01 s delay.
		iTween.MoveTo(GameObject.Find("megtime").gameObject,iTween.Hash("y",footerdwnposs.transform.position.y,"time",0.3,"delay",0.01,"easetype",iTween.EaseType.easeInOutQuint));
		iTween.MoveTo(GameObject.Find("2xtime").gameObject,iTween.Hash("y",footerdwnposs.transform.position.y,"time",0.3,"delay",0.01,"easetype",iTween.EaseType.easeInOutQuint));
		iTween.MoveTo(GameObject.Find("boxcoins").gameObject,iTween.Hash("y",footerdwnposs.transform.position.y,"time",0.3,"delay",0.01,"easetype",iTween.EaseType.easeInOutQuint));
	}
	/// <summary>
	/// Non-bg insets become Screen.width/800 times their own size, centred. For example, a 64x64
	/// inset on a 1080-wide screen becomes 86.4x86.4. Textures tagged bg fill the screen.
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
	/// Steps must run in this order because each reads the fields set before it.
	/// </summary>
	private void buttoncalculations(float buttonwidth ,float buttonheight,float pageres,float minscreen){
		xfun (buttonwidth , buttonheight);
		xdashfun(buttonwidth , pageres , minscreen);
		ydashfun(minscreen , xdashval);
		zfun();
	}
}
