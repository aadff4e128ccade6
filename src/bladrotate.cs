/*
 * Spins the object about z at 200 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class bladrotate : MonoBehaviour {
	
	
	private float ballspeed = 0.0f;
	private bool movingBack;
	private float minvalue=0.1f;
	private float maxvalue=0.8f;
	
	void Start () {
		ballspeed = UnityEngine.Random.Range(minvalue, maxvalue);
		
	}
	
	void Update(){
		transform.Rotate(0, 0, 200 * Time.deltaTime);
		
	}
}
