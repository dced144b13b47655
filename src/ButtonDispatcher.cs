using UnityEngine;

public class ButtonDispatcher : EventDispatcher {

	GUITexture mGUITexture;
	Rect mButtonRect;

	void Awake(){
		mGUITexture = gameObject.GetComponent<GUITexture>();
		Debug.Log("-----------> OnGUI " + mGUITexture.transform.position.x  );
		Debug.Log("-----------> OnGUI " + mGUITexture.transform.position.y  );
		// The texture's screen rect, turned from GUITexture's origin at the bottom left to GUI's at
		// the top left. The rect is computed once in Awake.
		Rect lScreenRect = mGUITexture.GetScreenRect();
		mButtonRect = new Rect( 
			lScreenRect.x,
			Screen.height - lScreenRect.y - lScreenRect.height , 
			lScreenRect.width,
			lScreenRect.height);
	}

	void OnGUI(){
		if (GUI.Button(mButtonRect,"")) {
			dispatch("click","hello");
		}
	}
}
