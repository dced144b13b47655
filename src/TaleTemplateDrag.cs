/*
 * Drives one tale sheet through the base controller's phases: narration, free play with a hidden
 * surprise, and then a challenge. The challenge is either a basic one run by a PlayMaker FSM or an
 * advanced one where tools are dragged onto answer slots. The base class calls the On overrides as
 * phases change, and these show, hide and reset the challenge objects; Update adds per-frame
 * checks for the surprise and both challenges. The advanced objects, questions and answers arrays
 * are read with one shared index, so they must match in length and order.
 */
using UnityEngine;

public class TaleTemplateDrag : SCTaleSheetController {
	
	public GameObject[] ChallengeAdvancedObjects;
	public GameObject[] ChallengeAdvancedQuestions;
	public GameObject[] ChallengeAdvancedAnswers;
	public TextMesh[] ChallengeAdvancedTextObjects;
	public GameObject ChallengeAdvancedSuccessPosition;
	/// <summary>
	/// Tool names per row, with columns for Spanish, English and French; OnAwake picks the column.
	/// </summary>
	private static readonly string[][] OBJECTS = {
		new string[] { "Rodillo", "Rolling pin", "Goupille" },
		new string[] { "Batidor", "Mixer", "Mélangeur" },
		new string[] { "Espátula", "Spatula", "Spatule" }
	};
	public PlayMakerFSM ChallengeBasicFSM;
	
	protected override void OnAwake() {
		int index;
		// Languages not listed fall back to the English column, index 1.
		switch (manager.GetLanguage()) {
		default:
		case SCTaleManager.Language.English: index = 1; break;
		case SCTaleManager.Language.French: index = 2; break;
		case SCTaleManager.Language.Spanish: index = 0; break;
		}
		// Text object ii takes row ii, so there can be at most three text objects.
		for (int ii = 0; ii < ChallengeAdvancedTextObjects.Length; ++ii) {
			ChallengeAdvancedTextObjects[ii].text = OBJECTS[ii][index];
		}
	}
	
	protected override void OnNarrationStarted () {
		disableChallenge();
		SetEnabledObjects(false, false);
	}
	
	protected override void OnNarrationDialogStarted (int dialogId) {
		Debug.Log("OnNarrationDialogStarted, " + dialogId);
	}
	
	protected override void OnNarrationDialogFinished (int dialogId) {
		Debug.Log("OnNarrationDialogFinished, " + dialogId);
	}
	
	protected override void OnFreeForAllStarted () {
		Debug.Log("OnFreeForAllStarted " + GetChallenge());
		SetEnabledObjects(true, false);
	}
	
	protected override void OnSurpriseStarted () {
		Debug.Log("OnSurpriseStarted");
	}
	
	protected override void OnSurpriseDialogStarted (int dialogId) {
		Debug.Log("OnSurpriseDialogStarted, " + dialogId);
	}
	
	protected override void OnSurpriseDialogFinished (int dialogId) {
		Debug.Log("OnSurpriseDialogFinished, " + dialogId);
	}
	
	protected override Vector3 GetSurpriseWorldPosition() {
		return SurpriseFSM.gameObject.transform.position;
	}
	
	protected override void OnChallengeStarted () {
		Debug.Log("OnChallengeStarted " + GetChallenge());
	}
	
	protected override void OnChallengeBeginDialogStarted (int dialogId) {
		Debug.Log ("OnChallengeBeginDialogStarted ");
		SetEnabledObjects(false, false);
	}
	
	/// <summary>
	/// The challenge becomes playable only after its opening dialog ends.
	/// </summary>
	protected override void OnChallengeBeginDialogFinished (int dialogId) {
		FadeAvatar(true);
		enableChallenge();
	}
	
	protected override void OnChallengeCompleted (ChallengeResult result) {
		Debug.Log("OnChallengeCompleted, " + result);
		disableChallenge();
	}
	
