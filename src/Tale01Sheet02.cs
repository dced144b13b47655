/*
 * Drives one story page: a camera pan down and back up, the boy's FSM stepping through positions
 * as narration dialogs finish, and a challenge that is either a tap on the dog (Basic) or a text
 * choice (Advanced). The overridden narration, free-for-all and challenge hooks switch colliders
 * on and off and set mChallengeEnable, which Update reads. Each frame Update first advances the
 * camera state machine, then checks FSMs for the current page state to report a surprise found or
 * a challenge completed. Camera stages advance with ++, so they depend on the CameraPanState
 * declaration order.
 */
using UnityEngine;
using System.Collections.Generic;


public class Tale01Sheet02 : SCTaleSheetController
{
    [SerializeField]
    SelectTextEngine selectTextEngineAdvanced;

    /// <summary>
    /// Answer choices handed to the Advanced engine's Init in enableChallenge; filled in OnAwake.
    /// </summary>
    string[] textsAdvanced;

    /// <summary>
    /// Stages of the camera pan, advanced with ++ in OnAwake and UpdateCamState, so the order here
    /// is the order they run in; Ended is last and stops further steps.
    /// </summary>
    enum CameraPanState
    {
        Invalid = 0,
        PrePanningDown,
        PanningDown,
        PrePanningUp,
        PanningUp,
        Ended
    }

    // Static Stuff
    static readonly float sPanDownY0 = 1.0f;
    /// <summary>
    /// Camera heights for the pan: down goes from y 1 to y -2, up goes back from -2 to 1; x and z
    /// are kept from the camera.
    /// </summary>
    static readonly float sPanDownY1 = -2.0f;
    static readonly float sPanUpY0 = -2.0f;
    static readonly float sPanUpY1 = 1.0f;

    // Variables

    float mTimer;
    /// <summary>
    /// Starts at Invalid and OnAwake bumps it to PrePanningDown; mPrevCamState defaults to Invalid,
    /// so the first Update sees a change and runs SetCamState.
    /// </summary>
    CameraPanState mCurrCamState = CameraPanState.Invalid;
    CameraPanState mPrevCamState;

    /// <summary>
    /// Start and target of the current pan, set by SetCamState; UpdateCamState eases the camera
    /// toward mPos1.
    /// </summary>
    Vector3 mPos1;
    Vector3 mPos0;

    [SerializeField]
    public GameObject Logic_ChallengeAdvanced;

    // Sprite Handlers

    public GameObject Dog;

    public GameObject Chef;

    public GameObject Grandma;

    public GameObject Teacher;

    public GameObject DoorBell;

    public GameObject BoyOther;

    public GameObject GirlWindow;


    // Sprites
    List<Vector3> mInitPos = new List<Vector3>();


    PlayMakerFSM mBoyFsm;
    Animation mBoyAnim;

    string mBoyPrevFsmStateName;

    /// <summary>
    /// Seconds per camera stage: the pre-panning ones are idle waits, the panning ones set the
    /// easing period. SetCamState can overwrite CameraPanningUpDuration with 0.5 when the pan is
    /// cut short.
    /// </summary>
    public float CameraPrePanningDownDuration = 10f;
    public float CameraPanningDownDuration = 10f;

    public float CameraPrePanningUpDuration = 10f;
    public float CameraPanningUpDuration = 10f;

    bool mNarrationSkipPending = false;


    DialogController mNarrationController = null;

    // For Sounds
    public AudioClip[] TeacherDialogs;


    /// <summary>
    /// True between enableChallenge and disableChallenge; Update uses it to turn the challenge off
    /// while in ChallengeStarted.
    /// </summary>
    bool mChallengeEnable = false;


    protected override void OnAwake ()
	{
        // The three strings are the choices shown by the Advanced engine; the listeners route its
        // success, failure and closed events to successChallenge, failureChallenge and
        // closedChallenge.
        textsAdvanced = new string[] {"10", "8", "12"};
        selectTextEngineAdvanced.addEventListener("success", successChallenge);
        selectTextEngineAdvanced.addEventListener("failure", failureChallenge);
        selectTextEngineAdvanced.addEventListener("closed", closedChallenge);

        // Disable collider for interactive objects
		Chef.collider.enabled = false;
		Grandma.collider.enabled = false;
		Dog.collider.enabled = false;
		Teacher.collider.enabled = false;
		DoorBell.collider.enabled = false;
        BoyOther.collider.enabled = false;

        // Invalid becomes PrePanningDown; the next Update sees the change and sets up the downward
        // pan.
        mCurrCamState++;
        mBoyAnim = GameObject.Find("BoyMain").GetComponent<Animation>();
        mBoyFsm = GameObject.Find("BoyMain").GetComponent<PlayMakerFSM>();
        mBoyPrevFsmStateName = mBoyFsm.ActiveStateName;
        // The boy stays untappable until OnFreeForAllStarted turns his collider on.
        mBoyFsm.gameObject.collider.enabled = false;
    }

