/*
 * Runs the in-app store through Prime31's Google billing plugin. Start initialises billing with a
 * key string and hooks purchase and inventory events. Each press tests nine named store buttons,
 * and each button buys one product id. A successful purchase credits its reward to PlayerPrefs
 * through checkWithProductId. A failed purchase queries inventory for every id in skus. A
 * successful query passes each returned purchase through checkWithProductId, so owned products are
 * credited again on every such query.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class storeTween : MonoBehaviour {
	void Start () {
		// Handed to GoogleIAB.init before any purchase can be made.
		string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		
		// start the billing service
		GoogleIAB.init( publicKey );
		
		// listen for purchasing events
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;

	
		// Failed purchases trigger an inventory query, so both inventory outcomes are hooked too.
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
	}


	/// <summary>
	/// The nine product ids sent with queryInventory; checkWithProductId tests the same ids.
	/// </summary>
	private string[] skus = new string[]
	{
		"com.timuzsolutions.ballrun.boasterpack",
		"com.timuzsolutions.ballrun.megapack",
		"com.timuzsolutions.ballrun.megakeyspack",
		"com.timuzsolutions.ballrun.propack",
		"com.timuzsolutions.ballrun.noads",
		"com.timuzsolutions.ballrun.superpack",
		"com.timuzsolutions.ballrun.supersmashpack",
		"com.timuzsolutions.ballrun.supersurpluspack",
		"com.timuzsolutions.ballrun.ultrapack"
	};
	
	
	
	public static bool haspublishpermissions;
	public static bool friendsInvited;


	void Update( )	{
		Swipe();
	}


	//Controls	
	public void Swipe(){	
		// Reacts only on the press frame, so a held button buys once.
		if( Input.GetMouseButtonDown( 0 ) ){
				MouseClick( Input.mousePosition ); 
		 }
	}
	
	/// <summary>
	/// Buttons store1 to store9 are each tested with no else. Each is looked up on every click, so
	/// a missing object throws.
	/// </summary>
	private void MouseClick(Vector2 position){



		if (GameObject.Find("store1").guiTexture.GetScreenRect().Contains(position)){
			GoogleIAB.purchaseProduct( "com.timuzsolutions.ballrun.noads", "payload that gets stored and returned" );
		}

		if (GameObject.Find("store2").guiTexture.GetScreenRect().Contains(position)){
			GoogleIAB.purchaseProduct( "com.timuzsolutions.ballrun.boasterpack", "payload that gets stored and returned" );
		}

		if (GameObject.Find("store3").guiTexture.GetScreenRect().Contains(position)){
			GoogleIAB.purchaseProduct( "com.timuzsolutions.ballrun.propack", "payload that gets stored and returned" );

		}

		if (GameObject.Find("store4").guiTexture.GetScreenRect().Contains(position)){
			GoogleIAB.purchaseProduct( "com.timuzsolutions.ballrun.superpack", "payload that gets stored and returned" );
		}



		if (GameObject.Find("store5").guiTexture.GetScreenRect().Contains(position)){
			GoogleIAB.purchaseProduct( "com.timuzsolutions.ballrun.megapack", "payload that gets stored and returned" );
		}

		if (GameObject.Find("store6").guiTexture.GetScreenRect().Contains(position)){
			GoogleIAB.purchaseProduct( "com.timuzsolutions.ballrun.megakeyspack", "payload that gets stored and returned" );
		}
		
		if (GameObject.Find("store7").guiTexture.GetScreenRect().Contains(position)){
			GoogleIAB.purchaseProduct( "com.timuzsolutions.ballrun.ultrapack", "payload that gets stored and returned" );
		}
		
		if (GameObject.Find("store8").guiTexture.GetScreenRect().Contains(position)){
			GoogleIAB.purchaseProduct( "com.timuzsolutions.ballrun.supersurpluspack", "payload that gets stored and returned" );
		}



		if (GameObject.Find("store9").guiTexture.GetScreenRect().Contains(position)){
			GoogleIAB.purchaseProduct( "com.timuzsolutions.ballrun.supersmashpack", "payload that gets stored and returned" );
		}

		
	}
	
	/// <summary>
	/// The error text is ignored. The query re-reads owned purchases so they can be credited.
	/// </summary>
	void purchaseFailedEvent( string error )
	{
		GoogleIAB.queryInventory( skus );
	}
	
	void queryInventoryFailedEvent( string error )
	{
	}
	
	/// <summary>
	/// This skus parameter hides the field of the same name.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		// Rewards are added once per returned purchase each time this succeeds.
		foreach(GooglePurchase t in purchases){
			checkWithProductId(t.productId);
		}

	}

	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		checkWithProductId(purchase.productId);
	}


	public static bool isLoggedinOnFacebook = false;
	/// <summary>
	/// Exact string match, and an unknown id changes nothing. PlayerPrefs.GetInt returns 0 for a
	/// missing key. For example, 500 coins plus the boaster pack gives 10500. Keys are credited
	/// only by the keys pack.
	/// </summary>
	void checkWithProductId(string _productId){
		if(_productId == "com.timuzsolutions.ballrun.boasterpack"){
			PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins)+10000);
			print("boosterPack got purchased");
		}
		if(_productId == "com.timuzsolutions.ballrun.propack"){
			PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins)+20000);
			print("Unityyyy propack got purchased" + PlayerPrefs.GetInt(GameEnums.Coins) + "current"+ 20000);
		}
		if(_productId == "com.timuzsolutions.ballrun.superpack"){
			PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins)+30000);
			print("superpack got purchased");
		}
		if(_productId == "com.timuzsolutions.ballrun.megapack"){
			PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)+75000);
		}
		if(_productId == "com.timuzsolutions.ballrun.megakeyspack"){
			PlayerPrefs.SetInt(GameEnums.Keys,PlayerPrefs.GetInt(GameEnums.Keys)+50);
		}
		if(_productId == "com.timuzsolutions.ballrun.ultrapack"){
		
			PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)+125000);
		}
		if(_productId == "com.timuzsolutions.ballrun.supersurpluspack"){
			PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)+150000);
		}
		if(_productId == "com.timuzsolutions.ballrun.supersmashpack"){
			PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)+200000);
		}
		if(_productId == "com.timuzsolutions.ballrun.noads"){
			// Stored as the string "true", not an int.
			PlayerPrefs.SetString(GameEnums.NoAds,"true");
		}
	}





}
