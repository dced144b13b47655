using UnityEngine;

public class ResetAvatar : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	// When the player click down the item
	void OnClick () {
		Debug.Log ("Reset AVATAR");
		// Depends on an active object named DressUpWardrobe; Find returns null otherwise.
		GameObject.Find ("DressUpWardrobe").SendMessage ("ResetAvatar");
	}
}
