/*
 * Runs one tale sheet's challenge and surprise logic by switching PlayMaker FSMs on or off by
 * challenge level and polling them each frame. When narration starts, GetChallenge() decides
 * whether the basic FSM or the two advanced FSMs (success and failure) are enabled. Update runs
 * the base update, then reads mCurrState. During free-for-all an activated SurpriseFound FSM is
 * switched off and reported. During a challenge, the first activated FSM that matches the current
 * level reports success or failure. The position, reset and dialog-usage overrides choose an FSM
 * by level, and the rest only log.
 */
using HutongGames.PlayMaker;
using UnityEngine;

public class Tale03SheetTemplate : SCTaleSheetController
{
    /// <summary>
    /// Besides ending the basic challenge, this FSM's object gives the basic challenge's world
    /// position.
    /// </summary>
    public PlayMakerFSM ChallengeBasic;
    public PlayMakerFSM ChallengeAdvancedSuccess;
    public PlayMakerFSM ChallengeAdvancedFailure;
    public PlayMakerFSM SurpriseFound;

    protected override void OnAwake()
    {
        Debug.Log("OnAwake");
    }

    protected override void OnNarrationStarted()
    {
        Debug.Log("OnNarrationStarted");

        // Any level other than Basic takes the else branch and enables both advanced FSMs, because
        // either one can end the advanced challenge.
        if (GetChallenge() == Challenge.Basic)
        {
            SetFsmEnabled(ChallengeBasic, true);
            SetFsmEnabled(ChallengeAdvancedSuccess, false);
            SetFsmEnabled(ChallengeAdvancedFailure, false);
        }
        else
        {
            SetFsmEnabled(ChallengeBasic, false);
            SetFsmEnabled(ChallengeAdvancedSuccess, true);
            SetFsmEnabled(ChallengeAdvancedFailure, true);
        }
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
        Debug.Log("OnFreeForAllStarted");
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
        // The surprise is placed wherever the SurpriseFound FSM's object sits.
        return SurpriseFound.gameObject.transform.position;
    }

    protected override void OnChallengeStarted()
    {
        Debug.Log("OnChallengeStarted");
    }

    protected override void OnChallengeBeginDialogStarted(int dialogId)
    {
        Debug.Log("OnChallengeBeginDialogStarted, " + dialogId);
    }

    protected override void OnChallengeBeginDialogFinished(int dialogId)
    {
        Debug.Log("OnChallengeBeginDialogFinished, " + dialogId);
    }

    protected override void OnChallengeCompleted(ChallengeResult result)
    {
        Debug.Log("OnChallengeCompleted, " + result);
    }

    protected override UnityEngine.Vector3 GetChallengeWorldPosition(Challenge challenge)
    {
        Debug.Log("GetChallengeWorldPosition, " + challenge);

        if (challenge == Challenge.Basic)
        {
            return ChallengeBasic.gameObject.transform.position;
        }

        // Any non-Basic challenge uses the success FSM's position, and the failure FSM's position
        // is never returned.
        return ChallengeAdvancedSuccess.gameObject.transform.position;
    }

    protected override void ResetChallengeState(Challenge challenge)
    {
        Debug.Log("ResetChallengeState, " + challenge);

        // Only the FSMs of the given level are reset. Any value other than Advanced resets the
        // basic FSM.
        if (challenge == Challenge.Advanced)
        {
            ResetFsm(ChallengeAdvancedFailure);
            ResetFsm(ChallengeAdvancedSuccess);
        }
        else
        {
            ResetFsm(ChallengeBasic);
        }
    }

    protected override void OnChallengeEndDialogStarted(int dialogId)
    {
        Debug.Log("OnChallengeEndDialogStarted, " + dialogId);
    }

    protected override void OnChallengeEndDialogFinished(int dialogId)
    {
        Debug.Log("OnChallengeEndDialogFinished, " + dialogId);
        if (GetChallenge() == Challenge.Advanced)
        {
        }
    }

    protected override void OnNavigationStarted()
    {
        Debug.Log("OnNavigationStarted");
    }

    protected override bool IsChallengeDialogUsed(Challenge challenge)
    {
        // Only the basic challenge reports that it uses challenge dialog, and every other level
        // returns false.
        if (challenge == Challenge.Basic)
        {
            return true;
        }
        return false;
    }

    protected override void Update()
    {
        // The base update runs first, so the checks below read mCurrState as the base class left
        // it this frame.
        base.Update();

        if (mCurrState == State.FreeForAllInProgress)
        {
            if (IsFsmActivated(SurpriseFound))
            {
                // Switching the FSM off before calling SetSurpriseFound separates this detection
                // from any later frames of free-for-all.
                SetFsmEnabled(SurpriseFound, false);
                SetSurpriseFound();
            }
        }
        else if (mCurrState == State.ChallengeInProgress)
        {
            // The checks run in order, so if both advanced FSMs are activated in the same frame,
            // success is reported, not failure. Nothing here switches the FSM off, so this call
            // repeats each frame while the state stays ChallengeInProgress and the FSM reports
            // activation.
            if (GetChallenge() == Challenge.Basic && IsFsmActivated(ChallengeBasic))
            {
                SetChallengeCompleted(ChallengeResult.Success);
            }
            else if (GetChallenge() == Challenge.Advanced && IsFsmActivated(ChallengeAdvancedSuccess))
            {
                SetChallengeCompleted(ChallengeResult.Success);
            }
            else if (GetChallenge() == Challenge.Advanced && IsFsmActivated(ChallengeAdvancedFailure))
            {
                SetChallengeCompleted(ChallengeResult.Failure);
            }
        }
    }
}
