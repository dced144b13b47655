using UnityEngine;

public class RemoveCloth : MonoBehaviour {
	
	public int clothLayer;
	
	// Use this for initialization
	void Start () {
	
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Finds the wardrobe by object name on every click, so it must exist.
	/// </summary>
	void OnClick () {
		GameObject.Find ("DressUpWardrobe").SendMessage ("RemoveClothAtLayer", clothLayer);
	}

}
