/*
 * Shows a promo banner two thirds of the screen wide. Its image and close button appear once
 * LoadXML.promoImage is loaded. Tapping the banner calls gameConfigs.promoUs, and tapping close
 * hides both for good.
 */
using UnityEngine;

public class promoFun : MonoBehaviour {


	GUITexture promoAd;
	GUITexture promoClose;
	bool promoClosed;
	// Use this for initialization
	void Start () {
		promoAd = GameObject.Find("promo").guiTexture;
		// For example, on a 1280-wide screen the banner is about 853x427 pixels.
		promoAd.pixelInset = new Rect(0, 0, Screen.width/1.5f, Screen.width/3);

		promoClose = GameObject.Find("promoClose").guiTexture;
		promoClose.pixelInset = new Rect(0, 0, Screen.width/20, Screen.width/20);
		promoClose.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
		// GetMouseButton is true on every frame the button is held, not only on the press.
		if( Input.GetMouseButton( 0 ) ){
			MouseClick(Input.mousePosition); 
		}


		// promoClosed stops the close button from reappearing after a close.
		if(LoadXML.promoImage != null && !promoClosed){
			promoClose.gameObject.SetActive(true);
		}

		// The texture is only assigned while empty, so it is set once.
		if(LoadXML.promoImage != null && promoAd.guiTexture.texture == null){
			promoAd.guiTexture.texture = LoadXML.promoImage;
		}

	}


	private void MouseClick(Vector2 position){
	if (promoClose.GetScreenRect().Contains(position) && LoadXML.promoImage!=null){
		promoAd.gameObject.SetActive(false);
		promoClose.gameObject.SetActive(false);
		promoClosed = true;
	}

	// The activeInHierarchy test keeps a hidden banner from reacting.
	if(promoAd.GetScreenRect().Contains(position) && promoAd.gameObject.activeInHierarchy && LoadXML.promoImage!=null){
		gameConfigs.promoUs();
	}

	}
}
