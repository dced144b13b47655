/*
 * Drives one story page. Start walks the child in and uses zero-distance iTween moves as timers
 * that call the idle callbacks, and Update turns each press or release into a raycast whose
 * meaning depends on stateSheet. In the interactive state, taps play sign, smoke and surprise
 * effects, and in the basic challenge a tap on the chef sets SHEET5_STATE_RETO_SUPERADO. In the
 * hard challenge, madeleines cloned by BeginTransition are pressed, dragged and released over the
 * box whose name matches their colour. Four transition flags, set by the transition methods and
 * the box tween callbacks, decide when drops are accepted.
 */
using UnityEngine;
using System;
using System.Collections;

public class Tale01Sheet05 : MonoBehaviour 
{
	public PlayMakerFSM ChallengeBasic;
	public PlayMakerFSM ChallengeAdvanced;
	public PlayMakerFSM Surprise;
	
	public float WalkInTime = 4f;
	public GameObject childGO;
	public GameObject chefGO;
	public GameObject doveGO;
	public GameObject smokeGO;
	public GameObject singGO;

	
	public GameObject boxRed;
	public GameObject boxOrange;
	public GameObject boxBlack;
	public GameObject magdalenaNormal;
	public Uni2DSprite child;
	public Uni2DSprite chef;
	public Uni2DSprite smoke;
	public Uni2DSprite dove;
	
	public Uni2DSprite sign;
	
	public GameObject[] madelainRedArray;
	public GameObject[] madelainOrangeArray;
	
	public GameObject[] madelainBlackArray;
	
	/// <summary>
	/// Holds the clones made by BeginTransition that have not yet been dropped in the right box;
	/// Update removes each correct drop, and the hard challenge ends when the count reaches zero.
	/// </summary>
	public ArrayList listMadeleine= new ArrayList();
	
	public AudioClip audioSmoke;
	
	[SerializeField]
	SelectImageEngine selectImageEngine;
	
	float timerScene = 0f;
	
	/// <summary>
	/// Chooses which branch of Update handles input. It is public so the sheet controller can set
	/// it, and Update itself sets SHEET5_STATE_RETO_SUPERADO on success.
	/// </summary>
	public int stateSheet = GameStaticValues.SHEET5_STATE_INIT;
	RaycastHit hit;
	/// <summary>
	/// Madeleine picked up by the last press in the hard challenge, and the position it had at that
	/// moment, so a wrong drop can put it back.
	/// </summary>
	GameObject objectTouch;
	Vector3 originalPos;
	/// <summary>
	/// Counts childIdle calls between plays of the child's clip 2.
	/// </summary>
	int childCountAnimations;

	/// <summary>
	/// Clones are scaled by this factor; sDisplaceY is 35 × 0.07 = 2.45 world units, the distance
	/// the boxes rise in BeginTransition and fall in EndTransition.
	/// </summary>
	static readonly float origToLocalCameraScaleFactor = .07f;
	static readonly float sDisplaceY = 35*origToLocalCameraScaleFactor;
	public Texture2D madeleineRed;
	public Texture2D madeleineOrange;
	public Texture2D madeleineBlack;
	/// <summary>
	/// Correct drops since the last BeginTransition.
	/// </summary>
	int numMagdalenas;
	/// <summary>
	/// BeginTransition sets BeginStarted and clears BeginFinished. BeginTransitionFinished sets
	/// BeginFinished and clears both End flags. EndTransition sets all but EndFinished, and
	/// EndTransitionFinished sets all four.
	/// </summary>
	bool  challengeTransitionBeginStarted = false,
		  challengeTransitionBeginFinished = false,
		  challengeTransitionEndStarted = false,
		  challengeTransitionEndFinished = false;
	
	void Start () 
	{
		stateSheet = GameStaticValues.SHEET5_STATE_INIT;
		// The child walks to x = -5 at constant speed after a 1 second delay; initScene runs when
		// it arrives.
		iTween.MoveTo(childGO, iTween.Hash("x", -5, "time", WalkInTime, "delay" , 1f, "onComplete","initScene", "oncompletetarget", gameObject, "oncompleteparams", child, "easetype", iTween.EaseType.linear));
		// A MoveBy of zero distance moves nothing and serves only as a delay whose completion
		// calls doveIdle, with looptype loop repeating it; the smoke line does the same with 15
		// seconds and smokeIdle.
		iTween.MoveBy(doveGO, iTween.Hash("x", 0, "delay" , 5, "looptype", "loop", "onComplete","doveIdle", "oncompletetarget", gameObject, "oncompleteparams", dove));
		iTween.MoveBy(smokeGO, iTween.Hash("x", 0, "delay" , 15, "looptype", "loop", "onComplete","smokeIdle", "oncompletetarget", gameObject, "oncompleteparams", smoke));
	}
	
