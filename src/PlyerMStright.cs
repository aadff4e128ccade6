/*
 * Three static flags for magnet, bonus and booster, with no behaviour.
 */
using UnityEngine;

public class PlyerMStright : MonoBehaviour {
	public static bool magnetEnabled;
	public static bool bonusEnabled;
	public static bool boosterEnabled;
}
