/*
 * Runs a sheet with two challenges. Basic hands an image-choice question to a SelectImageEngine,
 * and Advanced asks for three letters to be tapped in a fixed order. OnStart prepares the
 * localized question and clip, and subscribes to the engine's events, only for Basic.
 * enableChallenge opens the current challenge, and disableChallenge restores the door and banner
 * and clears the letter sequence. Update judges Advanced through OrderedIndex, which steps from -1
 * (reset needed) through 0 to 2 (collecting taps) to 3 (compare order).
 */
using UnityEngine;

public class Tale01Sheet08 : SCTaleSheetController {
	
	public GameObject Logic_ChallengedAdvanced;
	public GameObject Banner;
	public GameObject LetterA;
	public GameObject LetterE1;
	public GameObject LetterE2;
	public GameObject Carrito;
	public GameObject Rat;
	public GameObject DoorCollider;
	
	public PlayMakerFSM chefBoyFSM;

	#region BasicChallenge
	[SerializeField]
	private SelectImageEngine selectImageEngineBasic;

	private string question;
	private AudioClip questionClip;
	#endregion

	private bool mRatShown;
	
	private string[] textsAdvanced = new string[3];
	private GameObject[] OrderedLetters = new GameObject[3];
	private int OrderedIndex;

	private bool mChallengeEnable;
	
	protected override void OnAwake() 
	{
		Banner.collider.enabled = false;
		LetterA.collider.enabled = false;
		LetterE1.collider.enabled = false;
		LetterE2.collider.enabled = false;
		Carrito.collider.enabled = false;
		DoorCollider.collider.enabled = false;
	}

	protected override void OnStart()
	{
		string lang = string.Empty;
		
		// Spanish and Chinese share the Spanish text and clip folder; English and any unlisted
		// language fall to the English default.
		if (GetChallenge() == Challenge.Basic) 
		{		
			switch(SCTaleManager.Instance.GetLanguage())
			{
			case SCTaleManager.Language.French:
				question = "Madame Elvira a perdu son chien Puppy.\nQue ressent Madame Elvira ?";
				lang = "fr";
				break;
			case SCTaleManager.Language.Spanish:	
			case SCTaleManager.Language.Chinese:
				question = "La señora Elvira ha perdido a Puppy.\n¿Cómo se siente la señora Elvira?";
				lang = "es";
				break;	
			case SCTaleManager.Language.Catalan:	
				question = "La senyora Elvira ha perdut a Puppy.\nCom se sent la senyora Elvira?";
				lang = "ca";
				break;
			case SCTaleManager.Language.English:	
			default:
				question = "Mrs. Elvira lost Puppy.\nHow does Mrs. Elvira feel?";
				lang = "en";
				break;
			}
			// The language code picks the Resources folder, so French gives
			// sounds/localized/fr/R8S. The as-cast leaves questionClip null if no AudioClip loads
			// from that path.
			questionClip = Resources.Load ("sounds/localized/" + lang + "/R8S") as AudioClip;
			
			selectImageEngineBasic.addEventListener("success", successChallenge);
			selectImageEngineBasic.addEventListener("failure", failureChallenge);
			selectImageEngineBasic.addEventListener("closed", closedChallenge);
		}
	}

	protected override void OnNarrationStarted() 
	{
		disableChallenge();
		SetEnabledObjects(false, false);		
	}	

	protected override void OnNarrationDialogStarted(int dialogId) 
	{
		Debug.Log("OnNarrationDialogStarted, " + dialogId);
		// Narration dialog 2 is the cue for the chef boy FSM to start moving.
		if (dialogId == 2) 
		{
			chefBoyFSM.SendEvent("startMove");
		}
	}	
	
	protected override void OnNarrationDialogFinished(int dialogId) 
	{
		Debug.Log("OnNarrationDialogFinished, " + dialogId);
	}
		
	protected override void OnFreeForAllStarted() 
	{
		Debug.Log("OnFreeForAllStarted " + GetChallenge());		
		SetEnabledObjects(true, false);
		// Free play opens the banner and door but keeps Carrito unclickable.
		Banner.collider.enabled = true;
		DoorCollider.collider.enabled = true;
		Carrito.collider.enabled = false;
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
		// The flag limits the rat's fade-in and animation to the first position request; later
		// calls only return the surprise position.
		if (!mRatShown)
		{
			mRatShown = true;
			Rat.GetComponent<SCFade>().StartFadeIn(0.333f);
			Rat.animation.Play();
		}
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
		// Clearing here also sets OrderedIndex back to -1, so the letter FSMs are reset once the
		// challenge runs.
		disableChallenge();
	}
	
	protected override void OnChallengeBeginDialogFinished(int dialogId) 
	{
		if (GetChallenge() == Challenge.Advanced) 
		{
			FadeAvatar(true);
		}
		enableChallenge();
	}

