/*
 * On a press, casts a ray from the main camera through the pointer. Hitting an object named Home
 * loads Menu, and hitting Mg calls gameConfigs.moreGames.
 */
using UnityEngine;
public class settings : MonoBehaviour {
	GUITexture audioBtn;
	// Use this for initialization
	void Start () {
		audioBtn = GameObject.Find("mute").guiTexture;
		// Square button, one sixth of the screen width on each side.
		audioBtn.pixelInset = new Rect(0f, 0f, Screen.width/6f, Screen.width/6f);
	}


	RaycastHit hit;
	Ray ray;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// Only objects with colliders can be hit.
			if(Physics.Raycast(ray , out hit)){
				
				if(hit.transform.name == "Home"){
					

							Application.LoadLevel("Menu");

				}
				if (hit.transform.name =="Mg"){
					gameConfigs.moreGames();
				}
		}
		
	}
		}
}
