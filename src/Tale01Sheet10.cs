/*
 * Drives another tale sheet through SCTaleSheetController hooks: free play enables the balloon FSM
 * and several object colliders, the Basic challenge is won when PijamaCollider's FSM activates,
 * and the Advanced challenge is won by dropping every toy into the basket. ToyZs records each
 * toy's z so that a toy dragged at topZ goes back to that depth once it lands in the basket.
 * enableChallenge and disableChallenge switch each toy between FSM mode and drag mode, and Update
 * checks the win conditions according to mCurrState.
 */
using System;
using UnityEngine;

public class Tale01Sheet10 : SCTaleSheetController {
	public GameObject Logic_ChallengeAdvanced;
	public GameObject Balloon;
	public GameObject PictureRocket;
	public GameObject Drawings;
	public GameObject Lamp;
	public GameObject TeddyBear;
	public GameObject PijamaCollider;
	public GameObject HorseRocker;
	public GameObject Basket;
	public GameObject[] Toys;
	/// <summary>
	/// One z per entry of Toys, by the same index; filled at wake and filled again when free play
	/// starts.
	/// </summary>
	private float[] ToyZs;

	bool mChallengeEnable;
	private GameObject draggedObject;
	private float draggedZ;
	/// <summary>
	/// Z given to every toy while it can be dragged in the Advanced challenge.
	/// </summary>
	private float topZ = -8.0f;
	
	protected override void OnAwake()
	{
		PictureRocket.collider.enabled = false;
		Drawings.collider.enabled = false;
		Lamp.collider.enabled = false;
		TeddyBear.collider.enabled = false;
		PijamaCollider.collider.enabled = false;
		HorseRocker.collider.enabled = false;
		Basket.collider.enabled = false;

		// Must be sized here before Update indexes ToyZs[i] for a placed toy.
		ToyZs = new float[Toys.Length];
		for(int i=0; i<Toys.Length; i++)
		{
			ToyZs[i] = Toys[i].transform.position.z;
			Toys[i].GetComponent<TBDragToMove>().enabled = false;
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
	}
	
	protected override void OnNarrationDialogFinished(int dialogId)
	{
		Debug.Log("OnNarrationDialogFinished, " + dialogId);
	}
	
	protected override void OnFreeForAllStarted()
	{
		Debug.Log("OnFreeForAllStarted " + GetChallenge());
		
		SetEnabledObjects(true, false);
		
		Balloon.GetComponent<PlayMakerFSM>().enabled = true;
		PictureRocket.collider.enabled = true;
		Drawings.collider.enabled = true;
		Lamp.collider.enabled = true;
		TeddyBear.collider.enabled = true;
		// PijamaCollider stays off in free play; only enableChallenge turns it on, for a
		// non-Advanced challenge.
		PijamaCollider.collider.enabled = false;
		HorseRocker.collider.enabled = true;

		for(int i=0; i<Toys.Length; i++)
		{
			// The depths are read again here, when the toys are not being dragged, so the stored
			// values are each toy's resting z.
			ToyZs[i] = Toys[i].transform.position.z;
			Toys[i].GetComponent<TBDragToMove>().enabled = false;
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
		
		if(challenge == Challenge.Basic)
		{
			// Basic is located at PijamaCollider, Advanced at the basket; any other value yields
			// the origin.
			return PijamaCollider.transform.position;
		}
		else if(challenge == Challenge.Advanced)
		{
			return Basket.transform.position;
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
	
	private void disableChallenge()
	{
		mChallengeEnable = false;
		// Whatever the challenge, every toy gets its collider and FSM back and can no longer be
		// dragged.
		for(int i=0; i<Toys.Length; i++)
		{
			Toys[i].collider.enabled = true;
			Toys[i].GetComponent<TBDragToMove>().enabled = false;
			Toys[i].GetComponent<PlayMakerFSM>().enabled = true;
		}
	}

	private void enableChallenge()
	{
		mChallengeEnable = true;
		// For Advanced the basket takes hits and each toy switches from FSM to dragging at topZ;
		// any other challenge only enables PijamaCollider.
		if(GetChallenge() == Challenge.Advanced)
		{
			Basket.collider.enabled = true;
			for(int i=0; i<Toys.Length; i++)
			{
				Toys[i].collider.enabled = true;
				Toys[i].GetComponent<PlayMakerFSM>().enabled = false;
				Toys[i].GetComponent<TBDragToMove>().enabled = true;
				Toys[i].transform.position = new Vector3(Toys[i].transform.position.x, Toys[i].transform.position.y, topZ);
			}
		}
		else
		{
			PijamaCollider.collider.enabled = true;
		}
	}
	
	protected override void Update()
	{
		base.Update();
		
		if(mCurrState == State.FreeForAllInProgress)
		{
			if(IsFsmActivated(SurpriseFSM))
			{
				SetFsmEnabled(SurpriseFSM, false);
				SetSurpriseFound();
			}
		}
		else if(mCurrState == State.ChallengeInProgress)
		{
			if(GetChallenge() == Challenge.Basic && IsFsmActivated(PijamaCollider.GetComponent<PlayMakerFSM>()))
			{
				SetChallengeCompleted(ChallengeResult.Success);
			}
			else if(GetChallenge() == Challenge.Advanced)
			{
				int placedToys = 0;
				// A toy is taken only when it is released with its centre in the basket, not while
				// it is dragged across it.
				bool clickUp = (Input.touches != null && Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0);
				// A toy with dragging off is counted as already placed; a toy still draggable
				// counts only if, on a release frame, its centre lies inside the basket's bounds.
				for(int i=0; i<Toys.Length; i++)
				{
					GameObject toy = Toys[i];
					if(toy.GetComponent<TBDragToMove>().enabled)
					{
						Bounds basketBounds = Basket.collider.bounds;
						if(clickUp && basketBounds.Contains(toy.collider.bounds.center))
						{
							placedToys++;
							toy.collider.enabled = false;
							toy.GetComponent<TBDragToMove>().enabled = false;
							// A placed toy sits at the basket's x and a third of the basket's
							// height above its centre, back at its recorded z, tilted by a random
							// angle of -20 to 20 degrees about z; with a basket 3 units tall it
							// lands about 1.0 above the centre.
							toy.transform.position = new Vector3(Basket.transform.position.x, Basket.transform.position.y + Basket.collider.bounds.size.y * 0.333f, ToyZs[i]);
							toy.transform.rotation = Quaternion.AngleAxis(UnityEngine.Random.Range(-20.0f, 20.0f), new Vector3(0, 0, 1));
						}
					}
					else
					{
						placedToys++;
					}
					// placedToys can be at most i + 1, so it reaches Toys.Length only on the last
					// iteration; with no toys the loop never runs and this branch never completes
					// the challenge.
					if(placedToys == Toys.Length)
					{
						SetChallengeCompleted(ChallengeResult.Success);
					}
				}
			}
		}
		else if(mCurrState == State.ChallengeStarted)
		{
			// If the challenge was enabled when the state returns to ChallengeStarted, the toys go
			// back to FSM mode.
			if(mChallengeEnable)
			{
				disableChallenge();
			}
		}
	}
}
