using UnityEngine;

public class SCAnswerSelected : MonoBehaviour {
	
	public SCTaleSheetController controller;
	public SCTaleSheetController.ChallengeResult result;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// controller must be assigned beforehand; the preset result is reported as is.
	/// </summary>
	void OnClick () {
		controller.SetChallengeCompleted(result);
	}
}
