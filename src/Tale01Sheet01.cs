/*
 * Runs one tale page through the stages that the base controller reports through these overrides:
 * narration, free play, surprise and challenge. The four scene objects' colliders are turned on
 * and off as the stages change. For the Advanced challenge, enableChallenge sorts Paintings by
 * on-screen area and turns on their state machines, and Update then checks every painting each
 * frame until all are touched in order (success) or one is touched after an untouched one
 * (failure). The Basic challenge starts selectImageEngine instead, whose success, failure and
 * closed events are subscribed in OnAwake. mChallengeEnable records that enableChallenge has run,
 * so that Update calls disableChallenge once when a challenge restarts.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tale01Sheet01 : SCTaleSheetController
{
    [SerializeField]
    private SelectImageEngine selectImageEngine = null;

    private string[] textsAdvanced = null;

    public GameObject Painting = null;
    public GameObject Cat = null;
    public GameObject HorseRocker = null;
    public GameObject Boy = null;

    public GameObject[] Paintings = null;
    /// <summary>
    /// Holds only the components whose Fsm.Name is exactly "FSM", gathered in OnAwake;
    /// enableChallenge and disableChallenge switch them all at once, so their order does not
    /// matter.
    /// </summary>
    private List<PlayMakerFSM> mPaintingsFSMs = new List<PlayMakerFSM>();

    /// <summary>
    /// True from enableChallenge until disableChallenge; Update reads it in the ChallengeStarted
    /// state so that disableChallenge is not called again every frame.
    /// </summary>
    private bool mChallengeEnable = false;

    protected override void OnAwake()
    {
        // The four objects cannot be tapped until a later stage turns their colliders on.
        Painting.collider.enabled = false;
        Cat.collider.enabled = false;
        HorseRocker.collider.enabled = false;
        Boy.collider.enabled = false;
        foreach (GameObject painting in Paintings)
        {
            PlayMakerFSM[] allFsm = painting.GetComponents<PlayMakerFSM>();
            foreach (PlayMakerFSM fsm in allFsm)
            {
                // A painting may carry several PlayMakerFSM components; only the ones named "FSM"
                // are collected, and a painting with none adds nothing.
                if (string.Equals(fsm.Fsm.Name, "FSM"))
                {
                    mPaintingsFSMs.Add(fsm);
                }
            }
        }
        // The handlers receive the image engine's results for the Basic challenge, which
        // enableChallenge starts.
        selectImageEngine.addEventListener("success", new DataEventHandlerFunction(successChallenge));
        selectImageEngine.addEventListener("failure", new DataEventHandlerFunction(failureChallenge));
        selectImageEngine.addEventListener("closed", new DataEventHandlerFunction(closedChallenge));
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
        Painting.collider.enabled = false;
        Cat.collider.enabled = false;
        HorseRocker.collider.enabled = false;
        Boy.collider.enabled = false;
    }

    protected override void OnChallengeBeginDialogStarted(int dialogId)
    {
        Debug.Log("OnChallengeBeginDialogStarted ");
        SetEnabledObjects(false, false);
    }

    protected override void OnChallengeBeginDialogFinished(int dialogId)
    {
        if (GetChallenge() == SCTaleSheetController.Challenge.Advanced)
        {
            // In the Advanced challenge, FadeAvatar(true) is called before the paintings become
            // active; the Basic challenge skips this step.
            FadeAvatar(true);
        }
        enableChallenge();
    }

    protected override void OnChallengeCompleted(ChallengeResult result)
    {
        Debug.Log("OnChallengeCompleted, " + result);
        if (result != ChallengeResult.Success)
        {
            // Any result other than Success calls FadeAvatar(true) before the challenge is shut
            // down.
            FadeAvatar(true);
        }
        disableChallenge();
    }

    protected override Vector3 GetChallengeWorldPosition(Challenge challenge)
    {
        Debug.Log("GetChallengeWorldPosition, " + challenge);
        if (challenge == Challenge.Advanced)
        {
            // Returns the last painting; once enableChallenge has sorted the array this is the one
            // with the smallest area. Other challenges get the world origin.
            return Paintings[Paintings.Length-1].transform.position;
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

    protected override bool IsChallengeDialogUsed(Challenge challenge)
    {
        return true;
    }

    /// <summary>
    /// Clears the flag, turns the four objects' colliders on and stops each collected painting FSM,
    /// so that touching a painting no longer changes its state.
    /// </summary>
    private void disableChallenge()
    {
        mChallengeEnable = false;
        Painting.collider.enabled = true;
        Cat.collider.enabled = true;
        HorseRocker.collider.enabled = true;
        Boy.collider.enabled = true;
        foreach (PlayMakerFSM fsm in mPaintingsFSMs)
        {
            fsm.enabled = false;
        }
    }

    private void enableChallenge()
    {
        mChallengeEnable = true;
        if (GetChallenge() == SCTaleSheetController.Challenge.Advanced)
        {
            GameObject tempObj = null;

            // Exchange sort, largest first: each position i is swapped with any later painting
            // whose bounds width times height is bigger. For example, areas 2, 5, 3 become 5, 2, 3
            // after i=0 and 5, 3, 2 after i=1. The order is based on the renderers' world-space
            // bounds when the challenge starts.
            for (int i = 0; i < Paintings.Length-1; i++)
            {
                for (int j = i+1; j < Paintings.Length; j++)
                {
                    float area1 = Paintings[i].renderer.bounds.size.x * Paintings[i].renderer.bounds.size.y;
                    float area2 = Paintings[j].renderer.bounds.size.x * Paintings[j].renderer.bounds.size.y;
                    if (area2 > area1)
                    {
                        tempObj = Paintings[i];
                        Paintings[i] = Paintings[j];
                        Paintings[j] = tempObj;
                        tempObj = null;
                        
                    }
                }
            }
            foreach (PlayMakerFSM fsm in mPaintingsFSMs)
            {
                fsm.enabled = true;
            }
        }else if(GetChallenge() == SCTaleSheetController.Challenge.Basic){
            // Calls the image engine's Init with null and zero arguments; the engine then reports
            // back through the events subscribed in OnAwake.
            selectImageEngine.Init(null,null,null,null,0,0);
        }
    }

    protected override void Update() {
        base.Update();
        if (mCurrState == State.FreeForAllInProgress)
        {
            if (IsFsmActivated(SurpriseFSM))
            {
                // The surprise FSM is turned off before the surprise is reported as found.
                SetFsmEnabled(SurpriseFSM, false);
                SetSurpriseFound();
            }
        }
        else if (mCurrState == State.ChallengeInProgress)
        {
            if (GetChallenge() == SCTaleSheetController.Challenge.Advanced)
            { 
                bool isSuccess = false;
                bool isReset = false;
                int touchedCount = 0;
                PlayMakerFSM prev = null;
                bool isCurrTouched = false;
                bool isPrevTouched = false;

                // A touched painting that comes after an untouched one breaks the order and counts
                // as a reset. Success needs every painting touched with no gap, so touchedCount must
                // equal Paintings.Length.
                for (int i = 0; i < Paintings.Length; i++)
                {
                	// Uses the first PlayMakerFSM on the painting and compares its current state
                	// name with "touched".
                	PlayMakerFSM actualFSM = Paintings[i].GetComponent<PlayMakerFSM>();
                    isCurrTouched = actualFSM.ActiveStateName == "touched";
                    if (isCurrTouched)
                    {
                        Debug.Log("touched index " + i);
                        touchedCount++;
                        // The prev check skips index 0, so the first painting can never cause a
                        // reset. Traces for three paintings: touched, touched, untouched keeps
                        // waiting with a count of 2; untouched, touched sets a reset at index 1;
                        // touched, untouched, touched sets a reset at index 2.
                        if (prev != null && !isPrevTouched)
                        {
                            isReset = true;
                            Debug.Log("Resetting at index " + i);
                        }
                    }
                    else if (isPrevTouched)
                    {
                        Debug.Log("Stopping at index " + i);
                    }
                    // This can only be true on the last index, because touchedCount reaches
                    // Paintings.Length only once every painting has been counted.
                    if (touchedCount == Paintings.Length && !isReset)
                    {
                        Debug.Log("Completing at index " + i);
                        isSuccess = true;
                    }
                    prev = actualFSM;
                    isPrevTouched = isCurrTouched;
                }
                if (isSuccess)
                {
                    Debug.Log("SUCCESS");
                    // Each painting's sprite animation goes back to frame 0 before the result is
                    // reported, for both success and failure.
                    ResetPaintings();
                    SetChallengeCompleted(SCTaleSheetController.ChallengeResult.Success);
                }
                else if (isReset)
                {
                    Debug.Log("RESET, progress=" + touchedCount);
                    ResetPaintings();
                    // Any out-of-order touch ends the challenge as a Failure, and
                    // OnChallengeCompleted then calls FadeAvatar(true).
                    SetChallengeCompleted(SCTaleSheetController.ChallengeResult.Failure);
                }

            }
            
        }else if (mCurrState == State.ChallengeStarted){
            // This branch runs in every frame of the ChallengeStarted state, but the flag limits
            // it to a single disableChallenge call after each enableChallenge.
            if(mChallengeEnable)
                disableChallenge();
        }
    }

    private void ResetPaintings()
    {
        for (int i = 0; i < Paintings.Length; i++)
        {
            // Only the sprite frame is reset here; the paintings' FSM states are not touched by
            // this method.
            Paintings[i].GetComponent<Uni2DSprite>().spriteAnimation.FrameIndex = 0;
        }
    }
}
