/*
 * Spins the object and moves it along y by a random per-frame step, bouncing between -2 and 8.
 */
using UnityEngine;

public class ballrotate : MonoBehaviour {
	private float ballspeed = 0.0f;
	private bool movingBack;
	private float minvalue=0.08f;
	private float maxvalue=0.12f;
	
	void Start () {
		// Drawn once, from 0.08 to 0.12 units per frame.
		ballspeed = UnityEngine.Random.Range(minvalue, maxvalue);
		
	}
	
	void Update(){
		transform.Rotate(0, 0, 200 * Time.deltaTime);
		
		if(movingBack==false){
			transform.position=new Vector3(transform.position.x, transform.position.y+ballspeed,transform.position.z);
		}
		else{
			transform.position=new Vector3(transform.position.x , transform.position.y-ballspeed ,transform.position.z);
		}
		
		// Uses <= at the lower bound but > at the upper one.
		if (transform.position.y <= -2.0f)
		{
			movingBack = false;
		}
		
		if (transform.position.y > 8.0f)
		{
			movingBack = true;
		}
		
		
	}
}
