/*
 * Drives another story page. The child walks toward the old woman, pauses for a conversation, then
 * steps up to her, while zero-distance iTween timers make the other characters blink in
 * self-rescheduling loops. Update reads only releases and acts on stateSheet: in the interactive
 * state, birds dance and the dog triggers the surprise once; in the basic challenge, tapping the
 * man succeeds. In the hard challenge the apples must be tapped from 7 down to 0, each showing its
 * face clip only if the previous one does. A wrong order calls failAdvancedChallenge, which turns
 * the apples back to numbers.
 */
using UnityEngine;
using System;


public class Tale01Sheet06 : MonoBehaviour 
{
	/// <summary>
	/// Chooses which branch of Update handles taps; Update sets the challenge success and fail
	/// states itself.
	/// </summary>
	public int stateSheet = GameStaticValues.SHEET6_STATE_INIT;
	public PlayMakerFSM ChallengeBasic;
	public PlayMakerFSM ChallengeAdvanced;
	public PlayMakerFSM Surprise;
	/// <summary>
	/// Seconds for the child's first walk and for the pause before the second walk.
	/// </summary>
	public float ArrivalDuration = 6f;
	public float ConversationDuration = 8f;
	
	public AudioClip BirdsAudio;
	public AudioClip BalloonAudio;

	public AudioClip ErrorAudio;
	
	public GameObject childObj;
	public GameObject chilIceObj;
	public GameObject manObj;
	public GameObject oldWomanObj;
	public GameObject dogObj;
	public GameObject birdObj;
	
	public Uni2DSprite child;
	public Uni2DSprite oldWoman;
	public Uni2DSprite ballon;
	public Uni2DSprite bird;
	public Uni2DSprite childIce;
	public Uni2DSprite dog;
	public Uni2DSprite man;
	
	public Uni2DSprite apple0;
	public Uni2DSprite apple1;
	public Uni2DSprite apple2;
	public Uni2DSprite apple3;
	public Uni2DSprite apple4;
	public Uni2DSprite apple5;
	public Uni2DSprite apple6;
	public Uni2DSprite apple7;
	
	/// <summary>
	/// numAnimIceBoy counts the ice child's blinks between plain clips; heartTouch stops the dog
	/// from sending the surprise event more than once.
	/// </summary>
	int numAnimIceBoy = 0;
	bool heartTouch = false;
	
	void Start () 
	{
		// The walk stops two child-widths plus 1 unit short of the old woman. With her at x = 4
		// and a collider width of 1, the target is 4 − 2 × 1.5 = 1.
		iTween.MoveTo(childObj, iTween.Hash("x", oldWomanObj.transform.position.x - 2 * (childObj.collider.bounds.size.x + 0.5), "time", ArrivalDuration, "onComplete","childSpeak", "oncompletetarget", gameObject, "oncompleteparams", childObj, "easetype", iTween.EaseType.linear));
		// Zero-distance moves act as timers; each completion calls parpadeo with the object, which
		// then schedules the next call itself.
		iTween.MoveBy(chilIceObj, iTween.Hash("x", 0, "delay" , 3, "onComplete","parpadeo", "oncompletetarget", gameObject, "oncompleteparams", chilIceObj, "easetype", iTween.EaseType.linear));
		iTween.MoveBy(manObj, iTween.Hash("x", 0, "delay" , 2, "onComplete","parpadeo", "oncompletetarget", gameObject, "oncompleteparams", manObj, "easetype", iTween.EaseType.linear));
		iTween.MoveBy(dogObj, iTween.Hash("x", 0, "delay" , 0.5, "onComplete","parpadeo", "oncompletetarget", gameObject, "oncompleteparams", dogObj, "easetype", iTween.EaseType.linear));
		iTween.MoveBy(birdObj, iTween.Hash("x", 0, "delay" , 5, "onComplete","parpadeo", "oncompletetarget", gameObject, "oncompleteparams", birdObj, "easetype", iTween.EaseType.linear));
		stateSheet = GameStaticValues.SHEET6_STATE_INIT;
	}
	
