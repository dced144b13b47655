/*
 * Connects the base sheet controller's phase callbacks to Tale01Sheet05. It sets the sheet's
 * stateSheet for free play and the hard challenge, and starts the chosen challenge once its
 * opening dialog ends. It destroys leftover madeleine clones whenever a challenge is disabled, and
 * each frame it polls the sheet for SHEET5_STATE_RETO_SUPERADO to report success. The basic
 * challenge runs through selectImageEngine, whose success, failure and closed events are
 * subscribed in OnAwake; the advanced one runs through BeginTransition.
 */
using UnityEngine;

public class Tale01Sheet05Controller : SCTaleSheetController
{
    public Tale01Sheet05 Script;
    
    /// <summary>
    /// True from enableChallenge until disableChallenge. Update uses it to clear the madeleines if
    /// the state is ChallengeStarted while a challenge is still enabled.
    /// </summary>
    bool mChallengeEnable = false;
    [SerializeField]
    SelectImageEngine selectImageEngine;
    
    protected override void OnAwake()
    {
        Script.stateSheet = GameStaticValues.SHEET5_STATE_INIT;
        selectImageEngine.addEventListener("success", new DataEventHandlerFunction(successChallenge));
        selectImageEngine.addEventListener("failure", new DataEventHandlerFunction(failureChallenge));
        selectImageEngine.addEventListener("closed",  new DataEventHandlerFunction(closedChallenge));
    }
    
    protected override void OnNarrationStarted()
    {
        disableChallenge();
        // Scene objects stay disabled while the narration plays.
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
        Debug.Log("OnFreeForAllStarted "+GetChallenge());
        SetEnabledObjects(true, false);
        // Lets Tale01Sheet05.Update answer sign, smoke and surprise taps.
        Script.stateSheet = GameStaticValues.SHEET5_STATE_INTERACTIVE;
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
		Debug.Log("OnChallengeStarted "+GetChallenge());
	}
	
	protected override void OnChallengeBeginDialogStarted(int dialogId)
    {
        Debug.Log("OnChallengeBeginDialogStarted ");
        // Clears input and any madeleines left from an earlier attempt before the challenge dialog
        // plays.
        SetEnabledObjects(false,false);
        disableChallenge();
	}
	
	protected override void OnChallengeBeginDialogFinished(int dialogId)
    {
        if (GetChallenge() == Challenge.Advanced)
        {
            // The avatar is faded only for the advanced challenge, before the boxes and madeleines
            // appear.
            FadeAvatar(true);
        }
        enableChallenge();
	}
	
	protected override void OnChallengeCompleted(ChallengeResult result)
    {
		Debug.Log("OnChallengeCompleted, " + result);
        
        // Any result other than Success fades the avatar.
        if (result != ChallengeResult.Success)
        {
            FadeAvatar(true);
        }
        disableChallenge();
	}
	
	protected override Vector3 GetChallengeWorldPosition(Challenge challenge)
    {
        Debug.Log("GetChallengeWorldPosition, " + challenge);
        // The basic challenge is placed at the chef it asks the player to tap, the advanced one at
        // the red box, and any other value at the origin.
        if(challenge == Challenge.Basic){
            return Script.chef.transform.position;
        }else if(challenge == Challenge.Advanced){
            return Script.boxRed.transform.position;
        }else{
		    return Vector3.zero;
        }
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
    
    void disableChallenge()
    {
        mChallengeEnable = false;
        // Walks backwards so removing entries does not shift the ones still to be visited; on an
        // empty list the loop does not run.
        for(int i=Script.listMadeleine.Count-1; i>=0; i--)
        {
            GameObject madeleine = (GameObject)Script.listMadeleine[i];
            Script.listMadeleine.Remove(madeleine);
            UnityEngine.Object.Destroy (madeleine);
        }
        
    }
    
    void enableChallenge()
    {
        mChallengeEnable = true;
        // For the advanced challenge, the state is set first so Update accepts drops, and then
        // BeginTransition spawns the madeleines. The basic path calls selectImageEngine with empty
        // arguments and leaves stateSheet unchanged.
        if(GetChallenge() == Challenge.Advanced)
        {
            Script.stateSheet = GameStaticValues.SHEET5_STATE_RETO_HARD;
            Script.BeginTransition();
        }
        else
        {
            selectImageEngine.Init(null, null, null, null, 0, 0);
        }
    }
    
    protected override void Update()
    {
        base.Update();
        
        if (mCurrState == State.FreeForAllInProgress)
        {
            // when surprise is activated, hidden it and notify the surprise found
            if (IsFsmActivated (SurpriseFSM))
            {
                SetFsmEnabled (SurpriseFSM, false);
                SetSurpriseFound();
            }
        }
        else  if (mCurrState == State.ChallengeInProgress)
        {
            // Both challenge types finish on the same sheet state. SetChallengeCompleted is called
            // on every frame in which this holds while the state stays ChallengeInProgress.
            if(GetChallenge() == Challenge.Basic && Script.stateSheet == GameStaticValues.SHEET5_STATE_RETO_SUPERADO)
            {
                SetChallengeCompleted(ChallengeResult.Success);
            }
            else if(GetChallenge() == Challenge.Advanced && Script.stateSheet == GameStaticValues.SHEET5_STATE_RETO_SUPERADO)
            {
                SetChallengeCompleted(ChallengeResult.Success);
            }
		}
        else if(mCurrState == State.ChallengeStarted && mChallengeEnable == true)
        {
            disableChallenge();
		}
    }
}
