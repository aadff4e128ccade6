/*
 * Holds one static flag; the component itself does nothing.
 */
using UnityEngine;

public class Menu_Vallavex : MonoBehaviour {
	public static bool fromlvlcomplete;
}
