/*
 * Holds one static flag, FirstLoad, shared process-wide and starting true.
 */
using UnityEngine;

public class CommonData : MonoBehaviour {
	public static bool FirstLoad=true;
}