    protected override void OnStart()
	{
        mNarrationController = DialogNarration.GetComponent<DialogController>();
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

        // SC-248 Begin
        if (dialogId == 3)
        {
            // For dialog 3 the walk2school flag is set before nextPos is sent, so it is already
            // true when the FSM handles that event; every finished narration dialog sends one
            // nextPos.
            mBoyFsm.FsmVariables.GetFsmBool("walk2school").Value = true;
        }

        // SC-248 End

        mBoyFsm.SendEvent("nextPos");
	}

    protected override void OnFreeForAllStarted()
	{
        Debug.Log("OnFreeForAllStarted " + GetChallenge());

        SetEnabledObjects(true, false);

        mBoyFsm.gameObject.collider.enabled = true;

        // Enable collider for interactive objects
		Chef.collider.enabled = true;
		Grandma.collider.enabled = true;
		Teacher.collider.enabled = true;
		DoorBell.collider.enabled = true;
        BoyOther.collider.enabled = true;
		Dog.collider.enabled = true;

        // SC-79, repan the camera again, if not in Panning.
        if (mCurrCamState != CameraPanState.Ended && mCurrCamState != CameraPanState.PanningUp)
        {
            // If the pan has not reached PanningUp or Ended, forcing Ended with prev Invalid makes
            // the next Update run SetCamState's Ended branch, which starts a 0.5 second pan up. A
            // pan already going up is left to finish.
            mPrevCamState = CameraPanState.Invalid;
            mCurrCamState = CameraPanState.Ended;
        }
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
        disableChallenge();
    }

    protected override void OnChallengeBeginDialogFinished(int dialogId)
    {
        // Basic fades the avatar before the dog becomes tappable; both levels then turn the
        // challenge on.
        if (GetChallenge() == Challenge.Basic)
        {
            FadeAvatar(true);
        }
        enableChallenge();
    }

    protected override void OnChallengeCompleted(ChallengeResult result)
	{
        Debug.Log("OnChallengeCompleted, " + result);

        if (result != ChallengeResult.Success)
        {
            FadeAvatar(true);
        }

        disableChallenge();
	}