	/// <summary>
	/// Picks the animation by the GameObject's exact name and reschedules itself with the same
	/// delay. A name that matches no branch gets no new timer, so its loop stops.
	/// </summary>
	void parpadeo(GameObject character)
	{
		if(character.name.Equals( "childIce"))
		{
			// Calls 1 to 5 play the blink, call 6 plays the plain clip and resets the count, so
			// the cycle repeats every six calls, 3 seconds apart.
			if(numAnimIceBoy < 5)
			{
				childIce.spriteAnimation.Play("AnimationClip_childIceBlink");
				numAnimIceBoy++;
			}
			else
			{
				childIce.spriteAnimation.Play("AnimationClip_childIce");
				numAnimIceBoy = 0;
			}
			iTween.MoveBy(character, iTween.Hash("x", 0, "delay" , 3, "onComplete","parpadeo", "oncompletetarget", gameObject, "oncompleteparams", character));
		}
		else if(character.name.Equals( "man"))
		{
			man.spriteAnimation.Play("AnimationClip_quiq_blink");
			iTween.MoveBy(character, iTween.Hash("x", 0, "delay" , 2, "onComplete","parpadeo", "oncompletetarget", gameObject, "oncompleteparams", character));
		}
		else if(character.name.Equals( "dog"))
		{
			// Random.Range with int bounds excludes the upper bound, so this yields 0 or 1 and the
			// dog blinks on about half of its 0.5 second ticks.
			if(UnityEngine.Random.Range(0,2) == 1)
			{
				dog.spriteAnimation.Play("AnimationClip_dogBlink");
			}
			else
			{
				dog.spriteAnimation.Play("AnimationClip_dog");
			}
			iTween.MoveBy(character, iTween.Hash("x", 0, "delay" , 0.5, "onComplete","parpadeo", "oncompletetarget", gameObject, "oncompleteparams", character));
		}
		else if(character.name.Equals( "birds_0"))
		{
			bird.spriteAnimation.Play("AnimationClip_birdBlink");
			// The bird loop always reschedules on birdObj rather than on the object passed in.
			iTween.MoveBy(birdObj, iTween.Hash("x", 0, "delay" , 5, "onComplete","parpadeo", "oncompletetarget", gameObject, "oncompleteparams", birdObj));
		}
	}
	
	void squirrelChange(GameObject obj)
	{
	}
	
