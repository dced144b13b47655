/*
 * Scales legacy GUIText and GUITexture elements to the screen height, treating 768 pixels as full
 * size. Font size, pixel offset and pixel inset are all multiplied by one shared ratio that never
 * goes above 1. Each call multiplies again, so an element should be sized only once.
 */
using UnityEngine;

public class SCSize : MonoBehaviour
{

	static float ratio = -1;

	static void setRatio() {

		// The ratio is computed on the first call only; for example, a screen 600 pixels high
		// gives 0.78125, which turns a font size of 40 into 31.
		if(ratio < 0) {
			ratio = Screen.height/768.0f;
		}

		if(ratio > 1) {
			ratio = 1;
		}

	}

	public static void Set(GameObject[] objects) {

		setRatio();

		for(int i = 0; i < objects.Length; i++) {

			GameObject obj = objects[i];

			if(obj != null) {

				if(obj.guiTexture) {
					SCSize.Set(obj.guiTexture);
				} else if(obj.guiText) {
					SCSize.Set(obj.guiText);
				}

			} else {
				Debug.Log("object at index " + i);
			}
		}
	}

	public static void Set(GUITexture[] textures) {

		setRatio();

		foreach(GUITexture g in textures) {
			SCSize.Set(g);
		}
	}

	public static void Set(GUIText text) {

		setRatio();

		text.fontSize = (int)(text.fontSize * ratio);

		float x = text.pixelOffset.x * ratio;
		float y = text.pixelOffset.y * ratio;

		text.pixelOffset = new Vector2(x, y);
	}

	public static void Set (GUITexture texture) {

		setRatio();

		float h = texture.pixelInset.height * ratio;
		float w = texture.pixelInset.width * ratio;;

		float x = texture.pixelInset.x * ratio;
		float y = texture.pixelInset.y * ratio;

		texture.pixelInset = new Rect(x, y, w, h);

	}
}
