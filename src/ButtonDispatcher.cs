using UnityEngine;

public class ButtonDispatcher : EventDispatcher {

	GUITexture mGUITexture;
	Rect mButtonRect;

	void Awake(){
		mGUITexture = gameObject.GetComponent<GUITexture>();
		Debug.Log("-----------> OnGUI " + mGUITexture.transform.position.x  );
		Debug.Log("-----------> OnGUI " + mGUITexture.transform.position.y  );
		// X and y are the inset's width and height as fractions of the screen, for example
		// 128/1024 = 0.125, while width and height stay in pixels. The rect is computed once in
		// Awake.
		mButtonRect = new Rect( 
			((float) mGUITexture.pixelInset.width  ) / Screen.width,
			((float) mGUITexture.pixelInset.height ) / Screen.height , 
			mGUITexture.pixelInset.width,
			mGUITexture.pixelInset.height);
	}

	void OnGUI(){
		if (GUI.Button(mButtonRect,"")) {
			dispatch("click","hello");
		}
	}
}
