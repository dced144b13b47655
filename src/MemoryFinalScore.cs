/*
 * Runs the memory game's final score screen. A static score, set beforehand through SetFinalScore,
 * is written into a text mesh 3.1 seconds after Start. The text then slides in and the play-again
 * and quit buttons fade in. When the slide ends, iTween calls ConfettiScoreEffect, which spawns
 * confetti at each marker and repeats itself. A touch on either button sets the next level on the
 * shared manager, hides the GUI and fades out the seagull panel.
 */
using UnityEngine;
using System.Collections;

public class MemoryFinalScore : MenuCommonGame {

	public GameObject		SeagullsPannel;
	public TextMesh			StringFinalScore;
	public ParticleEmitter[] ScoreEffect;
	public Transform[]		ConfettiPos;
	public Transform		ConfettiObj;

	private AudioClip		mConfettiSound;

	[HideInInspector] public string 	ScoreString;

	private GUITexture		mBtnNext;
	private GUITexture		mBtnPlayAgain;
	private GUITexture		mBtnQuit;

	/// <summary>
	/// Static so that the game scene can set them before this scene loads; a TOTAL of zero means no
	/// denominator is shown.
	/// </summary>
	private static int		SCORE;
	private static int 		TOTAL;


	void Awake() {
		base.Awake ();
		CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.MemoryFinalScore);

		// The buttons start inactive so that InteractiveControl ignores them until ShowFinalScore
		// turns on play-again and quit; next is not activated in this class.
		mBtnNext 		= GameObject.Find("BtnNext").GetComponent<GUITexture>();
		mBtnNext.gameObject.SetActive(false);
		mBtnQuit 		= GameObject.Find("BtnQuit").GetComponent<GUITexture>();
		mBtnQuit.gameObject.SetActive(false);
		mBtnPlayAgain 	= GameObject.Find("BtnPlayAgain").GetComponent<GUITexture>();
		mBtnPlayAgain.gameObject.SetActive(false);

		mConfettiSound 	= Resources.Load("sounds/memory/confetti") as AudioClip;
	}

	// Use this for initialization
	void Start () {
		ShowGUIElements();
		Invoke("ShowFinalScore", 3.1f);
	}

	void ShowFinalScore() {

		// With SCORE 120 and TOTAL 0 this shows ScoreString + "120"; with TOTAL 10 it shows
		// ScoreString + "120/10".
		if(TOTAL == 0) {
			StringFinalScore.text =  ScoreString + SCORE;
		}else{
			StringFinalScore.text =  						 	
						 ScoreString + SCORE + "/" + TOTAL;
		}

		SLSoundEffects sndEff = gameObject.GetComponent<SLSoundEffects>();

		iTween.MoveAdd(StringFinalScore.gameObject ,	
		               iTween.Hash("x" , -18, "speed", 40, "delay",SCTaleManager.FadeTransitionTime,
		            "easetype", iTween.EaseType.easeOutSine,
		            "oncompletetarget", gameObject, "oncomplete", "ConfettiScoreEffect"));	

		sndEff.playByIndexDelayed(0,0.3f);

		mBtnPlayAgain.gameObject.SetActive(true);
		VisibilityItems.ShowFade(mBtnPlayAgain.gameObject, 0.5f, 0);
		mBtnQuit.gameObject.SetActive(true);
		VisibilityItems.ShowFade(mBtnQuit.gameObject, 0.5f, 0);

		// Added only at this point, so later HideGUIElements calls also fade these two buttons.
		mGUIElements.Add(mBtnPlayAgain.gameObject);
		mGUIElements.Add(mBtnQuit.gameObject);
	}

	public static void SetFinalScore(int score, int total = 0) {
		SCORE = score;
		TOTAL = total;
	}

	public void StartScoreEffect() {
		foreach(ParticleEmitter particle in ScoreEffect) {
			particle.emit = true;
			particle.gameObject.transform.parent = null;
		}
	}

	public void StopScoreEffect() {
		foreach(ParticleEmitter particle in ScoreEffect) {
			particle.emit = false;
			particle.gameObject.transform.parent = null;
		}
	}

	public void ConfettiScoreEffect() {
		StartCoroutine("Confetti");
		// Schedules itself again, so a new burst starts every five seconds.
		Invoke ("ConfettiScoreEffect", 5f);
	}
	
	IEnumerator Confetti() {
		foreach (Transform lTrans in ConfettiPos) {
			Instantiate(ConfettiObj, lTrans.position, Quaternion.identity);
			AudioSource.PlayClipAtPoint(mConfettiSound, Vector3.zero);

			// Staggers the bursts by 0.4 seconds per marker.
			yield return new WaitForSeconds(0.4f);
		} 
	}
	
	protected override void InteractiveControl(Vector3 position) {

		if (mBtnQuit.gameObject.activeSelf && mBtnQuit.HitTest(position)) {
			manager.PlayButtonClickSound();
			manager.NextLevelToLoad = manager.Descriptor.LevelHomeMenu;
			HideGUIElements();
			StopScoreEffect();
			VisibilityItems.HideAllFade(SeagullsPannel ,true, SCTaleManager.FadeTransitionTime, 0);
			
			FlurryAnalytics.Instance().EndTimedEvent( "GameMemory_Playing" );
			
		} else if(mBtnPlayAgain.gameObject.activeSelf && mBtnPlayAgain.HitTest(position)) {
			manager.PlayButtonClickSound();
			manager.NextLevelToLoad = manager.Descriptor.LevelGameMenu;
			HideGUIElements();
			StopScoreEffect();
			VisibilityItems.HideAllFade(SeagullsPannel, true, SCTaleManager.FadeTransitionTime, 0);
		} 
	}
}
