/*
 * Drives one tale sheet's phases by overriding SCTaleSheetController hooks, switching colliders,
 * drag components, PlayMaker FSMs and fades on the sheet's objects. At wake the balloon, dog and
 * bricks take no clicks and no apple can be dragged; free play turns on only the balloon and dog.
 * When the challenge begin dialog finishes, enableChallenge shows either the three bricks (Basic)
 * or the three baskets with draggable apples (Advanced), and disableChallenge hides whichever set
 * GetChallenge() names. Update, after base.Update, reads mCurrState to mark the surprise found, to
 * finish Basic when the blue brick's FSM activates, and to finish Advanced once every apple sits
 * in its own basket.
 */
using UnityEngine;

public class Tale01Sheet09 : SCTaleSheetController {
	public GameObject Logic_ChallengeAdvanced;
	public GameObject BlueBrick;
	public GameObject YellowBrick;
	public GameObject RedBrick;
	public GameObject DogMsElvira;
	public GameObject Balloon;
	public GameObject[] ApplesHappy;
	public GameObject[] ApplesSad;
	public GameObject[] ApplesQuiq;
	public GameObject BasketHappy;
	public GameObject BasketSad;
	public GameObject BasketQuiq;
	/// <summary>
	/// DragZ is the z given to every apple when the Advanced challenge starts; RestZ is the z of an
	/// apple once it has been dropped into its basket.
	/// </summary>
	public float DragZ = -7.0f;
	public float RestZ = -7.0f;

	/// <summary>
	/// Set by enableChallenge and cleared by disableChallenge; Update reads it so the
	/// ChallengeStarted state tears down an enabled setup once instead of every frame.
	/// </summary>
	bool mChallengeEnable;
	
	/// <summary>
	/// Colliders are off so none of these objects responds before free play, and apple dragging
	/// stays off until enableChallenge turns TBDragToMove on.
	/// </summary>
	protected override void OnAwake()
	{
		Balloon.collider.enabled = false;
		DogMsElvira.collider.enabled = false;
		BlueBrick.collider.enabled = false;
		YellowBrick.collider.enabled = false;
		RedBrick.collider.enabled = false;
		for(int i=0; i<ApplesHappy.Length; i++)
		{
			ApplesHappy[i].GetComponent<TBDragToMove>().enabled = false;
		}
		for(int i=0; i<ApplesSad.Length; i++)
		{
			ApplesSad[i].GetComponent<TBDragToMove>().enabled = false;
		}
		for(int i=0; i<ApplesQuiq.Length; i++)
		{
			ApplesQuiq[i].GetComponent<TBDragToMove>().enabled = false;
		}
	}
	
	protected override void OnNarrationStarted()
	{
		// Hides the objects of whichever challenge GetChallenge() returns before narration runs.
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
		
		// In free play only the balloon and dog colliders come on; bricks and baskets stay
		// unclickable until the challenge is enabled.
		SetEnabledObjects(true, false);
		Balloon.collider.enabled = true;
		DogMsElvira.collider.enabled = true;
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
		
		// Interaction is switched off while the challenge's opening dialog plays.
		SetEnabledObjects(false, false);
	}
	