	protected override Vector3 GetChallengeWorldPosition (Challenge challenge) {
		Debug.Log("GetChallengeWorldPosition, " + challenge);
		if (challenge == Challenge.Basic) {
			return ChallengeBasicFSM.gameObject.transform.position;
		} else if (challenge == Challenge.Advanced) {
			return ChallengeAdvancedSuccessPosition.transform.position;
		}
		// Any other challenge value gets the world origin.
		return Vector3.zero;
	}
	
	protected override void ResetChallengeState (Challenge challenge) {
		Debug.Log("ResetChallengeState, " + challenge);
	}
	
	protected override void OnChallengeEndDialogStarted (int dialogId) {
		Debug.Log("OnChallengeEndDialogStarted, " + dialogId);
	}
	
	protected override void OnChallengeEndDialogFinished (int dialogId) {
		Debug.Log("OnChallengeEndDialogFinished, " + dialogId);
	}
	
	protected override void OnNavigationStarted () {
		Debug.Log("OnNavigationStarted");
	}
	
	protected override bool IsChallengeDialogUsed (Challenge challenge) {
		return true;
	}
	
	/// <summary>
	/// Puts every tool back over its question with no rotation and its collider on, fades all three
	/// sets out over one second, and turns off answer colliders, dragging and answer texts. The
	/// basic FSM and its collider are disabled too.
	/// </summary>
	private void disableChallenge() {
		for (int ii = 0; ii < ChallengeAdvancedObjects.Length; ++ii) {
			ChallengeAdvancedObjects[ii].collider.enabled = true;
			ChallengeAdvancedObjects[ii].transform.position = new Vector3(ChallengeAdvancedQuestions[ii].transform.position.x, ChallengeAdvancedQuestions[ii].transform.position.y, ChallengeAdvancedObjects[ii].transform.position.z);
			ChallengeAdvancedObjects[ii].transform.rotation = Quaternion.identity;
			ChallengeAdvancedObjects[ii].GetComponent<SCFade>().StartFadeOut(1);
			ChallengeAdvancedAnswers[ii].GetComponent<SCFade>().StartFadeOut(1);
			ChallengeAdvancedQuestions[ii].GetComponent<SCFade>().StartFadeOut(1);
			ChallengeAdvancedAnswers[ii].collider.enabled = false;
			ChallengeAdvancedObjects[ii].GetComponent<TBDragToMove>().enabled = false;
			// The answer's label is looked up on each call by the path name/Text, so every answer
			// needs a child named Text.
			GameObject.Find(ChallengeAdvancedAnswers[ii].name + "/Text").renderer.enabled = false;
		}
		SetFsmEnabled(ChallengeBasicFSM, false);
		ChallengeBasicFSM.collider.enabled = false;
	}
	
	/// <summary>
	/// Does the same reset as disableChallenge but fades in and switches answers and dragging on;
	/// the basic branch only enables its FSM and collider.
	/// </summary>
	private void enableChallenge() {
		if (GetChallenge() == Challenge.Advanced) {
			for (int ii = 0; ii < ChallengeAdvancedObjects.Length; ++ii) {
				ChallengeAdvancedObjects[ii].collider.enabled = true;
				ChallengeAdvancedObjects[ii].transform.position = new Vector3(ChallengeAdvancedQuestions[ii].transform.position.x, ChallengeAdvancedQuestions[ii].transform.position.y, ChallengeAdvancedObjects[ii].transform.position.z);
				ChallengeAdvancedObjects[ii].transform.rotation = Quaternion.identity;
				ChallengeAdvancedObjects[ii].GetComponent<SCFade>().StartFadeIn(1);
				ChallengeAdvancedAnswers[ii].GetComponent<SCFade>().StartFadeIn(1);
				ChallengeAdvancedQuestions[ii].GetComponent<SCFade>().StartFadeIn(1);
				GameObject.Find(ChallengeAdvancedAnswers[ii].name + "/Text").renderer.enabled = true;
				ChallengeAdvancedAnswers[ii].collider.enabled = true;
				ChallengeAdvancedObjects[ii].GetComponent<TBDragToMove>().enabled = true;
			}
		} else {
			ChallengeBasicFSM.collider.enabled = true;
			SetFsmEnabled(ChallengeBasicFSM, true);
		}
	}
	
