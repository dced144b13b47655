using UnityEngine;

public class SCLoadEnding : MonoBehaviour {

	public SCTaleSheetController.Sheet levelToLoad;
	public GameObject sheetLogic;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick () {

		// Sends the sheet to load by message name, so sheetLogic needs a LoadLevel method.
		sheetLogic.SendMessage("LoadLevel", levelToLoad);

	}

}