	protected override void OnChallengeBeginDialogFinished(int dialogId)
	{
		// The challenge objects become active only after the opening dialog ends, so nothing can
		// be solved while it is still playing.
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
		
		// Basic is located at the blue brick, Advanced at the sad basket; any other value yields
		// the origin.
		if(challenge == Challenge.Basic)
		{
			return BlueBrick.transform.position;
		}
		else if(challenge == Challenge.Advanced)
		{
			return BasketSad.transform.position;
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
	/// For Basic, the bricks lose their colliders and fade out over 1.0; for Advanced, the baskets
	/// fade out and every apple's FSM is switched back on; any other challenge only clears the
	/// flag.
	/// </summary>
	private void disableChallenge()
	{
		mChallengeEnable = false;
		if(GetChallenge() == Challenge.Basic)
		{
			BlueBrick.collider.enabled = false;
			RedBrick.collider.enabled = false;
			YellowBrick.collider.enabled = false;
			BlueBrick.GetComponent<SCFade>().StartFadeOut(1.0f);
			RedBrick.GetComponent<SCFade>().StartFadeOut(1.0f);
			YellowBrick.GetComponent<SCFade>().StartFadeOut(1.0f);
		}
		else if(GetChallenge() == Challenge.Advanced)
		{
			BasketHappy.GetComponent<SCFade>().StartFadeOut(1.0f);
			BasketQuiq.GetComponent<SCFade>().StartFadeOut(1.0f);
			BasketSad.GetComponent<SCFade>().StartFadeOut(1.0f);
			for(int i=0; i<ApplesHappy.Length; i++)
			{
				ApplesHappy[i].GetComponent<PlayMakerFSM>().enabled = true;
			}
			for(int i=0; i<ApplesSad.Length; i++)
			{
				ApplesSad[i].GetComponent<PlayMakerFSM>().enabled = true;
			}
			for(int i=0; i<ApplesQuiq.Length; i++)
			{
				ApplesQuiq[i].GetComponent<PlayMakerFSM>().enabled = true;
			}
		}
	}
	
	/// <summary>
	/// The balloon and dog colliders are turned off first so only challenge objects take input;
	/// every challenge other than Advanced, Basic included, goes to the brick branch.
	/// </summary>
	private void enableChallenge()
	{
		mChallengeEnable = true;
		Balloon.collider.enabled = false;
		DogMsElvira.collider.enabled = false;
		if(GetChallenge() == Challenge.Advanced)
		{
			BasketHappy.collider.enabled = true;
			BasketQuiq.collider.enabled = true;
			BasketSad.collider.enabled = true;
			BasketHappy.GetComponent<SCFade>().StartFadeIn(1.0f);
			BasketQuiq.GetComponent<SCFade>().StartFadeIn(1.0f);
			BasketSad.GetComponent<SCFade>().StartFadeIn(1.0f);
			for(int i=0; i<ApplesHappy.Length; i++)
			{
				GameObject apple = ApplesHappy[i];
				apple.collider.enabled = true;
				apple.GetComponent<TBDragToMove>().enabled = true;
				// While an apple can be dragged its FSM is off, its sprite animation is reset to
				// frame 0 and its z is set to DragZ with x and y kept.
				apple.GetComponent<PlayMakerFSM>().enabled = false;
				apple.GetComponent<Uni2DSprite>().spriteAnimation.FrameIndex = 0;
				apple.transform.position = new Vector3(apple.transform.position.x, apple.transform.position.y, DragZ);
				Debug.Log("position: "+apple.transform.position);
			}
			for(int i=0; i<ApplesSad.Length; i++)
			{
				GameObject apple = ApplesSad[i];
				apple.collider.enabled = true;
				apple.GetComponent<TBDragToMove>().enabled = true;
				apple.GetComponent<PlayMakerFSM>().enabled = false;
				apple.GetComponent<Uni2DSprite>().spriteAnimation.FrameIndex = 0;
				apple.transform.position = new Vector3(apple.transform.position.x, apple.transform.position.y, DragZ);
				Debug.Log("position: "+apple.transform.position);
			}
			for(int i=0; i<ApplesQuiq.Length; i++)
			{
				GameObject apple = ApplesQuiq[i];
				apple.collider.enabled = true;
				apple.GetComponent<TBDragToMove>().enabled = true;
				apple.GetComponent<PlayMakerFSM>().enabled = false;
				apple.GetComponent<Uni2DSprite>().spriteAnimation.FrameIndex = 0;
				apple.transform.position = new Vector3(apple.transform.position.x, apple.transform.position.y, DragZ);
				Debug.Log("position: "+apple.transform.position);
			}
		}
		else
		{
			BlueBrick.collider.enabled = true;
			RedBrick.collider.enabled = true;
			YellowBrick.collider.enabled = true;
			BlueBrick.GetComponent<SCFade>().StartFadeIn(1.0f);
			RedBrick.GetComponent<SCFade>().StartFadeIn(1.0f);
			YellowBrick.GetComponent<SCFade>().StartFadeIn(1.0f);
		}
	}
	
	/// <summary>
	/// Runs the base update first, then acts according to mCurrState.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		
		if(mCurrState == State.FreeForAllInProgress)
		{
			// The surprise FSM is disabled at once so SetSurpriseFound is called on one frame
			// only.
			if(IsFsmActivated(SurpriseFSM))
			{
				SetFsmEnabled(SurpriseFSM, false);
				SetSurpriseFound();
			}
		}
		else if(mCurrState == State.ChallengeInProgress)
		{
			// Basic finishes as soon as the blue brick's FSM reports that it has been activated.
			if(GetChallenge() == Challenge.Basic && IsFsmActivated(BlueBrick.GetComponent<PlayMakerFSM>()))
			{
				SetChallengeCompleted(ChallengeResult.Success);
			}
			else if(GetChallenge() == Challenge.Advanced)
			{
				int placedHappy = 0;
				int placedSad = 0;
				int placedQuiq = 0;
				
				// True on the frame the first touch ends or the left mouse button is released, so
				// apples are tested only when dropped, not while they pass over a basket.
				bool clickUp = (Input.touches != null && Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0);
				if(clickUp)
				{
					for(int i=0; i<ApplesHappy.Length; i++)
					{
						GameObject apple = ApplesHappy[i];
						// An apple whose collider is already off was placed on an earlier release
						// and is counted straight away; an enabled apple counts only if its bounds
						// overlap its own basket's bounds.
						if(apple.collider.enabled)
						{
							if(BasketHappy.collider.bounds.Intersects(apple.collider.bounds))
							{
								apple.collider.enabled = false;
								apple.GetComponent<TBDragToMove>().enabled = false;
								apple.GetComponent<SCFade>().StartFadeOut(1.0f);
								// A placed apple is laid along the basket's top edge at x + 0.25 *
								// width * i; with a basket 2 units wide, apple i = 2 goes 1.0 to
								// the right of the basket's centre, at RestZ.
								apple.transform.position = new Vector3(BasketHappy.transform.position.x + 0.25f * BasketHappy.collider.bounds.size.x * i, 
								                                     BasketHappy.transform.position.y + BasketHappy.collider.bounds.size.y / 2, RestZ);
								placedHappy++;
							}
						}
						else
						{
							placedHappy++;
						}
					}
					for(int i=0; i<ApplesSad.Length; i++)
					{
						GameObject apple = ApplesSad[i];
						if(apple.collider.enabled)
						{
							if(BasketSad.collider.bounds.Intersects(apple.collider.bounds))
							{
								apple.collider.enabled = false;
								apple.GetComponent<TBDragToMove>().enabled = false;
								apple.GetComponent<SCFade>().StartFadeOut(1.0f);
								apple.transform.position = new Vector3(BasketSad.transform.position.x + 0.25f * BasketSad.collider.bounds.size.x * i, 
								                                     BasketSad.transform.position.y + BasketSad.collider.bounds.size.y / 2, RestZ);
								placedSad++;
							}
						}
						else
						{
							placedSad++;
						}
					}
					for(int i=0; i<ApplesQuiq.Length; i++)
					{
						GameObject apple = ApplesQuiq[i];
						if(apple.collider.enabled)
						{
							if(BasketQuiq.collider.bounds.Intersects(apple.collider.bounds))
							{
								apple.collider.enabled = false;
								apple.GetComponent<TBDragToMove>().enabled = false;
								apple.GetComponent<SCFade>().StartFadeOut(1.0f);
								apple.transform.position = new Vector3(BasketQuiq.transform.position.x + 0.25f * BasketQuiq.collider.bounds.size.x * i, 
								                                     BasketQuiq.transform.position.y + BasketQuiq.collider.bounds.size.y / 2, RestZ);
								placedQuiq++;
							}
						}
						else
						{
							placedQuiq++;
						}
					}
				}
				
				// Without a release every count stays 0, so success is found only on a release
				// frame, unless all three apple arrays are empty.
				bool targetHappy = (placedHappy == ApplesHappy.Length);
				bool targetSad = (placedSad == ApplesSad.Length);
				bool targetQuiq = (placedQuiq == ApplesQuiq.Length);
				if(targetHappy && targetSad && targetQuiq)
				{
					SetChallengeCompleted(ChallengeResult.Success);
				}
			}
		}
		else if(mCurrState == State.ChallengeStarted)
		{
			// If the challenge was enabled when the state returns to ChallengeStarted, its objects
			// are hidden again.
			if(mChallengeEnable)
			{
				disableChallenge();
			}
		}
	}
}