	protected override void Update () {
		base.Update();
		// During free play, once the surprise FSM reports activation it is switched off and the
		// surprise is marked found.
		if (mCurrState == State.FreeForAllInProgress) {
			if (IsFsmActivated(SurpriseFSM)) {
				SetFsmEnabled(SurpriseFSM, false);
				SetSurpriseFound();
			}
		} else if (mCurrState == State.ChallengeInProgress) {
			if (GetChallenge() == Challenge.Basic && IsFsmActivated(ChallengeBasicFSM)) {
				SetChallengeCompleted(ChallengeResult.Success);
			} else if (GetChallenge() == Challenge.Advanced) {
				runChallenge();
			}
		}
	}
	
	private void runChallenge() {
		if (mCurrState == State.ChallengeInProgress && GetChallenge() == Challenge.Advanced) {
			// Drops are judged on release of the primary mouse button: a tool whose centre lies
			// over an answer snaps there.
			if (Input.GetMouseButtonUp(0)) {
				for (int ii = 0; ii < ChallengeAdvancedObjects.Length; ++ii) {
					if(ChallengeAdvancedObjects[ii].collider.enabled){
						GameObject option = ChallengeAdvancedObjects[ii];
						for (int jj = 0; jj < ChallengeAdvancedAnswers.Length; ++jj) {
							GameObject answer = ChallengeAdvancedAnswers[jj];
							// The first answer whose bounds hold the tool's centre takes it;
							// turning off the tool's collider locks it and marks it as placed.
							if (answer.collider.bounds.Contains(option.collider.bounds.center)) {
								option.collider.enabled = false;
								// The tool sits a third of the answer's height below the answer's
								// centre; for example, an answer at y 2 with height 1.5 gives y
								// 1.5.
								option.transform.position = new Vector3(answer.transform.position.x, 
								                                        answer.transform.position.y - (answer.collider.bounds.size.y / 3.0f),
								                                        option.transform.position.z);
								
								// The tool is tilted between 75 and 105 degrees in a random
								// direction.
								bool rotateCounterclockwise = Random.Range(0.0f, 1.0f) >= 0.5f;
								option.transform.Rotate(new Vector3(0, 0, rotateCounterclockwise ? Random.Range(-105.0f, -75.0f) : Random.Range(75.0f, 105.0f)));
								break;
							}
						}
					}
				}
			}
			// allPlaced becomes true only when every tool has been placed.
			bool allPlaced = false;
			int numMatches = 0;
			for (int ii = 0; ii < ChallengeAdvancedObjects.Length; ++ii) {
				GameObject option = ChallengeAdvancedObjects[ii];
				// A match counts only when tool ii overlaps its own answer ii, so the array order
				// defines the right answers. A placed tool's collider is off, so its picture's
				// bounds are taken.
				if(ChallengeAdvancedAnswers[ii].collider.bounds.Intersects(ChallengeAdvancedObjects[ii].renderer.bounds)){
					numMatches++;
				}
				// A tool whose collider is still on ends the scan, so the result is judged only
				// after the loop has passed every tool.
				if(option.collider.enabled){
					break;
				}
				if(ii == ChallengeAdvancedObjects.Length - 1){
					allPlaced = true;
				}
			}
			// Once all tools are placed, a single tool resting on another tool's answer makes the
			// whole challenge fail.
			if(allPlaced){
				if(numMatches == ChallengeAdvancedObjects.Length){	
					SetChallengeCompleted(ChallengeResult.Success);
				}else{
					SetChallengeCompleted(ChallengeResult.Failure);
				}
			}
		}
	}
}
