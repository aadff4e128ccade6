/*
 * Records where a press starts and, while held, writes the drag direction from that point into
 * gText.
 */
using UnityEngine;

public class controlsCheck : MonoBehaviour {
	Vector2 currentPos;
	bool activeInput = false;
	public GUIText gText;
	int tapDistance;
	public GUIText xxText;
	public GUIText yyText;

	float XX;
	float YY;
	// Use this for initialization
	void Start () {
		// Integer division, giving one twentieth of the screen width in pixels.
		tapDistance = Screen.width/20;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0) )
		{
			currentPos = Input.mousePosition;
			activeInput = true;
		}
		
		if (Input.GetMouseButton(0) && activeInput)
		{
			XX = Input.mousePosition.x - currentPos.x;
			YY = Input.mousePosition.y - currentPos.y;
			// The axis with the strictly larger offset wins. For example, XX 30 and YY -10 gives
			// Right. An exact diagonal or no movement matches nothing and leaves the old text.
			if (XX > Mathf.Abs(YY)){
				gText.text = "Right";
			}
			else if (YY > Mathf.Abs(XX)){
				gText.text = "Up";
			}
			else if (-YY > Mathf.Abs(XX)){
				gText.text = "Down";
			}
			else if (-XX > Mathf.Abs(YY)){
				gText.text = "Left";
			}
		}
		
	}
}
