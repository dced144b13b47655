/*
 * Controls which scene objects take input in each phase and judges both challenges itself. OnAwake
 * switches every listed collider and toy drag off. disableChallenge restores the exploring set:
 * everything but the ears is clickable, and the toys answer through their PlayMakerFSM but can't
 * be dragged. enableChallenge swaps in the challenge set. Update then decides the result: Basic
 * succeeds when the ears FSM activates, and Advanced when every toy has been dropped on the shelf
 * and locked in place.
 */
using UnityEngine;

public class Tale01Sheet07 : SCTaleSheetController {
	
	public GameObject Logic_ChallengeAdvanced;
	public GameObject Boy;
	public GameObject PictureRocket;
	public GameObject Drawings;
	public GameObject Lamp;
	public GameObject TeddyBear;
	public GameObject HorseRocker;
	public GameObject Shelf;
	public GameObject ears;
	public GameObject[] Toys;
	public Transform[] toysPos;
	
	private bool dialogfinished;
	private bool mChallengeEnable;

	protected override void OnAwake() 
	{
		// Everything starts non-interactive until disableChallenge turns the exploring colliders
		// back on. Shelf and TeddyBear are left as the scene set them.
		Boy.collider.enabled = false;
		PictureRocket.collider.enabled = false;
		Drawings.collider.enabled = false;
		Lamp.collider.enabled = false;
		HorseRocker.collider.enabled = false;

		for(int i = 0; i < Toys.Length; i++) {
			Toys[i].collider.enabled = false;
			Toys[i].GetComponent<TBDragToMove>().enabled = false;
		}

		ears.collider.enabled = false;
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
		if (challenge == Challenge.Basic)
			return ears.transform.position;
		if (challenge == Challenge.Advanced)
			return Shelf.transform.position;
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

		ears.collider.enabled = false;

		Boy.collider.enabled = true;
		PictureRocket.collider.enabled = true;
		Drawings.collider.enabled = true;
		Lamp.collider.enabled = true;
		HorseRocker.collider.enabled = true;

		dialogfinished = false;

		// While exploring, toys respond through their FSM, and dragging stays off so they keep
		// their places.
		for(int i = 0; i < Toys.Length; i++) {
			Toys[i].GetComponent<TBDragToMove>().enabled = false;
			Toys[i].collider.enabled = true;
			Toys[i].GetComponent<PlayMakerFSM>().enabled = true;
		}

	}

	private void enableChallenge()
	{
		mChallengeEnable = true;

		// The boy ignores clicks in both challenges; only disableChallenge turns his collider back
		// on.
		Boy.collider.enabled = false;

		if ( GetChallenge () == Challenge.Advanced ) 
		{
			
			// Advanced makes the toys draggable and switches off their click FSM while the
			// challenge lasts.
			for(int i = 0; i < Toys.Length; i++) {
				Toys[i].collider.enabled = true;
				Toys[i].GetComponent<TBDragToMove>().enabled = true;
				Toys[i].GetComponent<PlayMakerFSM>().enabled = false;
			}

		} 
		else
		{
			ears.collider.enabled = true;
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
			if ( GetChallenge() == Challenge.Basic && IsFsmActivated(ears.GetComponent<PlayMakerFSM>()) ) 
			{
				SetChallengeCompleted(ChallengeResult.Success);

			}
			else if ( GetChallenge() == Challenge.Advanced ) 
			{
				// Counted fresh each frame. A toy whose collider is already off was locked earlier
				// and counts as placed. An active toy counts once its collider's bounds centre
				// lies inside the shelf's bounds. It is then locked and snapped to the toysPos
				// entry at the same index, so toysPos must be at least as long as Toys.
				int placedToys = 0;

				for(int i = 0; i < Toys.Length; i++)
				{
					if(Toys[i].collider.enabled)
					{
						Bounds shelfBounds = Shelf.collider.bounds;
						if( shelfBounds.Contains( Toys[i].collider.bounds.center ) )
						{
							placedToys++;
							Toys[i].collider.enabled = false;
							Toys[i].GetComponent<TBDragToMove>().enabled = false;
							Toys[i].transform.position = toysPos[i].position;

						}
					}
					else
					{
						placedToys++;
					}

					// The count can reach Toys.Length only at the last index. For example, with 3
					// toys, two locked earlier and the third centred on the shelf now, it hits 3
					// at i = 2 and the challenge succeeds. With an empty Toys array this check is
					// never reached.
					if(placedToys == Toys.Length)
					{
						dialogfinished = false;
						SetChallengeCompleted(ChallengeResult.Success);
					}
				}
			}
		}
		
		else if (mCurrState == State.ChallengeStarted && mChallengeEnable) 
		{
			// This runs only while the flag is still raised, so the exploring set is restored once
			// per return to ChallengeStarted.
			disableChallenge ();
		}
	}	
}
