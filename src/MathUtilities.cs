/*
 * Returns the world x that centres an object of the given width on screen.
 */
using UnityEngine;

public static class MathUtilities {
	
	public static float GetCentralX (float width) {
		return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, Camera.main.nearClipPlane)).x - width / 2;
	}
	
}
