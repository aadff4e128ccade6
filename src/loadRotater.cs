/*
 * Spins this object every frame, fades the background in after a short delay, and cycles trailing
 * dots on the loading text every half second.
 */
using UnityEngine;

public class loadRotater : MonoBehaviour
{
    public GameObject bg;
    public TextMesh loadingTxt;
    void Awake()
    {

        loadingTxt.text = "Loading.";
        iTween.FadeFrom(bg, iTween.Hash("a", 0, "time", 1, "delay", 0.3f));
		// The method is found by its name string, so renaming loadingprogress stops the dots.
		InvokeRepeating("loadingprogress", 1, 0.5f);
    }
	
	void Update () {
		transform.Rotate(Vector3.back * 3f);
	}

    void loadingprogress()
    {
        loadingTxt.text = loadingTxt.text + ".";
        // "Loading." has 8 characters, so the text grows to three dots (10 characters) and a
        // fourth dot resets it to one.
        if (loadingTxt.text.Length > 10)
        {
            loadingTxt.text = "Loading.";
        }
    }

}
