/*
 * Runs one illustrated story sheet as a state machine that is advanced once per frame. Narration
 * plays first, then free play, where a found surprise or a tapped challenge button runs its own
 * dialog and score animation, and finally navigation to another sheet, the menu or the ending.
 * Awake and Start get the shared manager, instantiate the UI prefab and find its objects by name,
 * and every later step depends on those lookups. Each Update handles navigation input, then steps
 * mCurrState against mPrevState, then animates the counters. Subclasses supply the content through
 * the abstract hooks and report outcomes through SetSurpriseFound and SetChallengeCompleted.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// A concrete sheet derives from this class, fills in the inspector fields and implements the
/// abstract hooks, which are called as the sheet's state changes.
/// </summary>
public abstract class SCTaleSheetController : EventDispatcher
{
    /// <summary>
    /// When false, a found surprise skips its dialog: the first screen's voice clip and the
    /// surprise effect play directly, and the state jumps to SurpriseDialogFinished.
    /// </summary>
    public bool ShowDialogForSurpriseFound;
    /// <summary>
    /// When false, a finished challenge skips its end dialog: the result dialog's voice and the
    /// matching effect play directly, and the state jumps to ChallengeEndDialogFinished.
    /// </summary>
    public bool ShowDialogForChallengeCompleted;
	
	// members
    private int mDefaultFontSize = 20;

    // enums
    public enum Challenge { Invalid = 0, Basic, Advanced }
    /// <summary>
    /// Invalid is the reset value. An Invalid result passed to SetChallengeCompleted is stored but
    /// does not move the state to ChallengeCompleted.
    /// </summary>
    public enum ChallengeResult { Invalid = 0, Success, Failure }
    /// <summary>
    /// Values index manager.Descriptor.LevelReadSheets. Invalid (-1) means no sheet, and for
    /// PreviousSheet it selects the menu scene. Analytics names and recording numbers add 1, so
    /// Sheet03 becomes 3.
    /// </summary>
    public enum Sheet { Invalid = -1, Sheet01, Sheet02, Sheet03, Sheet04, Sheet05, Sheet06, Sheet07, Sheet08, Sheet09, Sheet10 }
    public enum SoundEffect { ChallengeCompleted, ChallengeFailed, SurpriseFound, MagicWand }
    /// <summary>
    /// States named ...Started are handled once by the entry switch in UpdateState. The InProgress,
    /// dialog and ...Finished states are polled every frame while mCurrState equals mPrevState.
    /// </summary>
    public enum State { Invalid, NarrationStarted, NarrationDialogStarted, NarrationDialogFinished,
                        FreeForAllStarted, FreeForAllInProgress, SurpriseStarted, SurpriseDialogStarted, SurpriseDialogFinished, ChallengeStarted,
						ChallengeBeginDialogStarted, ChallengeBeginDialogFinished, ChallengeInProgress, ChallengeCompleted, ChallengeEndDialogStarted, ChallengeEndDialogFinished, NavigationStarted, NavigationInProgress }

    // constants
	private static readonly int VERSION = 3;
    /// <summary>
    /// Gates only the log in SetNavigationControlsEnabled.
    /// </summary>
    private static bool DEBUG = false;

    /// <summary>
    /// Voice uses source 0 and effects use source 1, so AUDIO_CHANNELS is 2 and bootstrapAudio adds
    /// two AudioSources.
    /// </summary>
    private static readonly int AUDIO_CH_VOICE = 0;
    private static readonly int AUDIO_CH_FX = AUDIO_CH_VOICE + 1;
    private static readonly int AUDIO_CHANNELS = AUDIO_CH_FX + 1;

    /// <summary>
    /// Object names looked up with GameObject.Find in bootstrapUI. They must exist once UI_Elements
    /// is instantiated, because the GetComponent calls that follow each lookup assume a found
    /// object.
    /// </summary>
    private static readonly string sChallengeFound = "UI_ChallengeFound";
    private static readonly string sSurpriseFound = "UI_SurpriseFound";

    /// <summary>
    /// The bare counter names are the number texts. The same names with "01" appended are the
    /// translated labels set by changeLanguageBalloon.
    /// </summary>
    private static readonly string sCounterChallengeText = "UI_CounterChallengeText";
    private static readonly string sCounterChallengeIcon = "UI_CounterChallengeIcon";
    private static readonly string sCounterSurpriseText = "UI_CounterSurpriseText";
    private static readonly string sCounterSurpriseIcon = "UI_CounterSurpriseIcon";

    private static readonly string sButtonNext = "UI_ButtonNextLevel";
    private static readonly string sButtonPrev = "UI_ButtonPreviousLevel";
    private static readonly string sButtonChallenge = "UI_ButtonChallenge";
    private static readonly string sButtonChallengeFrame = "UI_ButtonChallengeFrame";
	private static readonly string sButtonChallengeCustom = "UI_CustomAvatar";
    private static readonly string sBgBalloonChallenge = "UI_BgBalloonChallenge";
	
    private static readonly string sSideMenuObject = "UI_SideMenu";

    /// <summary>
    /// Each dialog object carries a DialogController, and its first DialogScreen supplies the voice
    /// used when a dialog is skipped.
    /// </summary>
    private static readonly string sDialogNarration = "Dialog_Narration";
    private static readonly string sDialogChallengeBasicStart = "Dialog_ChallengeBasicStart";
    private static readonly string sDialogChallengeAdvancedStart = "Dialog_ChallengeAdvancedStart";
    private static readonly string sDialogChallengeCompletedSuccess = "Dialog_ChallengeCompleted";
    private static readonly string sDialogChallengeCompletedFailure = "Dialog_ChallengeFailed";
    private static readonly string sDialogSurpriseFound = "Dialog_SurpriseFound";

    /// <summary>
    /// Fade durations in seconds. FadeAvatar scales the default by 0.75 for the frame fade-in and
    /// by 1.5 for its fade-out.
    /// </summary>
    private static readonly float NAVIGATION_CONTROLS_FADE_DURATION = 0.75f;
    private static readonly float DEFAULT_FADE_DURATION = 0.75f;

    /// <summary>
    /// Seconds. The first balloon appears after delayStartBalloon (10 when the inspector leaves it
    /// at 0), repeats every 40, and each one hides 3 seconds after its fade-in completes.
    /// </summary>
    private static readonly float DELAY_START_BALLOON_DEFAULT = 10;
    private static readonly float DELAY_REPEAT_BALLOON = 40;
    private static readonly float DELAY_HIDE_BALLOON = 3;

    /// <summary>
    /// Balloon prompt in each language, chosen by changeLanguageBalloon.
    /// </summary>
    private static readonly string CHALLENGE_MSG_SPA = "¿Te atreves con un reto?";
    private static readonly string CHALLENGE_MSG_ENG = "Are you up for a challenge?";
    private static readonly string CHALLENGE_MSG_FRE = "Oses-tu un défi?";
    private static readonly string CHALLENGE_MSG_CAT = "T'atreveixes amb un repte?";

    /// <summary>
    /// Counter labels, also chosen by changeLanguageBalloon.
    /// </summary>
    private static readonly string CHALLENGES_TXT_SPA = "RETOS";
    private static readonly string CHALLENGES_TXT_ENG = "CHALLENGES";
    private static readonly string CHALLENGES_TXT_FRE = "DÉFIS";
    private static readonly string CHALLENGES_TXT_CAT = "REPTES";
    private static readonly string SURPRISES_TXT_SPA = "SORPRESAS";
    private static readonly string SURPRISES_TXT_ENG = "SURPRISES";
    private static readonly string SURPRISES_TXT_FRE = "SURPRISES";
    private static readonly string SURPRISES_TXT_CAT = "SORPRESES";

    /// <summary>
    /// Length in seconds of the counter pulse played by UpdateScores.
    /// </summary>
    private static readonly float UPDATE_TIME = 0.75f;

    /// <summary>
    /// How far, in characters, SetTextFormatting looks behind or ahead of the width limit for a
    /// break.
    /// </summary>
    private static readonly int MAX_LOOKFOR = 8;
    /// <summary>
    /// Whitespace breaks (break1) are tried before punctuation breaks (break2).
    /// </summary>
    private static readonly char[] break1 = new char[2] { ' ', '\t' };
    private static readonly char[] break2 = new char[2] { '.', ',' };

    
    // members
    protected SCTaleManager manager;

    public Texture2D DrawingSheet;

	public SCTaleSheetController.Sheet PreviousSheet;
	public SCTaleSheetController.Sheet CurrentSheet;
	/// <summary>
	/// One entry loads that sheet when Next is tapped, and null or empty loads the ending. With
	/// more entries, Next only starts navigation and calls OnNavigationNextStarted; nothing is
	/// loaded here.
	/// </summary>
	public SCTaleSheetController.Sheet[] NextSheet;

    /// <summary>
    /// Prefab instantiated in Awake. Its children carry the names that bootstrapUI looks up.
    /// </summary>
    public Transform UI_Elements;    
    /// <summary>
    /// Enabled, disabled and optionally reset as a group by SetEnabledObjects.
    /// </summary>
    public PlayMakerFSM[] objsFSM;
    public Uni2DSprite[] simpleAnims;
    public PlayMakerFSM SurpriseFSM;
    
    private GameObject mCounterChallengesText;
    private GameObject mCounterSurprisesText;
    private SCFade mBalloonFade;
    private GameObject mTextBalloon;
    /// <summary>
    /// Direction for the next ShowBalloon call: true fades the balloon in, false fades it out.
    /// </summary>
    private bool mShowBalloon;
    /// <summary>
    /// Set once the challenge button is tapped. After that, FadeAvatar no longer schedules the
    /// balloon.
    /// </summary>
    private bool mIsBalloonShowed;
    /// <summary>
    /// Inspector delay before the first balloon. Zero is replaced by DELAY_START_BALLOON_DEFAULT in
    /// bootstrapUI.
    /// </summary>
    public float delayStartBalloon;
    protected string mLevelNameToLoad;
    private SCFade mChallengeFrame;
    private PlayMakerFSM mChallengeFsm;
    private GUITexture mPrevLevelButton;
    private GUITexture mNextLevelButton;
    private AudioSource[] mAudioSources;
    private SCFade mCustomAvatarFade;
    private GUITexture mIconSurprise;
    private GUITexture mIconChallenge;
    private GUIText mCounterSurprise;
    private GUIText mCounterChallenge;
    /// <summary>
    /// The playing dialog, the screen taken from DialogUI.screen, and whether that screen's start
    /// hook has fired. Together they make each screen's start and finish hooks fire once each.
    /// </summary>
    private DialogController mCurrDialog;
    private DialogScreen mCurrDialogScreen;
    private bool mCurrDialogBroadcasted;
    protected DialogController DialogNarration;
    protected DialogController DialogChallengeStartedBasic;
    protected DialogController DialogChallengeStartedAdvanced;
    protected DialogController DialogChallengeCompletedSuccess;
    protected DialogController DialogChallengeCompletedFailure;
    protected DialogController DialogSurpriseFound;
    private SCScoreAnimator mAnimatorSurprise;
    private SCScoreAnimator mAnimatorChallenge;

    /// <summary>
    /// UpdateState compares these two: a difference runs the entry action for mCurrState, and
    /// equality runs the per-frame polling for it.
    /// </summary>
    protected SCTaleSheetController.State mCurrState;
    protected SCTaleSheetController.State mPrevState;
    protected SCTaleSheetController.Challenge mChallenge;

    //Feedback
    protected PannelMessage pannel;
    protected FeedbackMessage feedback;
    
    protected FeedbackItem rightFeedback;
    protected FeedbackItem wrongFeedback;
    




    /// <summary>
    /// Set from manager.Difficulty in bootstrapUI. This value, not mChallenge, picks the start
    /// dialog and is passed to the challenge hooks.
    /// </summary>
    private SCTaleSheetController.Challenge mSheetChallenge;
    private SCTaleSheetController.ChallengeResult mChallengeResult;
    /// <summary>
    /// Whether navigation taps are accepted. It is updated even when the buttons lack SCFade, and
    /// UpdateNavigationState checks it.
    /// </summary>
    private bool mCurrentNavigationControlsEnabledState;
    private bool mPreviousNavigationControlsEnabledState;
    /// <summary>
    /// Pulse control for the counters: RefreshCounters sets the mUpdate flags when a text changes,
    /// and UpdateScores advances the timers until UPDATE_TIME.
    /// </summary>
    private bool mScoreSurpriseValueChanged;
    private bool mScoreChallengeValueChanged;
    private float mSurpriseTime;
    private float mChallengeTime;
    private bool mUpdateScoreSurprise;
    private bool mUpdateScoreChallenge;
    /// <summary>
    /// Set on a failed challenge, so that once the end dialog closes the challenge is reset instead
    /// of playing the score animation.
    /// </summary>
    private bool mResetInternalPending;


    /// <summary>
    /// Called at the end of Awake, after UI_Elements is instantiated but before Start has looked up
    /// any UI object.
    /// </summary>
    protected abstract void OnAwake();
    protected abstract void OnNarrationStarted();
    protected abstract void OnNarrationDialogStarted(int dialogId);
    protected abstract void OnNarrationDialogFinished(int dialogId);
    protected abstract void OnFreeForAllStarted();
    protected abstract void OnSurpriseStarted();
    protected abstract void OnSurpriseDialogStarted(int dialogId);
    protected abstract void OnSurpriseDialogFinished(int dialogId);
    /// <summary>
    /// World point where the surprise score animation starts; it travels to the surprise counter
    /// icon.
    /// </summary>
    protected abstract Vector3 GetSurpriseWorldPosition();
    /// <summary>
    /// World point where the challenge score animation starts after a success.
    /// </summary>
    protected abstract Vector3 GetChallengeWorldPosition(SCTaleSheetController.Challenge challenge);
    protected abstract void OnChallengeStarted();
    protected abstract void OnChallengeBeginDialogStarted(int dialogId);
    protected abstract void OnChallengeBeginDialogFinished(int dialogId);
    protected abstract void OnChallengeCompleted(SCTaleSheetController.ChallengeResult result);
    /// <summary>
    /// Called when a challenge starts and again when a failed one is reset.
    /// </summary>
    protected abstract void ResetChallengeState(SCTaleSheetController.Challenge challenge);
    /// <summary>
    /// Checked on ChallengeStarted and on ChallengeBeginDialogFinished. False skips the start
    /// dialog and leaves navigation as it was during the challenge.
    /// </summary>
    protected abstract bool IsChallengeDialogUsed(SCTaleSheetController.Challenge challenge);
    protected abstract void OnChallengeEndDialogStarted(int dialogId);
    protected abstract void OnChallengeEndDialogFinished(int dialogId);
    protected abstract void OnNavigationStarted();



    void Awake()
    {
        // The feedback panel is found by name. When absent, pannel stays null.
        GameObject pannelGo = GameObject.Find("pannel");

        if (pannelGo != null)
        {
            pannel = pannelGo.GetComponent<PannelMessage>();
        }

        manager = SCTaleManager.Instance;
        feedback = SCTaleManager.Feedback;
        // Set before any dialog plays, so every DialogController shows text in the manager's
        // language.
        DialogLocalization.language = manager.GetLanguageStringForDialog();

        // With music on, the persistent tale music takes the volume its SLTaleMusic component
        // gives for sheets.
        if (manager.Music == SCTaleManager.MusicMode.MusicOn)
        {
            GameObject taleMusic = GameObject.Find("UI_TaleMusic");            
            taleMusic.GetComponent<AudioSource>().volume = taleMusic.GetComponent<SLTaleMusic>().sheetVolume;
        }

        // Instantiating in Awake places the UI objects in the scene before Start's bootstrapUI
        // searches for them by name.
        Instantiate(UI_Elements);
        this.OnAwake();
    }

    protected virtual void OnStart()
    {
    }

    /// <summary>
    /// Sprite animations always follow the flag. The FSMs follow it unless the reading mode forbids
    /// interaction, and with reset each FSM is restarted before its flag is set.
    /// </summary>
    protected virtual void SetEnabledObjects(bool enabled, bool reset = false)
    {
        foreach (Uni2DSprite sprite in simpleAnims)
        {
            if (enabled)
                sprite.spriteAnimation.Play();
            else
                sprite.spriteAnimation.Pause();
        }

        // In the two modes without interaction, enabling returns after the sprites, so SurpriseFSM
        // and objsFSM are never switched on; disabling still reaches them.
        if (this.manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOnWithoutInteraction ||
            this.manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOffWithoutInteraction)
        {
            if (enabled)
                return;
        }

        SurpriseFSM.enabled = enabled;
        
        foreach (PlayMakerFSM fsm in objsFSM)
        {
            if (reset)
                ResetFsm(fsm);

            fsm.enabled = enabled;
        }
    }

    protected virtual bool IsInitAnimFinished()
    {
        return true;
    }

    /// <summary>
    /// Target of the InvokeRepeating set up in FadeAvatar. Each repeat fades the balloon in again.
    /// </summary>
    protected void StartShowBalloon()
    {
        mShowBalloon = true;
        ShowBalloon();
    }

    /// <summary>
    /// The fade direction comes from mShowBalloon. The text renderer is switched at once, while the
    /// background fades over DEFAULT_FADE_DURATION.
    /// </summary>
    protected void ShowBalloon()
    {
        if (mShowBalloon)
        {
            mBalloonFade.StartFadeIn(SCTaleSheetController.DEFAULT_FADE_DURATION);
            mTextBalloon.renderer.enabled = mShowBalloon;
      
        }
        else
        {
            mBalloonFade.StartFadeOut(SCTaleSheetController.DEFAULT_FADE_DURATION);
            mTextBalloon.renderer.enabled = mShowBalloon;
        }
    }

    /// <summary>
    /// Listener for the balloon fade's completeFadeIn event, added in bootstrapUI. Clearing
    /// mShowBalloon first makes the delayed ShowBalloon fade the balloon out 3 seconds later.
    /// </summary>
    private void finishedBalloonFadeIn()
    {
        mShowBalloon = false;
        Invoke("ShowBalloon", DELAY_HIDE_BALLOON);
    }

    /// <summary>
    /// Localizes the balloon and both counter labels. Chinese shares the Spanish texts, and any
    /// language not listed falls to English.
    /// </summary>
    private void changeLanguageBalloon()
    {
        TextMesh text = mTextBalloon.GetComponent<TextMesh>();

        switch (this.manager.GetLanguage())
        {
            case SCTaleManager.Language.English:
            default:
                text.text = CHALLENGE_MSG_ENG;
                mCounterChallengesText.GetComponent<GUIText>().text = CHALLENGES_TXT_ENG;
                mCounterSurprisesText.GetComponent<GUIText>().text = SURPRISES_TXT_ENG;
                break;
            case SCTaleManager.Language.French:
                text.text = CHALLENGE_MSG_FRE;
                mCounterChallengesText.GetComponent<GUIText>().text = CHALLENGES_TXT_FRE;
                mCounterSurprisesText.GetComponent<GUIText>().text = SURPRISES_TXT_FRE;
                break;
            case SCTaleManager.Language.Catalan:
                text.text = CHALLENGE_MSG_CAT;
                mCounterChallengesText.GetComponent<GUIText>().text = CHALLENGES_TXT_CAT;
                mCounterSurprisesText.GetComponent<GUIText>().text = SURPRISES_TXT_CAT;
                break;
            case SCTaleManager.Language.Chinese:
            case SCTaleManager.Language.Spanish:
                text.text = CHALLENGE_MSG_SPA;
                mCounterChallengesText.GetComponent<GUIText>().text = CHALLENGES_TXT_SPA;
                mCounterSurprisesText.GetComponent<GUIText>().text = SURPRISES_TXT_SPA;
                break;
        }      
    }   

    /// <summary>
    /// Index handed to the feedback lookups: Spanish 0, English 1, Catalan 2, French 3. Any other
    /// language falls to 1 through default.
    /// </summary>
    private int getLanguageNum(){
        int languageNum;
        switch (this.manager.GetLanguage())
        {
            case SCTaleManager.Language.English:
            default:
                languageNum = 1;
                break;
            case SCTaleManager.Language.Catalan:
                languageNum = 2;
                break;
            case SCTaleManager.Language.French:
                languageNum = 3;
                break;
        
            case SCTaleManager.Language.Spanish:
                languageNum = 0;
            break;
        }
        return languageNum;
    }


    /// <summary>
    /// Caches every scene UI object the sheet uses. It must run before navigation fades, label
    /// localization or counter refresh, all of which read these fields.
    /// </summary>
    private void bootstrapUI()
    {
        this.mPrevLevelButton = GameObject.Find(sButtonPrev).GetComponent<GUITexture>();
        this.mNextLevelButton = GameObject.Find(sButtonNext).GetComponent<GUITexture>();
        this.mChallengeFsm = GameObject.Find(sButtonChallenge).GetComponent<PlayMakerFSM>();
        this.mCounterChallengesText = GameObject.Find(sCounterChallengeText + "01");
        this.mCounterSurprisesText = GameObject.Find(sCounterSurpriseText + "01");

        this.mBalloonFade = GameObject.Find(sBgBalloonChallenge).GetComponent<SCFade>();
        this.mTextBalloon = GameObject.Find(sBgBalloonChallenge + "/Text");
        // The balloon text starts hidden, and the balloon counts as not yet shown.
        this.mTextBalloon.renderer.enabled = this.mIsBalloonShowed = false;

        // The challenge button cannot be tapped during narration; FadeAvatar(true) turns its
        // collider on afterwards.
        this.mChallengeFsm.collider.enabled = false;

        GameObject challengeFrame = GameObject.Find(sButtonChallengeFrame);
        this.mChallengeFrame = challengeFrame.GetComponent<SCFade>();

        // Unity's bool test on a component: a missing SCFade is added, so the frame always has
        // something to fade.
        if(!this.mChallengeFrame)
            this.mChallengeFrame = challengeFrame.AddComponent<SCFade>();

        // The custom avatar fade is only looked up when a photo is used. FadeAvatar touches
        // mCustomAvatarFade only in that case.
        if (this.manager.CustomAvatarPhoto)
            this.mCustomAvatarFade = GameObject.Find(sButtonChallengeCustom).GetComponent<SCFade>();

        this.mCounterSurprise = GameObject.Find(sCounterSurpriseText).guiText;
        this.mCounterChallenge = GameObject.Find(sCounterChallengeText).guiText;
        this.mSheetChallenge = this.manager.Difficulty == SCTaleManager.DifficultyLevel.Basic ? Challenge.Basic : Challenge.Advanced;
        this.mIconSurprise = GameObject.Find(sCounterSurpriseIcon).guiTexture;
        GameObject surpriseFound = GameObject.Find(sSurpriseFound);
        this.mAnimatorSurprise = surpriseFound.GetComponent<SCScoreAnimator>();
        this.mAnimatorSurprise.TaleController = this;
        this.mAnimatorSurprise.ScoreType = SCScoreAnimator.Type.Surprise;
        // The surprise counter's scene font size becomes the base that the pulse returns to.
        mDefaultFontSize = this.mCounterSurprise.fontSize;

        this.mIconChallenge = GameObject.Find(sCounterChallengeIcon).guiTexture;
        GameObject challengeFound = GameObject.Find(sChallengeFound);
        this.mAnimatorChallenge = challengeFound.GetComponent<SCScoreAnimator>();
        this.mAnimatorChallenge.TaleController = this;
        this.mAnimatorChallenge.ScoreType = SCScoreAnimator.Type.Challenge;

        this.DialogNarration = GameObject.Find(sDialogNarration).GetComponent<DialogController>();
        this.DialogChallengeStartedBasic = GameObject.Find(sDialogChallengeBasicStart).GetComponent<DialogController>();
        this.DialogChallengeStartedAdvanced = GameObject.Find(sDialogChallengeAdvancedStart).GetComponent<DialogController>();
        this.DialogChallengeCompletedSuccess = GameObject.Find(sDialogChallengeCompletedSuccess).GetComponent<DialogController>();
        this.DialogChallengeCompletedFailure = GameObject.Find(sDialogChallengeCompletedFailure).GetComponent<DialogController>();
        this.DialogSurpriseFound = GameObject.Find(sDialogSurpriseFound).GetComponent<DialogController>();

        // Ballon Delegate
        mBalloonFade.addEventListener("completeFadeIn", new EventHandlerFunction(this.finishedBalloonFadeIn));
        // An inspector value of 0 means "use the default" of 10 seconds.
        if (delayStartBalloon == 0)
            delayStartBalloon = DELAY_START_BALLOON_DEFAULT;
    }

    /// <summary>
    /// Tells the manager which scene counts as previous: the PreviousSheet entry of
    /// LevelReadSheets, or the read menu when PreviousSheet is Invalid.
    /// </summary>
    private void bootstrapNavigation()
    {

		 if (this.PreviousSheet != Sheet.Invalid)
                this.manager.PreviousSheetName = this.manager.Descriptor.LevelReadSheets[(int)this.PreviousSheet];
            else
                this.manager.PreviousSheetName = this.manager.Descriptor.LevelReadMenu;

    }

    /// <summary>
    /// Adds one AudioSource per channel to this object. They are non-looping, at full volume, and
    /// silent until a clip is assigned and played.
    /// </summary>
    private void bootstrapAudio()
    {
        mAudioSources = new AudioSource[AUDIO_CHANNELS];

        for (int i = 0; i < AUDIO_CHANNELS; ++i)
        {
            mAudioSources[i] = this.gameObject.AddComponent<AudioSource>();
            mAudioSources[i].audio.loop = false;
            mAudioSources[i].audio.volume = 1;
            mAudioSources[i].audio.playOnAwake = false;
        }
    }

    /// <summary>
    /// Loads an effect clip from Resources by fixed path. Any value outside the four effects
    /// returns null.
    /// </summary>
    protected AudioClip GetAudioClipEffect(SCTaleSheetController.SoundEffect effect)
    {
        switch (effect)
        {
            case SCTaleSheetController.SoundEffect.ChallengeCompleted:
                return (AudioClip)Resources.Load("sounds/fx_challenge_completed");
            case SCTaleSheetController.SoundEffect.ChallengeFailed:
                return (AudioClip)Resources.Load("sounds/fx_challenge_failed");
            case SCTaleSheetController.SoundEffect.SurpriseFound:
                return (AudioClip)Resources.Load("sounds/fx_surprise_found");
            case SCTaleSheetController.SoundEffect.MagicWand:
                return (AudioClip)Resources.Load("sounds/fx_magic_wand");
            default:
                return null;
        }
    }

    protected string GetDialogText(DialogScreen screen)
    {
        return screen.screen.dialogText;
    }

    /// <summary>
    /// The voice of a narration screen: the recording of this sheet's screen when the recorded
    /// voices are chosen and one was saved, else the screen's own clip.
    /// </summary>
    protected AudioClip GetDialogAudioClip(DialogScreen screen)
    {
        // The recording is keyed by the 1-based sheet number and the screen's dialog id.
        string recording = manager.GetDialogAudioFilename((int)this.CurrentSheet + 1, screen.dialogID, true);
        if (manager.PlayCustomAudio && SavWav.Exists(recording))
            return SavWav.Load(recording);
        return GetAudioClipVoice(screen);
    }
    protected AudioClip GetAudioClipVoice(DialogScreen screen)
    {
        return (AudioClip)Resources.Load(screen.screen.soundToLoad);
    }

    /// <summary>
    /// Feedback messages for the given language index from getLanguageNum, passed to the panel in
    /// SetChallengeCompleted.
    /// </summary>
    protected FeedbackItem[] RightFeedBack(int lang)
    {
        return feedback.MessagesSuccessFeedback(lang);
    }
    protected FeedbackItem[] WrongFeedBack(int lang)
    {
        return feedback.MessagesFailedFeedback(lang);
    }

    /// <summary>
    /// The order matters: UI lookups, navigation target and audio sources come first, then the
    /// state starts at NarrationStarted, and only then are controls, labels and counters touched.
    /// </summary>
    void Start()
  {

        // Timed analytics event per sheet, such as "Sheet01_Reading". It ends on navigation or
        // pause and restarts on resume.
        FlurryAnalytics.Instance().LogTimedEvent("Sheet" + ((int)this.CurrentSheet + 1).ToString("00") + "_Reading");

	 bootstrapUI();
	 bootstrapNavigation();
	 bootstrapAudio();

	    this.mChallenge = SCTaleSheetController.Challenge.Invalid;
        this.mChallengeResult = SCTaleSheetController.ChallengeResult.Invalid;
        this.mPrevState = SCTaleSheetController.State.Invalid;
        this.mCurrState = SCTaleSheetController.State.NarrationStarted;
        // Registers this sheet with the manager. LoadLevel and its siblings clear it with null
        // before leaving.
        this.manager.SetCurrentSheetController(this);
        this.manager.ResetNavigationFlags();
        // Navigation buttons fade out at start and come back when narration ends.
        SetNavigationControlsEnabled(false);
        changeLanguageBalloon();
        RefreshCounters();
        // Hook for subclasses, called after every UI field is cached.
        this.OnBootstrapCompleted();
        DialogUI.dui.SetLocalizedSkin((int)SCTaleManager.font);

        this.OnStart();
    
  }

  protected virtual void OnBootstrapCompleted()
  {
  }

  /// <summary>
  /// Records the previous flag, then fades both navigation buttons. If either button lacks SCFade,
  /// the flag still changes but nothing fades.
  /// </summary>
  protected void SetNavigationControlsEnabled(bool controlsEnabled)
  {
    if (DEBUG)
      Debug.Log("Navigation controls " + controlsEnabled);

    mPreviousNavigationControlsEnabledState = mCurrentNavigationControlsEnabledState;
    mCurrentNavigationControlsEnabledState = controlsEnabled;
    SCFade prevFade = mPrevLevelButton.gameObject.GetComponent<SCFade>();
    SCFade nextFade = mNextLevelButton.gameObject.GetComponent<SCFade>();

    if (prevFade == null || nextFade == null)
      return;
    
    if (controlsEnabled)
    {
      prevFade.StartFadeIn(NAVIGATION_CONTROLS_FADE_DURATION);
      nextFade.StartFadeIn(NAVIGATION_CONTROLS_FADE_DURATION);
    }
    else
    {
      prevFade.StartFadeOut(NAVIGATION_CONTROLS_FADE_DURATION);
      nextFade.StartFadeOut(NAVIGATION_CONTROLS_FADE_DURATION);
    }
  }

  /// <summary>
  /// Hit-tests a release position against Next, then Previous. A hit ends the reading event, plays
  /// the click, enters NavigationStarted and loads the target scene at once.
  /// </summary>
  private void InteractiveControl(Vector3 position)
  {
    if (mNextLevelButton != null && mNextLevelButton.HitTest(position))
    {
       FlurryAnalytics.Instance().EndTimedEvent("Sheet" + ((int)this.CurrentSheet + 1).ToString("00") + "_Reading");
      manager.PlayButtonClickSound();
      mCurrState = SCTaleSheetController.State.NavigationStarted;
      OnNavigationNextStarted();
      // Exactly one next sheet loads that sheet, and none loads the ending. Other counts load
      // nothing here.
      if (this.NextSheet != null && NextSheet.Length == 1)
      {
          LoadLevel(this.NextSheet[0]);
      }
      else if (this.NextSheet == null || NextSheet.Length==0)
      {
           LoadLevelEnding();
      }
    }
    else if (mPrevLevelButton != null && mPrevLevelButton.HitTest(position))
    {
      FlurryAnalytics.Instance().EndTimedEvent("Sheet" + ((int)this.CurrentSheet + 1).ToString("00") + "_Reading");
      manager.PlayButtonClickSound();
      mCurrState = SCTaleSheetController.State.NavigationStarted;
      OnNavigationPrevStarted();
      
      // Previous goes to PreviousSheet, or to the menu when it is Invalid.
      if (this.PreviousSheet != Sheet.Invalid)
      {
          LoadLevel(this.PreviousSheet);
      }
      else
      {
          LoadLevelMenu();
      }
      
    }
  }

  /// <summary>
  /// First locks the state into navigation once it has begun. Then, outside navigation and with
  /// controls enabled, it passes a finished tap or mouse release to InteractiveControl.
  /// </summary>
  private void UpdateNavigationState()
  {
    // After NavigationStarted, any other state is forced back to NavigationStarted. After
    // NavigationInProgress, the state is held there, so no later change leaves navigation.
    switch (mPrevState)
    {
      case SCTaleSheetController.State.NavigationStarted:
        switch (mCurrState)
        {
          case SCTaleSheetController.State.NavigationInProgress:
            break;
          default:
            mCurrState = SCTaleSheetController.State.NavigationStarted;
            break;
        }
        break;
      case SCTaleSheetController.State.NavigationInProgress:
        if (mCurrState == SCTaleSheetController.State.NavigationInProgress)
          break;
        mCurrState = SCTaleSheetController.State.NavigationInProgress;
        break;
    }

    switch (mCurrState)
    {
      case SCTaleSheetController.State.NavigationStarted:
        break;
      case SCTaleSheetController.State.NavigationInProgress:
        break;
      default:
        // Input is ignored while the navigation controls are disabled.
        if (this.manager == null || !this.mCurrentNavigationControlsEnabledState)
          break;
        
        // On touch devices only the first touch counts, and only when it ends. The mouse is never
        // read on a touch device.
        if (this.manager.IsTouchDevice && Input.touchCount > 0)
        {
          Touch touch = Input.touches[0];
          if (touch.phase != TouchPhase.Ended)
            break;

                InteractiveControl((Vector3) touch.position);
          
          break;
        }
        
        // Off touch devices, a release of the left mouse button acts as a tap.
        if (this.manager.IsTouchDevice || !Input.GetMouseButtonUp(0))
          break;
        
        InteractiveControl(Input.mousePosition);
        break;
    }
  }

  /// <summary>
  /// Escape quits the application before any state work.
  /// </summary>
  protected virtual void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
        Application.Quit();

    // Navigation input runs first, so a tap that sets NavigationStarted gets its entry action from
    // UpdateState in the same frame.
    UpdateNavigationState();
    UpdateState();
    UpdateScores();
  }

  /// <summary>
  /// When mCurrState differs from mPrevState, the entry action for the new state runs and may move
  /// it on. Otherwise the current state is polled, mostly waiting on DialogUI.currStatus.
  /// </summary>
  private void UpdateState()
  {
    if (mCurrState != mPrevState)
    {
      switch (mCurrState)
      {
        case SCTaleSheetController.State.NavigationStarted:
          SetNavigationControlsEnabled(false);
          OnNavigationStarted();
          mCurrState = SCTaleSheetController.State.NavigationInProgress;
          break;
        case SCTaleSheetController.State.NavigationInProgress:
          SetNavigationControlsEnabled(false);
          break;
        // Not recorded as previous (see below), so this entry is retried each frame until the
        // initial animation reports finished.
        case SCTaleSheetController.State.NarrationStarted:
          if (IsInitAnimFinished())
          {
                SetNavigationControlsEnabled(false);
                this.OnNarrationStarted();
                mCurrDialog = DialogNarration;
                mCurrDialog.Play();
                mCurrState = SCTaleSheetController.State.NarrationDialogStarted;
          }
          break;
        case SCTaleSheetController.State.FreeForAllStarted:
          // Navigation comes back only when free play follows narration. After a surprise or a
          // challenge, mPrevState holds a different state, so the controls stay as they are.
          if (mPrevState == SCTaleSheetController.State.NarrationDialogFinished)
                SetNavigationControlsEnabled(true);
          OnFreeForAllStarted();
          mCurrState = SCTaleSheetController.State.FreeForAllInProgress;
          break;
        case SCTaleSheetController.State.SurpriseStarted:
          OnSurpriseStarted();
          // Without the dialog, the voice of the surprise dialog's first screen and the surprise
          // effect play together on their two channels.
          if (ShowDialogForSurpriseFound)
          {
                mCurrDialog = DialogSurpriseFound;
                mCurrDialog.Play();
                mCurrState = SCTaleSheetController.State.SurpriseDialogStarted;
          }else
          {
              mAudioSources[AUDIO_CH_VOICE].clip = GetAudioClipVoice(DialogSurpriseFound.gameObject.GetComponent<DialogScreen>());
              mAudioSources[AUDIO_CH_FX].clip = GetAudioClipEffect(SoundEffect.SurpriseFound);
              mAudioSources[AUDIO_CH_VOICE].Play();
              mAudioSources[AUDIO_CH_FX].Play();
              mCurrState = SCTaleSheetController.State.SurpriseDialogFinished;
          }
          break;
        case SCTaleSheetController.State.ChallengeStarted:
          // Navigation is disabled only when a start dialog will play.
          // ChallengeBeginDialogFinished turns it back on.
          if (IsChallengeDialogUsed(mSheetChallenge))
                SetNavigationControlsEnabled(false);
          
ResetChallengeState(mSheetChallenge);
          OnChallengeStarted();
          
          if (IsChallengeDialogUsed(mSheetChallenge)){
            mCurrDialog = mSheetChallenge == SCTaleSheetController.Challenge.Basic ? DialogChallengeStartedBasic : DialogChallengeStartedAdvanced;
            mCurrDialog.Play();
            mCurrState = SCTaleSheetController.State.ChallengeBeginDialogStarted;
          }
          else
          {
            // Without a start dialog, the dialog UI is marked inactive and the begin-finished hook
            // runs at once with id 0.
            DialogUI.currStatus = DUISTATUS.INACTIVE;
            mCurrState = SCTaleSheetController.State.ChallengeInProgress;
            OnChallengeBeginDialogFinished(0);
          }
          break;
        // Reached by polling once the start dialog's last screen ends. It moves on to
        // ChallengeInProgress.
        case SCTaleSheetController.State.ChallengeBeginDialogFinished:
          mCurrState = SCTaleSheetController.State.ChallengeInProgress;
          if (IsChallengeDialogUsed(mSheetChallenge))
                SetNavigationControlsEnabled(true);
          break;

        // Failure marks a pending reset and picks the failure dialog and effect. Success disables
        // the challenge button's FSM and picks the success pair.
        case SCTaleSheetController.State.ChallengeCompleted:
          if (mChallengeResult == SCTaleSheetController.ChallengeResult.Failure)
          {
            
            mResetInternalPending = true;
            mCurrDialog = DialogChallengeCompletedFailure;
            mAudioSources[AUDIO_CH_FX].clip = GetAudioClipEffect(SCTaleSheetController.SoundEffect.ChallengeFailed);
          }
          else
          {
            mChallengeFsm.enabled = false;
            mCurrDialog = DialogChallengeCompletedSuccess;
            mAudioSources[AUDIO_CH_FX].clip = GetAudioClipEffect(SCTaleSheetController.SoundEffect.ChallengeCompleted);
          }


          if (ShowDialogForChallengeCompleted)
          {
            mCurrState = SCTaleSheetController.State.ChallengeEndDialogStarted;
            mCurrDialog.Play();
          }else
          {
              // Without the end dialog, the voice of the result dialog's first screen and the
              // effect play directly.
              mAudioSources[AUDIO_CH_VOICE].clip = GetAudioClipVoice(mCurrDialog.gameObject.GetComponent<DialogScreen>());
              mCurrState = SCTaleSheetController.State.ChallengeEndDialogFinished;
              mAudioSources[AUDIO_CH_VOICE].Play();
              mAudioSources[AUDIO_CH_FX].Play();
          }
          break;
      }


      // NarrationStarted is never recorded as previous, which keeps its entry action retrying.
      if (mCurrState != SCTaleSheetController.State.NarrationStarted)
      {
          mPrevState = mCurrState;
          Debug.Log("Changed state: " + mCurrState);
      }
    }
    else
    {
      switch (mCurrState)
      {
        // Steady narration: the first frame takes DialogUI.screen. When the UI is READY the start
        // hook fires once, and when it reports FINISHED or ON_REQUEST the finish hook fires and
        // the screen is cleared, so the next screen is taken on the next frame.
        case SCTaleSheetController.State.NarrationDialogStarted:
          if (mCurrDialogScreen == null)
          {
            mCurrDialogBroadcasted = false;
            mCurrDialogScreen = DialogUI.screen;
          }
          if (!mCurrDialogBroadcasted && DialogUI.currStatus == DUISTATUS.READY)
          {
            mCurrDialogBroadcasted = true;
            // Without narration the screen's voice is not played: the text waits for a tap.
            if (manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOff
                || manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOffWithoutInteraction)
                DialogUI.dui.audio.Stop();
            else if (manager.PlayCustomAudio)
            {
                // The recording, or the screen's own clip if none exists, replaces what the dialog
                // UI plays.
                DialogUI.dui.audio.clip = GetDialogAudioClip(mCurrDialogScreen);
                DialogUI.dui.audio.Play();
            }
            OnNarrationDialogStarted(mCurrDialogScreen.dialogID);

          }
          else if (mCurrDialogBroadcasted)
          {
            if (DialogUI.currStatus == DUISTATUS.FINISHED ||
                DialogUI.currStatus == DUISTATUS.ON_REQUEST)
            {
              mCurrDialogBroadcasted = false;
              OnNarrationDialogFinished(mCurrDialogScreen.dialogID);

                  // The narration ends after the last screen (nextID 0) or when the dialog stops
                  // ON_REQUEST. Otherwise the next screen follows in this same state.
                  if (mCurrDialog.nextID == 0 || DialogUI.currStatus == DUISTATUS.ON_REQUEST)
                  {
                      mCurrState = SCTaleSheetController.State.NarrationDialogFinished;
                  }
              mCurrDialogScreen = null;


              }
          }
          break;
        // Waits for the dialog UI to go INACTIVE before free play begins.
        case SCTaleSheetController.State.NarrationDialogFinished:
          if (DialogUI.currStatus == DUISTATUS.INACTIVE)
          {
            mCurrDialogScreen = null;
            mCurrDialog = null;
            mCurrState = SCTaleSheetController.State.FreeForAllStarted;
            // The challenge avatar only appears in the two interactive reading modes.
            if (manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOn
                || manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOff)
                FadeAvatar(true); 
              
          }
          break;
        // Same screen-by-screen polling as narration, with the surprise hooks and no audio
        // override.
        case SCTaleSheetController.State.SurpriseDialogStarted:
          if (mCurrDialogScreen == null)
          {
            mCurrDialogBroadcasted = false;
            mCurrDialogScreen = DialogUI.screen;
          }
          if (!mCurrDialogBroadcasted && DialogUI.currStatus == DUISTATUS.READY)
          {
            mCurrDialogBroadcasted = true;
            OnSurpriseDialogStarted(mCurrDialogScreen.dialogID);
          }
          else if (mCurrDialogBroadcasted)
          {
            if (DialogUI.currStatus == DUISTATUS.FINISHED ||
                DialogUI.currStatus == DUISTATUS.ON_REQUEST)
            {
              mCurrDialogBroadcasted = false;
              OnSurpriseDialogFinished(mCurrDialogScreen.dialogID);

                  if (mCurrDialog.nextID == 0 || DialogUI.currStatus == DUISTATUS.ON_REQUEST)
                      mCurrState = SCTaleSheetController.State.SurpriseDialogFinished;
              mCurrDialogScreen = null;
              }
          }
          break;
        // Once the dialog UI is idle, the surprise score animation flies from the subclass's world
        // point to the surprise counter icon, and play resumes.
        case SCTaleSheetController.State.SurpriseDialogFinished:
          if (DialogUI.currStatus == DUISTATUS.INACTIVE)
          {
            mCurrDialogScreen = null;
            mCurrDialog = null;
            Vector3 surpriseWorldPosition = this.GetSurpriseWorldPosition();
            Vector3 animatorCounterPosition = this.GetAnimatorCounterPosition(this.mIconSurprise);
            this.mAnimatorSurprise.Execute(surpriseWorldPosition, animatorCounterPosition);
            
          mCurrState = SCTaleSheetController.State.FreeForAllStarted;
          }
          break;


        // Both in free play and during a challenge, the challenge button is polled for its
        // "touched" state.
        case SCTaleSheetController.State.FreeForAllInProgress:
        case SCTaleSheetController.State.ChallengeInProgress:
            if (mChallengeFsm.enabled && mChallengeFsm.ActiveStateName == "touched")
            {
                manager.PlayButtonClickSound();
                // Counts a challenge attempt per sheet along with the difficulty.
                FlurryAnalytics.Instance().LogEvent("Challenge" + ((int)this.CurrentSheet + 1).ToString("00") + "_Tried", new Dictionary<string, string>() { { "Difficulty", manager.Difficulty.ToString() } }, false);

                // Starting the challenge fades the avatar out and hides the balloon. Marking the
                // balloon as shown and cancelling the repeat stops any further prompts.
                SetChallengeStartedInternal();
                mShowBalloon = false;
                this.ShowBalloon();
                this.mIsBalloonShowed = true;
                this.CancelInvoke("StartShowBalloon");
            
            }
          
          break;
        // Same polling as narration, for the challenge start dialog.
        case SCTaleSheetController.State.ChallengeBeginDialogStarted:
          if (mCurrDialogScreen == null)
          {
            mCurrDialogBroadcasted = false;
            mCurrDialogScreen = DialogUI.screen;
          }
          if (!mCurrDialogBroadcasted && DialogUI.currStatus == DUISTATUS.READY)
          {
            mCurrDialogBroadcasted = true;
            OnChallengeBeginDialogStarted(mCurrDialogScreen.dialogID);
          }
          else if (mCurrDialogBroadcasted)
          {
            if (DialogUI.currStatus == DUISTATUS.FINISHED ||
                DialogUI.currStatus == DUISTATUS.ON_REQUEST)
            {
              mCurrDialogBroadcasted = false;
              OnChallengeBeginDialogFinished(mCurrDialogScreen.dialogID);

                  if (mCurrDialog.nextID == 0 || DialogUI.currStatus == DUISTATUS.ON_REQUEST)
                      mCurrState = SCTaleSheetController.State.ChallengeBeginDialogFinished;
              mCurrDialogScreen = null;
            }
          }
          break;
        // Same polling as narration, for the challenge end dialog.
        case SCTaleSheetController.State.ChallengeEndDialogStarted:
          if (mCurrDialogScreen == null)
          {
            mCurrDialogBroadcasted = false;
            mCurrDialogScreen = DialogUI.screen;
          }
          if (!mCurrDialogBroadcasted && DialogUI.currStatus == DUISTATUS.READY)
          {
            mCurrDialogBroadcasted = true;
            OnChallengeEndDialogStarted(mCurrDialogScreen.dialogID);
          }
          else if (mCurrDialogBroadcasted)
          {
            if (DialogUI.currStatus == DUISTATUS.FINISHED ||
                DialogUI.currStatus == DUISTATUS.ON_REQUEST)
            {
              mCurrDialogBroadcasted = false;
              OnChallengeEndDialogFinished(mCurrDialogScreen.dialogID);

                  if (mCurrDialog.nextID == 0 || DialogUI.currStatus == DUISTATUS.ON_REQUEST)
                      mCurrState = SCTaleSheetController.State.ChallengeEndDialogFinished;
              mCurrDialogScreen = null;
            }
          }
          break;
        // After the end dialog, free play resumes. A failure resets the challenge so it can be
        // tried again, and a success flies the score from the challenge point to its counter icon
        // if that animator is enabled.
        case SCTaleSheetController.State.ChallengeEndDialogFinished:
          if (DialogUI.currStatus == DUISTATUS.INACTIVE)
          {
            mCurrDialogScreen = null;
            mCurrDialog = null;
            mCurrState = SCTaleSheetController.State.FreeForAllStarted;
            if (mResetInternalPending)
            {
              mResetInternalPending = false;
              ResetChallengeStateInternal();
              
            }
            else
            {
              Vector3 challengeWorldPosition = this.GetChallengeWorldPosition(mSheetChallenge);
              Vector3 animatorCounterPosition = this.GetAnimatorCounterPosition(this.mIconChallenge);
              if (this.mAnimatorChallenge.enabled)
                this.mAnimatorChallenge.Execute(challengeWorldPosition, animatorCounterPosition);
            }
          }
          break;
      }
    }
  }

  /// <summary>
  /// Shows or hides the challenge avatar. With a custom photo, the photo fades instead of the
  /// button's own renderer. Hiding disables the button FSM and makes its next enable restart it.
  /// </summary>
  protected void FadeAvatar(bool fadeIn){

          if (manager.CustomAvatarPhoto)
          {
              if (mChallengeFsm.gameObject.renderer.enabled)
                  mChallengeFsm.gameObject.renderer.enabled = false;

              if (fadeIn)
              {
                  this.mCustomAvatarFade.StartFadeIn(SCTaleSheetController.DEFAULT_FADE_DURATION);
                  // The frame fades in faster than the avatar, at 0.5625 seconds, and out slower,
                  // at 1.125 seconds.
                  this.mChallengeFrame.StartFadeIn(SCTaleSheetController.DEFAULT_FADE_DURATION * 0.75f);
                  mChallengeFsm.collider.enabled = true;
                  mChallengeFsm.enabled = true;
              }
              else
              {
                  this.mCustomAvatarFade.StartFadeOut(SCTaleSheetController.DEFAULT_FADE_DURATION);
                  this.mChallengeFrame.StartFadeOut(SCTaleSheetController.DEFAULT_FADE_DURATION * 1.5f);
                  mChallengeFsm.enabled = false;
                  mChallengeFsm.Fsm.RestartOnEnable = true;
              }
          }
          else
          {
              if (fadeIn)
              {
                  this.mChallengeFsm.gameObject.GetComponent<SCFade>().StartFadeIn(SCTaleSheetController.DEFAULT_FADE_DURATION);
                  this.mChallengeFrame.StartFadeIn(SCTaleSheetController.DEFAULT_FADE_DURATION * 0.75f);
                  mChallengeFsm.collider.enabled = true;
                  mChallengeFsm.enabled = true;

                  if (!mIsBalloonShowed)
                  {
                      // The balloon prompt is scheduled only while the challenge has not been
                      // tapped yet.
                      InvokeRepeating("StartShowBalloon", delayStartBalloon, DELAY_REPEAT_BALLOON);
                  }

              }
              else
              {
                  this.CancelInvoke("StartShowBalloon");
                  this.mChallengeFsm.gameObject.GetComponent<SCFade>().StartFadeOut(SCTaleSheetController.DEFAULT_FADE_DURATION);
                  this.mChallengeFrame.StartFadeOut(SCTaleSheetController.DEFAULT_FADE_DURATION * 1.5f);
                  mChallengeFsm.enabled = false;
                  mChallengeFsm.Fsm.RestartOnEnable = true;
              }



              // The built-in avatar texture follows the player's gender: Avatar01 for female,
              // Avatar02 for male. Any other gender leaves the texture unchanged.
              if (manager.GetAvatarGender() == SCTaleManager.Gender.Female)
              {
                  mChallengeFsm.gameObject.renderer.material.mainTexture = manager.Avatar01;
              }
              else if (manager.GetAvatarGender() == SCTaleManager.Gender.Male)
              {

                  mChallengeFsm.gameObject.renderer.material.mainTexture = manager.Avatar02;
              }
          }
  }

  protected virtual void OnNavigationPrevStarted()
  {
  }

  protected virtual void OnNavigationNextStarted()
  {
  }

  protected virtual void ReleaseScene()
  {
  }

  /// <summary>
  /// Called when the side menu navigates. It hides the controls, stops the dialog at once, and lets
  /// UpdateState enter navigation.
  /// </summary>
  public void OnSideMenuNavigationStarted()
  {
    SetNavigationControlsEnabled(false);
    DialogUI.API_StopNow();
    mCurrState = SCTaleSheetController.State.NavigationStarted;

  }

  /// <summary>
  /// Releases the scene hook, tells the manager that navigation started, records the target as the
  /// previous sheet name, detaches this controller, and loads the sheet's scene.
  /// </summary>
  public void LoadLevel(SCTaleSheetController.Sheet level)
  {
    SetNavigationControlsEnabled(false);
    ReleaseScene();
    manager.BroadcastIngameNavigationStarted();
    manager.PreviousSheetName = manager.Descriptor.LevelReadSheets[(int) level];
    manager.SetCurrentSheetController(null);
    manager.LoadLevel(manager.Descriptor.LevelReadSheets[(int) level]);
  }

  /// <summary>
  /// Unlike LoadLevel, the menu and the ending record the current sheet as previous, and they skip
  /// ReleaseScene.
  /// </summary>
  public void LoadLevelMenu()
  {
    SetNavigationControlsEnabled(false);
    manager.BroadcastIngameNavigationStarted();
    manager.PreviousSheetName = manager.Descriptor.LevelReadSheets[(int) CurrentSheet];
    manager.SetCurrentSheetController(null);
    manager.LoadLevel(manager.Descriptor.LevelReadMenu);
  }

  public void LoadLevelEnding()
  {
    SetNavigationControlsEnabled(false);
    manager.BroadcastIngameNavigationStarted();
    manager.PreviousSheetName = manager.Descriptor.LevelReadSheets[(int) CurrentSheet];
    manager.SetCurrentSheetController(null);
    manager.LoadLevel(manager.Descriptor.LevelEnding);
  }

  /// <summary>
  /// The difficulty fixed at bootstrap, not the transient mChallenge.
  /// </summary>
  public SCTaleSheetController.Challenge GetChallenge()
  {
    
    return mSheetChallenge;
  }

  /// <summary>
  /// True when the FSM is enabled and in the state named "touched", the same test UpdateState uses
  /// for the challenge button.
  /// </summary>
  public bool IsFsmActivated(PlayMakerFSM fsm)
  {
    return fsm.enabled && fsm.ActiveStateName == "touched";
  }

  /// <summary>
  /// Toggling with RestartOnEnable set, then Stop and Start, puts the FSM back at its start state.
  /// RestartOnEnable is cleared afterwards, so later toggles resume it instead of restarting it.
  /// </summary>
  public void ResetFsm(PlayMakerFSM fsm)
  {   
    fsm.enabled = false;
    fsm.Fsm.RestartOnEnable = true;
    fsm.enabled = true;
    fsm.Fsm.Stop();
    fsm.Fsm.Start();
    fsm.Fsm.RestartOnEnable = false;
  }

  public void SetFsmEnabled(PlayMakerFSM fsm, bool enabled)
  {
    fsm.enabled = enabled;
  }

  /// <summary>
  /// Entry point for subclasses when a surprise is found. UpdateState handles it on the next frame,
  /// even mid-dialog.
  /// </summary>
  public void SetSurpriseFound()
  {
    mCurrState = SCTaleSheetController.State.SurpriseStarted;
  }

  /// <summary>
  /// The panel is always refreshed with this language's feedback, but the result counts only during
  /// ChallengeInProgress. Elsewhere it is logged and ignored, and the hook is not called.
  /// </summary>
  public void SetChallengeCompleted(SCTaleSheetController.ChallengeResult result)
  {
    int currLanguage = getLanguageNum();
    pannel.Init(RightFeedBack(currLanguage), WrongFeedBack(currLanguage));
	    
    if (mCurrState != SCTaleSheetController.State.ChallengeInProgress)
    {
      Debug.LogWarning("SetChallegeCompleted, " + result + " : called when current state is " + mCurrState);
    }
    else
    {
        mChallengeResult = result;
      // Invalid stores the result without changing state, but OnChallengeCompleted still runs.
      if (result != SCTaleSheetController.ChallengeResult.Invalid)
      {
        mCurrState = SCTaleSheetController.State.ChallengeCompleted;
        if (result == SCTaleSheetController.ChallengeResult.Success)
        {
            FadeAvatar(false);

            // On success the avatar fades out and the panel is asked to Show with true and 1.5. On
            // failure it gets false and 0.5.
            pannel.Invoke("Show", true, 1.5f);

            FlurryAnalytics.Instance().LogEvent("Challenge" + ((int)this.CurrentSheet + 1).ToString("00") + "_Passed", new Dictionary<string, string>() { { "Difficulty", manager.Difficulty.ToString() } }, false);
        }
        else
        {
            pannel.Invoke("Show", false, 0.5f);

            FlurryAnalytics.Instance().LogEvent("Challenge" + ((int)this.CurrentSheet + 1).ToString("00") + "_Failed", new Dictionary<string, string>() { { "Difficulty", manager.Difficulty.ToString() } }, false);

        }
      }
      // Runs after mCurrState is set, so the subclass sees ChallengeCompleted, except for an
      // Invalid result.
      OnChallengeCompleted(result);
    }
  }

  /// <summary>
  /// Copies both manager counters into the texts. A text that really changes starts its pulse,
  /// including a first call whose scene text differs from the stored count.
  /// </summary>
  public void RefreshCounters()
  {
    if (mCounterSurprise != null)
    {
      string surpriseText = string.Empty + manager.GetCounter(SCScoreAnimator.Type.Surprise);
      mScoreSurpriseValueChanged = mCounterSurprise.text != surpriseText;

        if (mScoreSurpriseValueChanged)
            mUpdateScoreSurprise = true ;


      this.mCounterSurprise.text = surpriseText;
    }
    if (this.mCounterChallenge == null)
      return;
    string challengeText = string.Empty + this.manager.GetCounter(SCScoreAnimator.Type.Challenge);
    this.mScoreChallengeValueChanged = this.mCounterChallenge.text != challengeText;

    if (this.mScoreChallengeValueChanged)
        this.mUpdateScoreChallenge = true;

      this.mCounterChallenge.text = challengeText;
  }

  /// <summary>
  /// Each flagged counter pulses for UPDATE_TIME seconds and then returns to its base font size.
  /// The timer is reset, so a later change pulses again.
  /// </summary>
  private void UpdateScores()
  {
    if (mUpdateScoreSurprise)
    {
      if (mSurpriseTime  < UPDATE_TIME)
      {
        if (mSurpriseTime == 0)
            mDefaultFontSize = mCounterSurprise.fontSize;
        // The Lerp yields the elapsed time itself (0 to 0.75). For example, at 0.1 s: 1 +
        // 0.5·0.9·sin(0.5π) = 1.45, so a size 20 font shows at 29.
        float t = Mathf.Lerp(0, UPDATE_TIME, mSurpriseTime / UPDATE_TIME);
        float newScaleText = 1 + 0.5f * (1-t) * Mathf.Sin(Mathf.PI* 5 * t );
        mSurpriseTime += Time.deltaTime;
        mCounterSurprise.fontSize = (int)(mDefaultFontSize * newScaleText);
      }
      else
      {
          mCounterSurprise.fontSize = mDefaultFontSize;
          mUpdateScoreSurprise = false;
          mSurpriseTime = 0;
      }
     }

        if (mUpdateScoreChallenge)
        {
            if (mChallengeTime < UPDATE_TIME)
            {
                if (mChallengeTime == 0)
                    mDefaultFontSize = mCounterChallenge.fontSize;
                float t = Mathf.Lerp(0, UPDATE_TIME, mChallengeTime / UPDATE_TIME);
                float newScaleText = 1 + 0.5f * (1 - t) * Mathf.Sin(Mathf.PI * 5 * t);
                mChallengeTime += Time.deltaTime;
                mCounterChallenge.fontSize = (int)(mDefaultFontSize * newScaleText); 
            }
            else
            {
                mCounterChallenge.fontSize = mDefaultFontSize;
                mUpdateScoreChallenge = false;
                mChallengeTime = 0;
            }
        }
  }
    
    /// <summary>
    /// Restarts the challenge after a failure: the subclass state, the button FSM from its start
    /// state, the stored challenge and result, an idle dialog UI, and a tappable collider.
    /// </summary>
    private void ResetChallengeStateInternal()
    {
        ResetChallengeState(mSheetChallenge);
        mChallengeFsm.enabled = false;
        mChallengeFsm.Fsm.RestartOnEnable = true;
        mChallengeFsm.enabled = true;
        mChallengeFsm.Fsm.Stop();
        mChallengeFsm.Fsm.Start();
        mChallengeFsm.Fsm.RestartOnEnable = false;
        mChallenge = SCTaleSheetController.Challenge.Invalid;
        mChallengeResult = SCTaleSheetController.ChallengeResult.Invalid;
        DialogUI.currStatus = DUISTATUS.INACTIVE;
        mChallengeFsm.collider.enabled = true;
    }

  /// <summary>
  /// Maps a GUITexture's inset centre to world space, adding Screen.height to the y offset. With
  /// height 768, y -100 and height 50, the screen y is 768 - 100 + 25 = 693, at depth 0.
  /// </summary>
  private Vector3 GetAnimatorCounterPosition(GUITexture texture)
  {
    return Camera.main.ScreenToWorldPoint(new Vector3(texture.pixelInset.x + texture.pixelInset.width / 2f, (float) Screen.height + texture.pixelInset.y + texture.pixelInset.height / 2f, 0.0f));
  }

  /// <summary>
  /// Order: the avatar is hidden before ChallengeStarted is handled on the next frame.
  /// </summary>
  private void SetChallengeStartedInternal()
  {
    FadeAvatar(false);
    mCurrState = SCTaleSheetController.State.ChallengeStarted;
    
  }

  /// <summary>
  /// Word-wraps text to maxWidth columns by inserting newlines. Null or empty text is returned as
  /// is.
  /// </summary>
  protected string SetTextFormatting(string currText, int maxWidth)
  {
    if (currText != null && currText.Length > 0)
    {
      int column = 0;
      for (int p = 0; p < currText.Length; p++)
      {
        // A newline resets the count, and the newline itself is then counted as column 1.
        if (currText[p] == '\n') column = 0;
        if (column < maxWidth)
        {
          ++column;
        }
        else
        {
          // At the limit it first looks back for whitespace, then ahead for it, then the same for
          // '.' or ','. A break behind goes just after that character, one ahead of whitespace
          // goes before it, and one ahead of punctuation goes after it; otherwise it breaks hard
          // at p.
          int pos1 = 0, pos2 = 0;
          char[] array = currText.Substring(0, p).ToCharArray();
          System.Array.Reverse(array);
          string reversedHead = new string(array);
          string tail = currText.Substring(p, (currText.Length - p));

          // Text wrapping --> look up to MAX_LOOKFOR characters around the limit for a break.
          if ((pos1 = reversedHead.IndexOfAny(break1)) >= 0 && pos1 <= MAX_LOOKFOR)
            currText = currText.Insert(p - pos1, "\n");
          else if ((pos2 = tail.IndexOfAny(break1)) >= 0 && pos2 <= MAX_LOOKFOR)
            currText = currText.Insert(p + pos2, "\n");
          else if ((pos1 = reversedHead.IndexOfAny(break2)) >= 0 && pos1 <= MAX_LOOKFOR)
            currText = currText.Insert(p - pos1, "\n");
          else if ((pos2 = tail.IndexOfAny(break2)) >= 0 && pos2 <= MAX_LOOKFOR)
            currText = currText.Insert(p + pos2 + 1, "\n");
          else
            currText = currText.Insert(p, "\n");
          // Stepping p back re-examines the current position after the insertion. For "hello world
          // again" with width 10, the break found 4 back gives "hello \nworld again".
          column = 0;
          p--;
        }
      }
    }
    return currText;

  }

  /// <summary>
  /// Tints both counter numbers.
  /// </summary>
  protected void SetTextColor(Color color)
  {
    mCounterSurprise.color = color;
    mCounterChallenge.color = color;
  }

  /// <summary>
  /// Ends the reading event while paused and starts a new one on resume, so time in the background
  /// is not counted.
  /// </summary>
  void OnApplicationPause(bool paused)
  {
      
      if (paused == true)
      {
          FlurryAnalytics.Instance().EndTimedEvent("Sheet" + ((int)this.CurrentSheet + 1).ToString("00") + "_Reading");
      }
      else
      {
          FlurryAnalytics.Instance().LogTimedEvent("Sheet" + ((int)this.CurrentSheet + 1).ToString("00") + "_Reading");
      }
  }

  /// <summary>
  /// Event handlers for challenge outcomes.
  /// </summary>
  protected void successChallenge(CEvent e){
      this.SetChallengeCompleted(ChallengeResult.Success);
   }
  protected void failureChallenge(CEvent e){
      this.SetChallengeCompleted(ChallengeResult.Failure);
  }
  /// <summary>
  /// Closing the challenge counts as a failure.
  /// </summary>
  protected void closedChallenge(CEvent e){
       this.SetChallengeCompleted(ChallengeResult.Failure);
   }


}