	protected override void OnChallengeCompleted(ChallengeResult result)
	{
		Debug.Log("OnChallengeCompleted, " + result);
		// Only a non-successful result fades the avatar here; Advanced already faded it when its
		// begin dialog ended.
		if (result != ChallengeResult.Success)
		{
			FadeAvatar(true);
		}
		disableChallenge();
	}

	protected override Vector3 GetChallengeWorldPosition(Challenge challenge)
	{
		Debug.Log("GetChallengeWorldPosition, " + challenge);
		if (challenge == Challenge.Advanced)
			return LetterE2.transform.position;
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
		// This reads the current challenge, not the argument: Basic runs without challenge
		// dialogs, Advanced with them.
		if (GetChallenge() == Challenge.Basic)
		{
			return false;
		}
		return true;
	}
		
	private void disableChallenge()
	{		
		mChallengeEnable = false;
		DoorCollider.collider.enabled = true;
		Banner.collider.enabled = true;
		if (GetChallenge() == Challenge.Advanced)
		{
			Banner.GetComponent<PlayMakerFSM>().SendEvent("reset");
			LetterA.GetComponent<SCFade>().StartFadeOut(0.5f);
			LetterE1.GetComponent<SCFade>().StartFadeOut(0.5f);
			LetterE2.GetComponent<SCFade>().StartFadeOut(0.5f);
			OrderedLetters[0] = null;
			OrderedLetters[1] = null;
			OrderedLetters[2] = null;
			// -1 tells Update to reset all three letter FSMs on its next in-progress frame.
			OrderedIndex = -1;
		}
		
	}
	
	private void enableChallenge()
	{	
		mChallengeEnable = true;
		DoorCollider.collider.enabled = false;
		Banner.collider.enabled = false;
		// The banner sprite is rewound to frame 0 whichever challenge opens.
		Banner.GetComponent<Uni2DSprite>().spriteAnimation.FrameIndex = 0;
		if (GetChallenge() == Challenge.Advanced)
		{
			Banner.GetComponent<PlayMakerFSM>().SendEvent("challenge");
			LetterA.collider.enabled = true;
			LetterE1.collider.enabled = true;
			LetterE2.collider.enabled = true;
		}
		else
		{
			// Basic hands the prepared question text and clip to the image engine.
			selectImageEngineBasic.Init(question, questionClip, null, null, 0, 0);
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
			if ( GetChallenge() == Challenge.Advanced ) 
			{
				if (OrderedIndex < 0)
				{
					OrderedIndex = 0;
					LetterA.GetComponent<PlayMakerFSM>().SendEvent("reset");
					LetterE1.GetComponent<PlayMakerFSM>().SendEvent("reset");
					LetterE2.GetComponent<PlayMakerFSM>().SendEvent("reset");
				} else if (OrderedIndex >= 0 && OrderedIndex < 3) {
					// At most one letter is recorded per frame. A tapped letter loses its
					// collider, so it can't be counted twice, and fades in to mark it as taken.
					if (LetterA.collider.enabled && LetterA.GetComponent<PlayMakerFSM>().ActiveStateName == "touched") {
						LetterA.collider.enabled = false;
						OrderedLetters[OrderedIndex++] = LetterA;
						LetterA.GetComponent<SCFade>().StartFadeIn(0.333f);
					} else if (LetterE1.collider.enabled && LetterE1.GetComponent<PlayMakerFSM>().ActiveStateName == "touched") {
						LetterE1.collider.enabled = false;
						OrderedLetters[OrderedIndex++] = LetterE1;
						LetterE1.GetComponent<SCFade>().StartFadeIn(0.333f);
					} else if (LetterE2.collider.enabled && LetterE2.GetComponent<PlayMakerFSM>().ActiveStateName == "touched") {
						LetterE2.collider.enabled = false;
						OrderedLetters[OrderedIndex++] = LetterE2;
						LetterE2.GetComponent<SCFade>().StartFadeIn(0.333f);
					}
				} else if (OrderedLetters[0] == LetterE1 && OrderedLetters[1] == LetterA && OrderedLetters[2] == LetterE2) {
					GetComponent<AudioSource>().Play();
					SetChallengeCompleted(ChallengeResult.Success);
				} else {
					// After a failure the letters become tappable again and fade out over
					// staggered durations. OrderedIndex -1 makes the next frame reset their FSMs.
					SetChallengeCompleted(ChallengeResult.Failure);
					LetterA.collider.enabled = true;
					LetterE1.collider.enabled = true;
					LetterE2.collider.enabled = true;
					OrderedLetters[0] = null;
					OrderedLetters[1] = null;
					OrderedLetters[2] = null;
					OrderedIndex = -1;
					LetterA.GetComponent<SCFade>().StartFadeOut(0.3f);
					LetterE1.GetComponent<SCFade>().StartFadeOut(0.4f);
					LetterE2.GetComponent<SCFade>().StartFadeOut(0.5f);
					
				}
			}
		}
		
		else if (mCurrState == State.ChallengeStarted && mChallengeEnable) 
		{
			disableChallenge ();
		}
	}	
}