	void Update () 
	{
		// Scene time runs at a quarter of real time; the success branches reset it to 0.
		timerScene = timerScene + (Time.deltaTime/4);
		RaycastHit hit;
		Ray ray = new Ray();
		bool tap = false,pressed = false;
		// A release (touch ended or left mouse up) counts as a tap and a press (touch began or
		// left mouse down) as pressed. The else chain lets only one through per frame, releases
		// are checked first, and only the first touch is read.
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
		else if(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began )
		{
			ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
			pressed = true;
		}
		else if(Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			pressed = true;
		}
		
		if(tap )
		{
			// A release that hits no collider does nothing, so a held madeleine stays selected.
			if(Physics.Raycast(ray, out hit))
			{
				if(stateSheet == GameStaticValues.SHEET5_STATE_INTERACTIVE)
				{
					if(hit.collider.name == "sign")
					{
						// Plays the sign sound only when it is not already playing, so rapid taps
						// do not restart it.
						AudioSource signAudio = this.sign.gameObject.GetComponent<AudioSource>();
						if(!signAudio.isPlaying)
						{
							signAudio.Play();
						}
						// Each tap starts a single 10 second timer on smokeGO that calls signOn or
						// signOff; taps while the sign is lit start none.
						if(this.sign.spriteAnimation.Name == "AnimationClip_cartelNormal")
						{
							this.sign.spriteAnimation.Play("AnimationClip_signLight");
							iTween.MoveBy(smokeGO, iTween.Hash("x", 0, "delay" , 10, "looptype", "none", "onComplete","signOn", "oncompletetarget", gameObject, "oncompleteparams", smoke));
						}
						else if(this.sign.spriteAnimation.Name == "AnimationClip_signMedeleine")
						{
							this.sign.spriteAnimation.Play("AnimationClip_signLight");
							iTween.MoveBy(smokeGO, iTween.Hash("x", 0, "delay" , 10, "looptype", "none", "onComplete","signOff", "oncompletetarget", gameObject, "oncompleteparams", smoke));
						}
					}
					else if(hit.collider.name == "smoke")
					{
						smoke.spriteAnimation.Play("AnimationClip_smoke");
					}
					else if(hit.collider.name == "Sprite_ElementBG_4")
					{
						Surprise.SendEvent("touch");
					}
				}
				else if(stateSheet == GameStaticValues.SHEET5_STATE_RETO_BASIC)
				{
					if(hit.collider.name == "chef")
					{
						// Setting all four flags true makes the hard-challenge guard below treat
						// the transition as already finished.
						stateSheet = GameStaticValues.SHEET5_STATE_RETO_SUPERADO;
						timerScene = 0;
						challengeTransitionBeginFinished = challengeTransitionBeginStarted =
						challengeTransitionEndFinished   = challengeTransitionEndStarted = true;
					}
				}
				else if(stateSheet == GameStaticValues.SHEET5_STATE_RETO_HARD && objectTouch!= null )
				{
					// Drops are ignored until BeginTransition has run, and again once
					// EndTransitionFinished or a basic success has set all the flags.
					if(!challengeTransitionBeginStarted)
						return;
					
					if(challengeTransitionBeginFinished && challengeTransitionEndFinished && challengeTransitionEndStarted)
						return;
					
					// && binds tighter than ||, so this reads as three box/colour pairs. A release
					// over BoxRed accepts only a madeleine whose name contains Red, such as
					// madeleineRed2 from BeginTransition.
					if((hit.collider.name == "BoxOrange") && objectTouch.name.Contains("Orange")||
						(hit.collider.name == "BoxRed") && objectTouch.name.Contains("Red") ||
						(hit.collider.name == "BoxBlack") && objectTouch.name.Contains("Black"))
					{
						listMadeleine.Remove(objectTouch);
						// Destroy takes effect after the frame. Unity's overloaded == then reports
						// objectTouch as null, which lets the next press pick up another
						// madeleine.
						UnityEngine.Object.Destroy (objectTouch);
						numMagdalenas++;
						// The last correct drop lowers the boxes, marks success for the
						// controller, and shows magdalenaNormal again, which BeginTransition hid.
						if(listMadeleine.Count == 0)
						{
							EndTransition();
							stateSheet = GameStaticValues.SHEET5_STATE_RETO_SUPERADO;
							magdalenaNormal.SetActive(true);
							timerScene = 0;
						}
					}
					else
					{
						// A release over anything but the matching box, including another box,
						// returns the madeleine to where it was pressed and clears the selection.
						objectTouch.transform.position = originalPos;
						objectTouch = null;
					}
				}
			}
		}
		else if(pressed && stateSheet == GameStaticValues.SHEET5_STATE_RETO_HARD)
		{
			if(Physics.Raycast(ray, out hit))
			{
				// A press selects a madeleine only when nothing is held. The collider names it
				// checks are the ones BeginTransition gives the clones.
				if(hit.collider.name.Contains("madeleineOrange") || hit.collider.name.Contains ("madeleineRed")|| hit.collider.name.Contains ("madeleineBlack"))
				{
					if(objectTouch == null)
					{
						objectTouch = hit.collider.gameObject;
						originalPos = objectTouch.transform.position;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs when the child's walk ends. It starts the chef and child animations and repeating
	/// timers of 8 and 5 seconds that call childIdle and chefIdle.
	/// </summary>
	void initScene(Uni2DSprite obj)
	{
		chef.spriteAnimation.Play(0);
		child.spriteAnimation.Play("AnimationClip_childTake0");
		iTween.MoveBy(childGO, iTween.Hash("x", 0, "delay" , 8, "looptype", "loop", "onComplete","childIdle", "oncompletetarget", gameObject, "oncompleteparams", child, "easetype", iTween.EaseType.linear));
		iTween.MoveBy(chefGO, iTween.Hash("x", 0, "delay" , 5, "looptype", "loop", "onComplete","chefIdle", "oncompletetarget", gameObject, "oncompleteparams", chef, "easetype", iTween.EaseType.linear));
	
	}
	
	void childIdle(Uni2DSprite obj)
	{
		// Calls 1 to 5 play clip 3. Once the count reaches 6 in the interactive state, clip 2
		// plays and the count restarts. Outside that state the count keeps growing, so the first
		// call after the state becomes interactive plays clip 2 at once.
		childCountAnimations++;
		if(childCountAnimations < 6 || stateSheet != GameStaticValues.SHEET5_STATE_INTERACTIVE)
			child.spriteAnimation.Play(3);
		else
		{
			child.spriteAnimation.Play(2);
			childCountAnimations = 0;
		}
	}
	
	void chefIdle(Uni2DSprite obj)
	{
		chef.spriteAnimation.Play("AnimationClip_chefEye1");
	}
	
	void doveIdle(Uni2DSprite obj)
	{
		dove.spriteAnimation.Play("AnimationClip_dove");
	}
	
	void smokeIdle(Uni2DSprite obj)
	{
		smoke.spriteAnimation.Play("AnimationClip_smoke");
	}
	
	/// <summary>
	/// Runs 10 seconds after a sign tap made while the normal clip showed; signOff below undoes it
	/// after a tap made during the madeleine clip.
	/// </summary>
	void signOn(Uni2DSprite obj)
	{
		this.sign.spriteAnimation.Play("AnimationClip_signMedeleine");
	}
	
	void signOff(Uni2DSprite obj)
	{
		this.sign.spriteAnimation.Play("AnimationClip_cartelNormal");
	}
	
	/// <summary>
	/// Starts a hard-challenge round by raising the boxes and filling listMadeleine with fresh
	/// clones of the three template arrays.
	/// </summary>
	public void BeginTransition()  
	{
		Debug.Log( "Begin transition called");
		// Repeated calls skip the box tween so the boxes do not rise twice, but the madeleines are
		// still re-created.
		if(!challengeTransitionBeginStarted)
		{
			// Only the orange box's tween reports completion, so BeginTransitionFinished runs once
			// for all three boxes.
			iTween.MoveBy(boxOrange,iTween.Hash("y",sDisplaceY,"time", 3, "onComplete", "BeginTransitionFinished", "oncompletetarget", gameObject));
			iTween.MoveBy(boxRed,   iTween.Hash("y",sDisplaceY,"time", 3));
			iTween.MoveBy(boxBlack, iTween.Hash("y",sDisplaceY,"time", 3));
		}
		
		challengeTransitionBeginStarted = true;
		challengeTransitionBeginFinished = false;
		numMagdalenas = 0;
		// The new list replaces the old one without destroying its clones; the controller's
		// disableChallenge destroys listed clones before a round starts.
		listMadeleine = new ArrayList();
		for(int i=0; i<madelainRedArray.Length; i++)
		{
			// Each template is cloned at its own position and rotation and attached to the
			// template's grandparent. It is made draggable and shrunk by 0.07 in x and y with z
			// unchanged, so a template x scale of 20 gives 1.4. Its name, madeleineRed plus index,
			// is what Update matches on press and drop.
			GameObject magNew = (GameObject)Instantiate( madelainRedArray[i], madelainRedArray[i].transform.position,  madelainRedArray[i].transform.rotation);
			magNew.transform.parent = madelainRedArray[i].transform.parent.gameObject.transform.parent;
			magNew.GetComponent<TBDragToMove>().enabled = true;
			magNew.transform.localScale= new Vector3(origToLocalCameraScaleFactor*madelainRedArray[i].transform.localScale.x,origToLocalCameraScaleFactor*madelainRedArray[i].transform.localScale.y,madelainRedArray[i].transform.localScale.z);
			magNew.renderer.material.mainTexture = madeleineRed;
			magNew.name = "madeleineRed" + i;
			listMadeleine.Add(magNew);
			
		}
		for(int i=0; i<madelainOrangeArray.Length; i++)
		{
			// Same as the red loop, with the orange texture and name prefix.
			GameObject magNew = (GameObject)Instantiate( madelainOrangeArray[i], madelainOrangeArray[i].transform.position,  madelainOrangeArray[i].transform.rotation);
			magNew.transform.parent = madelainOrangeArray[i].transform.parent.gameObject.transform.parent;
			magNew.GetComponent<TBDragToMove>().enabled = true;
			magNew.transform.localScale= new Vector3(origToLocalCameraScaleFactor*madelainOrangeArray[i].transform.localScale.x,origToLocalCameraScaleFactor*madelainOrangeArray[i].transform.localScale.y,madelainOrangeArray[i].transform.localScale.z);
			magNew.renderer.material.mainTexture = madeleineOrange;
			magNew.name = "madeleineOrange" + i;
			listMadeleine.Add(magNew);
		}
		for(int i=0; i<madelainBlackArray.Length; i++)
		{
			// Same again, with the black texture and name prefix.
			GameObject magNew = (GameObject)Instantiate( madelainBlackArray[i],  madelainBlackArray[i].transform.position,    madelainBlackArray[i].transform.rotation);
			magNew.transform.parent =  madelainBlackArray[i].transform.parent.gameObject.transform.parent;
			magNew.GetComponent<TBDragToMove>().enabled = true;
			magNew.transform.localScale= new Vector3(origToLocalCameraScaleFactor*madelainBlackArray[i].transform.localScale.x,origToLocalCameraScaleFactor*madelainBlackArray[i].transform.localScale.y,madelainBlackArray[i].transform.localScale.z);
			magNew.renderer.material.mainTexture = madeleineBlack;
			magNew.name = "madeleineBlack" + i;
			listMadeleine.Add(magNew);
			
		}
		// Hidden during the round and shown again when the last madeleine is dropped.
		magdalenaNormal.SetActive(false);
	}
	
	/// <summary>
	/// Lowers the boxes by the same 2.45 units. EndTransitionFinished follows when the orange box
	/// arrives.
	/// </summary>
	public void EndTransition()  
	{
		Debug.Log( "End transition called");
		challengeTransitionBeginStarted =
		challengeTransitionBeginFinished =
		challengeTransitionEndStarted = true;
		challengeTransitionEndFinished = false;
		
		iTween.MoveBy(boxOrange,iTween.Hash("y",-sDisplaceY,"time", 3, "onComplete", "EndTransitionFinished", "oncompletetarget", gameObject));
		iTween.MoveBy(boxRed,   iTween.Hash("y",-sDisplaceY,"time", 3));
		iTween.MoveBy(boxBlack, iTween.Hash("y",-sDisplaceY,"time", 3));
	}
	
	public void BeginTransitionFinished() 
	{
		Debug.Log( "Begin transition finished");
		challengeTransitionBeginFinished = true;
		challengeTransitionEndFinished = false;
		challengeTransitionEndStarted = false;
	}
	
	public void EndTransitionFinished() 
	{
		Debug.Log( "End transition finished");
		challengeTransitionBeginStarted =
		challengeTransitionBeginFinished =
		challengeTransitionEndFinished =
		challengeTransitionEndStarted = true;
	}
	
}
