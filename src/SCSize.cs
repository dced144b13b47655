using UnityEngine;

public class SCSize : MonoBehaviour
{

	/// <summary>
	/// Computed on the first call and kept for all later calls; -1 means not yet set.
	/// </summary>
	static float ratio = -1;

	static void setRatio() {

		if(ratio < 0) {
			// Relative to a 768-pixel-high screen and capped at 1, so elements only shrink; e.g.
			// 600 px gives about 0.78.
			ratio = Screen.height/768.0f;
		}

		if(ratio > 1) {
			ratio = 1;
		}

	}

	public static void Set(GameObject[] t) {

		setRatio();

		for(int i = 0; i < t.Length; i++) {

			GameObject obj = t[i];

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

	public static void Set(GUITexture[] t) {

		setRatio();

		foreach(GUITexture g in t) {
			SCSize.Set(g);
		}
	}

	public static void Set(GUIText t) {

		setRatio();

		// Each call scales again, so calling twice on one element shrinks it twice.
		t.fontSize = (int)(t.fontSize * ratio);

		float x = t.pixelOffset.x * ratio;
		float y = t.pixelOffset.y * ratio;

		t.pixelOffset = new Vector2(x, y);
	}

	public static void Set (GUITexture t) {

		setRatio();

		float h = t.pixelInset.height * ratio;
		float w = t.pixelInset.width * ratio;;

		float x = t.pixelInset.x * ratio;
		float y = t.pixelInset.y * ratio;

		t.pixelInset = new Rect(x, y, w, h);

	}
}