    protected override Vector3 GetChallengeWorldPosition(Challenge challenge)
	{
		Debug.Log("GetChallengeWorldPosition, " + challenge);

        // Basic points at the dog; Advanced and any other value give the world origin.
        if (challenge == Challenge.Basic)
		{
			return Dog.transform.position;
		}
		else if (challenge == Challenge.Advanced)
		{
            return Vector3.zero;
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
		// Both levels use the challenge dialogs on this page.
		return true;
	}

    /// <summary>
    /// Clears the flag and turns the Teacher, BoyOther and DoorBell colliders back on; the dog's
    /// collider is left as it is.
    /// </summary>
    void disableChallenge()
    {
        mChallengeEnable = false;

		Teacher.collider.enabled = true;
        BoyOther.collider.enabled = true;

        DoorBell.collider.enabled = true;
    }

    void enableChallenge()
    {
        // Sets the flag and blocks Teacher, BoyOther and DoorBell. Advanced opens the text engine
        // with the three choices; Basic turns on the dog's collider instead.
        mChallengeEnable = true;

        Teacher.collider.enabled = false;
        BoyOther.collider.enabled = false;
        DoorBell.collider.enabled = false;

        // Setting Audio Hint for Question based type of challenges
        if (GetChallenge() == Challenge.Advanced)
        {
            // Only the texts argument carries data; the rest are null or 0.
            selectTextEngineAdvanced.Init(null, null, null, textsAdvanced, 0, 0);
        }
        else
        {
            Dog.collider.enabled = true;
        }
    }

    protected override void Update()
    {
        base.Update();

        // The pan: SetCamState on each change of camera state, then a step of it.
        if (mCurrCamState != mPrevCamState)
        {
            SetCamState();
            // mPrevCamState is set after SetCamState, so the Ended branch's own jump to PanningUp
            // is recorded here and does not rerun setup; UpdateCamState then uses the reset timer
            // in the same frame.
            mPrevCamState = mCurrCamState;
        }
        UpdateCamState();

        // Free-for-all: an activated surprise FSM is turned off and reported as found.
        // ChallengeInProgress on Basic: an activated dog FSM completes the challenge as Success.
        if (mCurrState == State.FreeForAllInProgress)
        {
            if (IsFsmActivated(SurpriseFSM) == true)
            {
                SetFsmEnabled(SurpriseFSM, false);
                SetSurpriseFound();
            }
        }
        else if (mCurrState == State.ChallengeInProgress)
        {
            if ((GetChallenge() == Challenge.Basic) && (IsFsmActivated(Dog.GetComponent<PlayMakerFSM>())))
            {
                SetChallengeCompleted(ChallengeResult.Success);
            }
        }
        else if (mCurrState == State.ChallengeStarted)
        {
            // A challenge still on when a new one starts is turned off until the begin dialog
            // finishes and OnChallengeBeginDialogFinished calls enableChallenge.
            if (mChallengeEnable == true)
            {
                disableChallenge();
            }
        }

    }

    void SetCamState()
	{
        // Every stage starts its timer at zero.
        mTimer = 0f;

		switch (mCurrCamState)
		{
		case CameraPanState.PrePanningDown:
            // The camera jumps to the top height before the wait, so the pre-panning delay shows
            // the top of the scene.
            mPos0 = new Vector3(Camera.main.transform.position.x, sPanDownY0, Camera.main.transform.position.z);
            mPos1 = new Vector3(Camera.main.transform.position.x, sPanDownY1, Camera.main.transform.position.z);
            Camera.main.transform.position = mPos0;

			break;
		case CameraPanState.PanningDown:
			break;

		case CameraPanState.PrePanningUp:
            // Starts at -2, where the downward pan ends, so the up pan begins without a jump.
            mPos0 = new Vector3(Camera.main.transform.position.x, sPanUpY0, Camera.main.transform.position.z);
            mPos1 = new Vector3(Camera.main.transform.position.x, sPanUpY1, Camera.main.transform.position.z);
            Camera.main.transform.position = mPos0;

			break;
		case CameraPanState.PanningUp:
			break;

		case CameraPanState.Ended:
            // SC-79, SC-115, reposition if panning down is skipped.
            if (mPrevCamState == CameraPanState.Invalid)
            {
                Debug.LogWarning("Fixing incorrect camera panning position!");
                // No panning down, just do fast panning up.
                CameraPanningUpDuration = 0.5f;

                mPos0 = new Vector3(Camera.main.transform.position.x, sPanUpY0, Camera.main.transform.position.z);
                mPos1 = new Vector3(Camera.main.transform.position.x, sPanUpY1, Camera.main.transform.position.z);

                // The state goes straight to PanningUp from y -2, skipping the PrePanningUp wait.
                mCurrCamState = CameraPanState.PanningUp;
                mPrevCamState = CameraPanState.PrePanningUp;
                Camera.main.transform.position = mPos0;
            }

			break;
        }
	}

    void UpdateCamState ()
	{
        switch (mCurrCamState)
        {
            case CameraPanState.PrePanningDown:
                // Waits the given seconds, then ++ moves to PanningDown.
                if (mTimer < CameraPrePanningDownDuration)
                {
                    mTimer += Time.deltaTime;
                }
                else
                {
                    mCurrCamState++;
                }

            break;

            case CameraPanState.PanningDown:
              // The ratio is sin(pi*t/(2*D)): 0 at t 0, 1 at t = D. It passes 0.999 at about 0.972
              // D, near 9.72 s for the default 10 s, where the camera is snapped to mPos1. Each
              // frame lerps from the current position by the ratio cubed, so motion starts slow
              // and speeds up as the ratio nears 1.
              float panRatioDown = Mathf.Sin(Mathf.PI * mTimer / (2f * CameraPanningDownDuration));

                if (panRatioDown < 0.999f)
                {
                    mTimer += Time.deltaTime;

                    Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, mPos1, panRatioDown * panRatioDown * panRatioDown);
                }
                else
                {
                    // The snap closes the gap the per-frame lerp leaves.
                    Camera.main.transform.position = mPos1;

                    mCurrCamState++;
                }

            break;

            case CameraPanState.PrePanningUp:
                if (mTimer < CameraPrePanningUpDuration)
                {
                    mTimer += Time.deltaTime;
                }
                else
                {
                    mCurrCamState++;
                }

            break;

            case CameraPanState.PanningUp:
                // Same easing as the pan down, with CameraPanningUpDuration as D; after the 0.5
                // second override it ends after about 0.49 s.
                float panRatioUp = Mathf.Sin(Mathf.PI * mTimer / (2f * CameraPanningUpDuration));

                if (panRatioUp < 0.999f)
                {
                    mTimer += Time.deltaTime;

                    Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, mPos1, panRatioUp * panRatioUp * panRatioUp);
                }
                else
                {
                    Camera.main.transform.position = mPos1;

                    // Moves to Ended, where no further steps happen.
                    mCurrCamState++;
                }

            break;

            case CameraPanState.Ended:
                return;
        }
	}
}
