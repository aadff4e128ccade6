/*
 * Start records each object's transform in some. randomObjs then moves each object to an x of -11,
 * 0 or 11, keeping its local y and z.
 */
using UnityEngine;
using System.Collections.Generic;

public class themeRObjects : MonoBehaviour {
	public GameObject[] objects;
	public List<Transform> some;
	float[] Xposes;
	void Start () {
		Xposes = new float[]{-11.0f, 0.0f, 11.0f};
		for(int i=0;i<objects.Length;i++){
			some.Add(objects[i].transform);
		}
	}

	public void randomObjs () {
		if(objects.Length > 0 && some.Count > 0){
			for(int l=0;l<objects.Length;l++){
				// The integer overload excludes 3, so the index is 0, 1 or 2.
				int rndmValue = Random.Range(0, 3);
				

				print(objects[l].name+"some"+some[l].name);
				// some[l] matches objects[l] only if the list was empty before Start appended to
				// it.
				objects[l].transform.localPosition = new Vector3(Xposes[rndmValue], some[l].localPosition.y, some[l].localPosition.z);
			}
		}
	}

}
