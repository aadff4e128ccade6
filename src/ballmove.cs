/*
 * Spins the object at 200 degrees per second and slides it along x by a random step each frame. It
 * turns back after passing 15 and heads forward again below -10.
 */
using UnityEngine;

public class ballmove : MonoBehaviour
{
	private float ballspeed = 0.0f;
	private bool movingBack;
	private float minvalue=0.05f;
	private float maxvalue=0.15f;

	void Start () {
	// Drawn once, between 0.05 and 0.15 units per frame.
	ballspeed = UnityEngine.Random.Range(minvalue, maxvalue);

	}
	
	void Update(){
	transform.Rotate(0, 0, 200 * Time.deltaTime);

	// movingBack starts false, so the first motion is toward +x.
	if(movingBack==false){
		 transform.position=new Vector3(transform.position.x+ballspeed ,transform.position.y, transform.position.z);
	}
	else{
		transform.position=new Vector3(transform.position.x-ballspeed ,transform.position.y, transform.position.z);
	}
	
	if (transform.position.x < -10.0f)
	{
		movingBack = false;
	}
	
	if (transform.position.x > 15.0f)
	{
		movingBack = true;
	}
	

	}
	
	
}
