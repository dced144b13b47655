/*
 * Implements the tale sheet hooks for a template page. Most hooks only log; the rest switch
 * objects and the basic-challenge FSM on and off as the state moves through narration,
 * free-for-all and challenge. Update polls every frame. An activated surprise FSM during
 * free-for-all reports the surprise as found, and an activated basic FSM during a challenge
 * reports success. The advanced challenge has no FSM here and is not detected in Update.
 */
using HutongGames.PlayMaker.Actions;
using UnityEngine;


public class TaleTemplateDefault : SCTaleSheetController
{
    /// <summary>
    /// Its position is what GetChallengeWorldPosition returns for the advanced challenge.
    /// </summary>
    public GameObject ChallengeAdvancedSuccessPosition;

    /// <summary>
    /// Gates the basic challenge. Its collider and FSM are switched on together in enableChallenge,
    /// and its activation marks the challenge as succeeded.
    /// </summary>
    public PlayMakerFSM ChallengeBasicFSM;

    //-------------------------------------------------------------//
    // OVERRIDABLE FUNCTIONS
    //-------------------------------------------------------------//

    protected override void OnAwake()
    {        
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
        // The basic challenge is switched on only here, after its opening dialog has finished.
        FadeAvatar(true);
        
        enableChallenge();
    }

    protected override void OnChallengeCompleted(ChallengeResult result)
    {
        Debug.Log("OnChallengeCompleted, " + result);

  		disableChallenge();
    }

    /// <summary>
    /// Any challenge other than Basic or Advanced gets Vector3.zero.
    /// </summary>
    protected override Vector3 GetChallengeWorldPosition(Challenge challenge)
    {
        

        Debug.Log("GetChallengeWorldPosition, " + challenge);

        if (challenge == Challenge.Basic)
        {
            return ChallengeBasicFSM.gameObject.transform.position;
        }
        else if (challenge == Challenge.Advanced)
        {
            return ChallengeAdvancedSuccessPosition.transform.position;
        }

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

    //-------------------------------------------------------------//
    // PROTECTED AND PRIVATE FUNCTIONS
    //-------------------------------------------------------------//

    protected override bool IsChallengeDialogUsed(Challenge challenge)
    {
    	// todas las challenges tienen o el primero o el segundo...
		return true;
    }

    private void disableChallenge()
    {
        SetFsmEnabled(ChallengeBasicFSM, false);
        ChallengeBasicFSM.collider.enabled = false;
    }

    private void enableChallenge()
    {
        // The advanced challenge has no FSM to enable, so this returns before touching the basic
        // one.
        if(GetChallenge() == Challenge.Advanced)
        {
            return;
        }

        ChallengeBasicFSM.collider.enabled = true;
        SetFsmEnabled(ChallengeBasicFSM, true);
    }

    protected override void Update()
	{
		base.Update();

		// detect the events

		if (mCurrState == State.FreeForAllInProgress)
		{
			if (IsFsmActivated(SurpriseFSM))
			{
				SetFsmEnabled(SurpriseFSM, false);

				// Notify end of the surprise.

				SetSurpriseFound();
			}
		}
		else if (mCurrState == State.ChallengeInProgress)
		{
			// Detect challenge completed.

			if (GetChallenge() == Challenge.Basic && IsFsmActivated(ChallengeBasicFSM))
            {
                // Called on every frame in which the FSM reads as activated while the state stays
                // ChallengeInProgress.
                SetChallengeCompleted(ChallengeResult.Success);
            }
            else if (GetChallenge() == Challenge.Advanced)
            {
            }
		}
	}
}
