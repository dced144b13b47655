/*
 * Drives one tale sheet through its narration, free-play, surprise and challenge phases by writing
 * state codes into Script.stateSheet and reading them back. The entry hooks set the code: initial
 * on awake, interactive plus setApples in free play, and basic, or hard plus resetApples, once the
 * challenge's begin dialog ends. Update polls stateSheet each frame to report the challenge
 * result. mChallengeEnable is raised when the challenge opens and cleared on narration, on
 * completion, or on a return to ChallengeStarted.
 */
using UnityEngine;

public class Tale01Sheet06Controller : SCTaleSheetController {

	public Tale01Sheet06 Script;

	private bool mChallengeEnable;
	
	protected override void OnAwake() 
	{
		// Starts the Script component from its initial state code; each later phase hook
		// overwrites it.
		Script.stateSheet = GameStaticValues.SHEET6_STATE_INIT;

	}



	protected override void OnNarrationStarted() 
	{
		disableChallenge();

		SetEnabledObjects(false, false);		
	}	
	
	protected override void OnNarrationDialogStarted(int dialogId) 
	{
		Debug.Log("OnNarrationDialogStarted, " + dialogId);
	}
	
	protected override void OnNarrationDialogFinished(int dialogId) 
	{
		Debug.Log("OnNarrationDialogFinished, " + dialogId);
	}
	
	protected override void OnFreeForAllStarted() 
	{
		Debug.Log("OnFreeForAllStarted " + GetChallenge());		
		SetEnabledObjects(true, false);
		Script.stateSheet = GameStaticValues.SHEET6_STATE_INTERACTIVE;
		Script.setApples();
	}
	

	protected override void OnSurpriseStarted() 
	{
		Debug.Log("OnSurpriseStarted");
	}
	
	protected override void OnSurpriseDialogStarted(int dialogId) 
	{
		Debug.Log("OnSurpriseDialogStarted, " + dialogId);
	}
	
	protected override void OnSurpriseDialogFinished(int dialogId) 
	{
		Debug.Log("OnSurpriseDialogFinished, " + dialogId);
	}	
	
	protected override Vector3 GetSurpriseWorldPosition()
	{
		return SurpriseFSM.gameObject.transform.position;
	}

	protected override void OnChallengeStarted() 
	{
		Debug.Log("OnChallengeStarted " + GetChallenge());		
	}
	
	protected override void OnChallengeBeginDialogStarted(int dialogId) 
	{
		Debug.Log("OnChallengeBeginDialogStarted ");		
		SetEnabledObjects(false, false);
	}
	
	protected override void OnChallengeBeginDialogFinished(int dialogId) 
	{
		FadeAvatar(true);
		enableChallenge();
	}

	protected override void OnChallengeCompleted(ChallengeResult result)
	{
		Debug.Log("OnChallengeCompleted, " + result);
		disableChallenge();
	}

	protected override Vector3 GetChallengeWorldPosition(Challenge challenge)
	{
		Debug.Log("GetChallengeWorldPosition, " + challenge);
		// Basic is anchored at the man and Advanced at apple0; any other value falls back to the
		// world origin.
		if (challenge == Challenge.Basic)
			return Script.man.transform.position;
		if (challenge == Challenge.Advanced)
			return Script.apple0.transform.position;	
		return Vector3.zero;
	}

	protected override void ResetChallengeState(Challenge challenge)
	{
		Debug.Log("ResetChallengeState, " + challenge);
	}

	protected override void OnChallengeEndDialogStarted(int dialogId) 
	{
		Debug.Log("OnChallengeEndDialogStarted, " + dialogId);
	}
	
	protected override void OnChallengeEndDialogFinished(int dialogId) 
	{
		Debug.Log("OnChallengeEndDialogFinished, " + dialogId);
	}	
	
	protected override void OnNavigationStarted() 
	{
		Debug.Log("OnNavigationStarted");
	}

	protected override bool IsChallengeDialogUsed(Challenge challenge)
	{
		return true;
	}

	private void disableChallenge()
	{		
		mChallengeEnable = false;
	}

	private void enableChallenge()
	{
		mChallengeEnable = true;

		// Advanced writes the hard code and resets the apples; every other challenge value, Basic
		// included, takes the basic code and leaves the apples alone.
		if ( GetChallenge () == Challenge.Advanced ) 
		{
			Script.stateSheet = GameStaticValues.SHEET6_STATE_RETO_HARD;
			Script.resetApples();
		} 
		else
		{
			Script.stateSheet = GameStaticValues.SHEET6_STATE_RETO_BASIC;

		}
	}


	protected override void Update() 
	{
		base.Update();
		
		if (mCurrState == State.FreeForAllInProgress)
		{
			if (IsFsmActivated(SurpriseFSM))
			{
				SetFsmEnabled(SurpriseFSM, false);
				SetSurpriseFound();
			}
		}
		
		else if (mCurrState == State.ChallengeInProgress)
		{
			// The result is read back from stateSheet. This class itself only writes the init,
			// interactive, basic and hard codes. Basic has no failure branch, so a fail code
			// during Basic completes nothing.
			if (  GetChallenge() == Challenge.Basic && Script.stateSheet == GameStaticValues.SHEET6_STATE_RETO_SUPERADO) 
			{
				SetChallengeCompleted(ChallengeResult.Success);
			}
			else if (GetChallenge() == Challenge.Advanced && Script.stateSheet == GameStaticValues.SHEET6_STATE_RETO_SUPERADO) 
			{
					SetChallengeCompleted(ChallengeResult.Success);
			}
			else if (GetChallenge() == Challenge.Advanced && Script.stateSheet == GameStaticValues.SHEET6_STATE_RETO_FAIL) 
			{
					SetChallengeCompleted(ChallengeResult.Failure);
			}
		}
		
		else if (mCurrState == State.ChallengeStarted && mChallengeEnable) 
		{
			// This runs only while the flag is still raised, so it clears the flag once and later
			// frames skip it.
			disableChallenge ();
		}
	}	
}