	void Update () 
	{
		RaycastHit hit;
		Ray ray = new Ray();
		bool tap = false;
		// Only releases count here, from the first touch or the left mouse button.
		if(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended)
		{
			ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
			tap = true;
			}
		else if(Input.GetMouseButtonUp(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			tap = true;
		}
		
		if(tap )
		{
			
			
			if(Physics.Raycast(ray, out hit))
			{
				if(stateSheet == GameStaticValues.SHEET6_STATE_INTERACTIVE)
				{
					// The birds are checked before heartTouch, so they keep dancing after the
					// surprise has fired.
					if(hit.collider.name == "birds_0" || hit.collider.name == "birds_1")
					{
						bird.spriteAnimation.Play("AnimationClip_birdsDance");
						audio.clip = BirdsAudio;
						audio.Play();
					}
					else if(!heartTouch)
					{
						if(hit.collider.name == "dog")
						{	

							Debug.Log("corazon ");
							Surprise.SendEvent("touch");
							heartTouch = true;
						}
					}
				}
				else if(stateSheet == GameStaticValues.SHEET6_STATE_RETO_BASIC)
				{
					// One tap on the man completes the basic challenge.
					if(hit.collider.name == "man")
					{
						stateSheet = GameStaticValues.SHEET6_STATE_RETO_SUPERADO;
					}
				}
				else if (stateSheet == GameStaticValues.SHEET6_STATE_RETO_HARD)
				{
					// Apple 7 is always accepted and starts the chain. Each later apple checks
					// only that its predecessor shows its face clip, so after 7, 6 and 5 have been
					// tapped, tapping 5 again still passes.
					if(hit.collider.name == "Sprite_appleFace7")
					{
						apple7.spriteAnimation.Play("AnimationClip_appleFace7");
					}
					else if(hit.collider.name == "Sprite_appleFace6")
					{
						// Tapping apple 6 before apple 7 shows its face fails the round. Because
						// resetApples puts every apple back on its number clip, the next round
						// must start again from apple 7.
						if(apple7.spriteAnimation.Name == "AnimationClip_appleFace7")
						{
							apple6.spriteAnimation.Play("AnimationClip_appleFace6");
						}
						else
						{
							failAdvancedChallenge();
						}
					}
					else if(hit.collider.name == "Sprite_appleFace5")
					{
						if(apple6.spriteAnimation.Name == "AnimationClip_appleFace6")
						{
							apple5.spriteAnimation.Play("AnimationClip_appleFace5");
						}
						else
						{
							failAdvancedChallenge();
						}
					}
					else if(hit.collider.name == "Sprite_appleFace4")
					{
						if(apple5.spriteAnimation.Name == "AnimationClip_appleFace5")
						{
							apple4.spriteAnimation.Play("AnimationClip_appleFace4");
						}
						else
						{
							failAdvancedChallenge();
						}
					}
					else if(hit.collider.name == "Sprite_appleFace3")
					{
						Debug.Log("apple3");
						if(apple4.spriteAnimation.Name == "AnimationClip_appleFace4")
						{
							apple3.spriteAnimation.Play("AnimationClip_appleFace3");
						}
						else
						{
							failAdvancedChallenge();
						}
					}
					else if(hit.collider.name == "Sprite_appleFace2")
					{
						Debug.Log("apple2");
						if(apple3.spriteAnimation.Name == "AnimationClip_appleFace3")
						{
							apple2.spriteAnimation.Play("AnimationClip_appleFace2");
						}
						else
						{
							failAdvancedChallenge();
						}
					}
					else if(hit.collider.name == "Sprite_appleFace1")
					{
						Debug.Log("apple1");
						if(apple2.spriteAnimation.Name == "AnimationClip_appleFace2")
						{
							apple1.spriteAnimation.Play("AnimationClip_appleFace1");
						}
						else
						{
							failAdvancedChallenge();
						}
					}
					else if(hit.collider.name == "Sprite_appleFace0")
					{
						// Apple 0 closes the chain and marks the challenge passed.
						if(apple1.spriteAnimation.Name == "AnimationClip_appleFace1")
						{
							apple0.spriteAnimation.Play("AnimationClip_appleFace0");
							stateSheet = GameStaticValues.SHEET6_STATE_RETO_SUPERADO;
						}
						else
						{
							failAdvancedChallenge();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// No branch of Update handles SHEET6_STATE_RETO_FAIL, so apple taps do nothing until
	/// stateSheet is changed again.
	/// </summary>
	public void failAdvancedChallenge()
	{
		resetApples();
		stateSheet = GameStaticValues.SHEET6_STATE_RETO_FAIL;
	}
	
	/// <summary>
	/// Puts all eight apples on their face clips, the same state that a full correct sequence of
	/// taps builds.
	/// </summary>
	public void setApples()
	{
		apple0.spriteAnimation.Play("AnimationClip_appleFace0");
		apple1.spriteAnimation.Play("AnimationClip_appleFace1");
		apple2.spriteAnimation.Play("AnimationClip_appleFace2");
		apple3.spriteAnimation.Play("AnimationClip_appleFace3");
		apple4.spriteAnimation.Play("AnimationClip_appleFace4");
		apple5.spriteAnimation.Play("AnimationClip_appleFace5");
		apple6.spriteAnimation.Play("AnimationClip_appleFace6");
		apple7.spriteAnimation.Play("AnimationClip_appleFace7");
	}
	
	/// <summary>
	/// Puts every apple back on its number clip, which makes every predecessor check in Update fail
	/// until apple 7 is tapped again.
	/// </summary>
	public void resetApples()
	{
		apple0.spriteAnimation.Play("AnimationClip_AppleNumber0");
		apple1.spriteAnimation.Play("AnimationClip_AppleNumber1");
		apple2.spriteAnimation.Play("AnimationClip_AppleNumber2");
		apple3.spriteAnimation.Play("AnimationClip_AppleNumber3");
		apple4.spriteAnimation.Play("AnimationClip_AppleNumber4");
		apple5.spriteAnimation.Play("AnimationClip_AppleNumber5");
		apple6.spriteAnimation.Play("AnimationClip_AppleNumber6");
		apple7.spriteAnimation.Play("AnimationClip_AppleNumber7");
	}
	
	void childSpeak(GameObject obj)
	{
		// Stops this object's AudioSource as the child halts in front of the old woman.
		audio.Stop();
		child.spriteAnimation.Play("child6Stop");
		// Waits ConversationDuration seconds, then goToOldWoman starts the final walk.
		iTween.MoveBy(obj, iTween.Hash("x", 0, "delay" , ConversationDuration ,"onComplete","goToOldWoman", "oncompletetarget", gameObject, "oncompleteparams", obj, "easetype", iTween.EaseType.linear));
	
	}
	
	void goToOldWoman(GameObject obj)
	{
		child.spriteAnimation.Play("child6Walk");
		// Covers the last 7 units in 2 seconds at constant speed, then arriveToOldWoman plays the
		// hand-over clips.
		iTween.MoveBy(obj, iTween.Hash("x", 7f, "time" , 2 , "onComplete","arriveToOldWoman", "oncompletetarget", gameObject, "oncompleteparams", obj, "easetype", iTween.EaseType.linear));

	}
	
	void arriveToOldWoman(GameObject obj)
	{
		child.spriteAnimation.Play("AnimationClip6_childHand");
		oldWoman.spriteAnimation.Play("AnimationClip_oldWoman");
	}
	
}
