/*
 * Runs an interactive scene whose figures animate on their own through iTween loops and
 * InvokeRepeating timers, and which reacts to taps according to the public stateSheet value. In
 * the interactive state, a tap on a named collider starts that object's reaction: a scare, a door,
 * animal sounds, a house swap or fruits appearing. In the hard state, Update arms the fruit
 * challenge once. The player then drags fruits by finger, and the pear must land on the kid and
 * the orange on the girl. Start records the fruit start positions before disableChallengeHard
 * runs, because every reset puts fruits back from that snapshot.
 */
using UnityEngine;

public class Sheet04Script : MonoBehaviour
{
	

	
	/*Void touched animated object*/
	public Uni2DSprite woman;
	public Uni2DSprite manPhone;
	public Uni2DSprite manDoor;
	public Uni2DSprite kid;
	public Uni2DSprite girl;
	public Uni2DSprite blacKid;
	public Uni2DSprite blackCat;
	public Uni2DSprite door;
	public Uni2DSprite tree;
	public Uni2DSprite nest;
	public GameObject window;
	public GameObject houseGreen;
	public GameObject housePurple;
	/// <summary>
	/// The fruit currently being dragged in the hard state, or null when nothing is held;
	/// originalPos is where it was picked up and where it returns after a wrong or empty drop.
	/// </summary>
	private GameObject objectTouch;
	private Vector3 originalPos;
	
	public GameObject[] fruits;
	public AudioClip[] audioAnimals;
	
	/*Challenge opbject touch*/
	public static readonly int SHEET4_STATE_INIT = 0;
	public static readonly int SHEET4_STATE_INTERACTIVE = SHEET4_STATE_INIT + 1;
	public static readonly int SHEET4_STATE_BASIC = SHEET4_STATE_INTERACTIVE + 1;
	public static readonly int SHEET4_STATE_HARD = SHEET4_STATE_BASIC + 1;
	public static readonly int SHEET4_STATE_SUPERADO = SHEET4_STATE_HARD + 1;
	public int stateSheet = SHEET4_STATE_INIT;
	public PlayMakerFSM ChallengeSuccess;
	public PlayMakerFSM ChallengeFailed;
	/// <summary>
	/// Index of the next clip in audioAnimals; it wraps to 0 after the last one, so with 3 clips
	/// successive taps play 0, 1, 2, 0.
	/// </summary>
	private int contadorAnimal = 0;
	private bool lampTouch;
	/// <summary>
	/// Set when the pear reaches the kid and the orange reaches the girl; success needs both, and
	/// any failure or reset clears both.
	/// </summary>
	private bool kidOK;
	private bool girlOK;
	
	void Start ()
	{
		// Starts the woman's endless walk, because womanMove schedules the next leg each time a
		// leg completes.
		iTween.MoveTo(woman.gameObject, iTween.Hash("x", -15, "time", 14, "onComplete", "womanMove", "oncompletetarget", gameObject));
		// The cat's entrance starts only after the window tween finishes, through enterCat.
		iTween.MoveTo(window, iTween.Hash("y", -1.4f, "time", 3, "onComplete", "enterCat", "oncompletetarget", gameObject));
		
		InvokeRepeating("manPhoneIdle",2.0f, 3.0f);
		InvokeRepeating("doorManIdle",1.0f, 3.0f);
		
		
		InvokeRepeating("childrensIdle",2.0f, 4.0f);
		InvokeRepeating("blackBoyIdle",3.0f, 4.0f);
		
		houseGreen.SetActive(false);
		
		
		fruitsPos = new Vector3[fruits.Length];
		for (int i = 0; i < fruitsPos.Length; i ++) {
			fruitsPos[i] = fruits[i].transform.position;
		}

		orangePos = GameObject.Find("fruit_orange").transform.position;
		pearPos = GameObject.Find("fruit_pear").transform.position;

		disableChallengeHard ();
	}

	/// <summary>
	/// Makes activateChallengeHard run once per arming. disableChallengeHard clears it, so if
	/// stateSheet is still HARD on the next frame, the challenge is set up again from scratch.
	/// </summary>
	bool challengeHardActivated = false;

	void Update () {
	
		if (stateSheet == SHEET4_STATE_HARD && !challengeHardActivated) {
			challengeHardActivated = true;
			activateChallengeHard();
		}

		if (Input.touchCount > 0)
		{
			// Only the first touch counts; ray.origin supplies the world x and y under the finger
			// for dragging.
			Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
			if(Input.touches[0].phase == TouchPhase.Began)
			{
				if (objectTouch != null && stateSheet == SHEET4_STATE_HARD) {
					objectTouch.transform.position = new Vector3(ray.origin.x , ray.origin.y, objectTouch.transform.position.z);
				}
				
				if (Physics.Raycast(ray,out hit ))
				{	
					Debug.Log("name " + hit.collider.name + ", state=" + stateSheet);
					if (stateSheet == SHEET4_STATE_INTERACTIVE)
					{
						if (hit.collider.name == "blackBoy") {
							// The scare plays only from the idle animation. Cancelling the idle
							// loop keeps it from overriding the scare; blackidBack restarts that
							// loop after the boy hides for 2 s and returns 4 s later.
							if (blacKid.spriteAnimation.Name == "sheet4_blackBoyIdle") {
								blacKid.spriteAnimation.Play("sheet4_scare");
								Invoke ("blacKidGo",2);
								CancelInvoke("blackBoyIdle");
							}
						}else if( hit.collider.name == "door"){
							door.spriteAnimation.Play("sheet4_doorOpen");
							Invoke("closeDoor",4f);
						}else if (hit.collider.name.Contains("entryPhone")){
							// Picks the clip at contadorAnimal; the loop matches indexing
							// audioAnimals[contadorAnimal] directly.
							for (int j = 0; j < audioAnimals.Length; j++) {
								if (j == contadorAnimal)
								{
									audio.clip = audioAnimals[j];
								}
							}
							audio.Play();
							contadorAnimal++;
							if (contadorAnimal > audioAnimals.Length -1)
							{
								contadorAnimal = 0;
							}
						}else if (hit.collider.name.Contains("house")){
							// Toggles which house is shown; Start hides the green one, so the
							// first tap shows green and hides purple.
							if (houseGreen.activeInHierarchy)
							{
								houseGreen.SetActive(false);
								housePurple.SetActive(true);
							}
							else 
							{
								houseGreen.SetActive(true);
								housePurple.SetActive(false);
							}
							
						}
						else if (hit.collider.name == tree.gameObject.name)
						{
							Debug.Log("touched tree");
							// Shows one fruit per tap in array order: the first fruit with alpha
							// below .01 fades in and the loop stops. fruitsAlpha counts only the
							// visible fruits passed before that, so it reaches fruits.Length just
							// when all were visible, e.g. 3 of 3, and then all fade out.
							int fruitsAlpha = 0;
							for (int i = 0; i < fruits.Length; i++)
							{
								if (fruits[i].GetComponent<Uni2DSprite>().VertexColor.a < .01f)
								{
									Debug.Log("showing fruit");
									fruits[i].GetComponent<SCFade>().StartFadeIn(1);
									break;
								}
								else
								{
									Debug.Log("fruit already visible");
									fruitsAlpha++;
								}
							}
							
							if (fruitsAlpha == fruits.Length)
							{
								Debug.Log("resetting fruits");
								for (int i = 0; i < fruits.Length; i++)
								{
									fruits[i].GetComponent<SCFade>().StartFadeOut(.2f);
								}
							}
						}
							
					} else if (stateSheet == SHEET4_STATE_BASIC) {
						// nada
					} else if (stateSheet == SHEET4_STATE_HARD) {
						// A new fruit is taken only when nothing is held, and its start point is
						// kept for a return.
						if (hit.collider.name.Contains("fruit")) {
							if (objectTouch == null)
							{
								objectTouch = hit.collider.gameObject;
								originalPos = objectTouch.transform.position;
							}
						}
					} 
					


				}
			}

			// Runs on every touch phase, so the held fruit follows the finger frame by frame.
			if (objectTouch != null && stateSheet == SHEET4_STATE_HARD)
			{
				objectTouch.transform.position = new Vector3(ray.origin.x , ray.origin.y, objectTouch.transform.position.z);
				
				if(Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
				{
					// The kid is tested before the girl, so a fruit overlapping both counts as
					// dropped on the kid.
					if (kid.gameObject.collider.bounds.Intersects(objectTouch.collider.bounds))
					{
						if (objectTouch.name == "fruit_pear")
						{
							kidOK = true;
							// The delivered fruit fades out and can no longer be picked up.
							objectTouch.collider.enabled = false;
							SCFade fade = objectTouch.GetComponent<SCFade>();
							if(fade)
							{
								fade.StartFadeOut(.5f);
							}
						}
						else
						{
							// A wrong fruit goes back, and the whole challenge resets and reports
							// failure through the FSM.
							objectTouch.transform.position = originalPos;
							disableChallengeHard();
							ChallengeFailed.SendEvent("touch");
						}
					} 
					else if (girl.gameObject.collider.bounds.Intersects(objectTouch.collider.bounds))
					{
						if (objectTouch.name == "fruit_orange")
						{
							girlOK = true;
							objectTouch.collider.enabled = false;
							SCFade fade = objectTouch.GetComponent<SCFade>();
							if(fade)
							{
								fade.StartFadeOut(.5f);
							}
						}
						else
						{
							objectTouch.transform.position = originalPos;
							disableChallengeHard();
							ChallengeFailed.SendEvent("touch");
						}
					}
					else
					{
						// Dropping outside both children just returns the fruit, with no penalty.
						objectTouch.transform.position = originalPos;
					}
					
					if (kidOK && girlOK)
					{
						ChallengeSuccess.SendEvent("touch");
						disableChallengeHard();
					}
					
					// Releases the hold after every drop, whatever its outcome.
					objectTouch = null;
				}
			}
		}
	}
	
	void blacKidGo()
	{
		blacKid.gameObject.SetActive(false);
		Invoke("blackidBack",4);
	}
	
	void closeDoor ()
	{
		door.spriteAnimation.Play("sheet4_doorClose");
	}
	
	void blackidBack()
	{
		blacKid.gameObject.SetActive(true);
		InvokeRepeating("blackBoyIdle",3.0f, 4.0f);
	}
	
	
	void manPhoneIdle()
	{
		manPhone.spriteAnimation.Play("sheet4_manPhone");
	}
	
	void doorManIdle(){
		manDoor.spriteAnimation.Play("sheet4_doorMan");
	}
	
	void childrensIdle(){
		kid.spriteAnimation.Play("sheet4_kid");
		girl.spriteAnimation.Play("sheet4_girl");
	}
	
	void blackBoyIdle()
	{
		blacKid.spriteAnimation.Play("sheet4_blackBoyIdle");
	}
	
	/// <summary>
	/// The cat walks to x = -0.5 over 14 s, then finishIntro decides whether it needs another move.
	/// </summary>
	void enterCat()
	{
		iTween.MoveTo(blackCat.gameObject, iTween.Hash("x", -0.5f, "time", 14, "onComplete", "finishIntro", "oncompletetarget", gameObject));
	}
	
	void tweenToFinish () 
	{
		iTween.MoveTo(blackCat.gameObject, iTween.Hash("x", -0.5f, "time", 6, "onComplete", "doFinishIntro", "oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// If the cat ends right of x = 0, a shorter 6 s tween moves it to x = -0.5 before its
	/// animation stops; otherwise the animation stops at once.
	/// </summary>
	public void finishIntro ()
	{
		if (blackCat.transform.position.x > 0) {
			tweenToFinish();
		} else {
			doFinishIntro();
		}
	}
	
	void doFinishIntro ()
	{
		blackCat.spriteAnimation.Stop(true);
	}
	
	/// <summary>
	/// Mirrors the woman by negating scale.x, then sends her to the opposite edge. From x below 0
	/// she goes to 15, otherwise to -15, 14 s per leg, and each completion calls this again.
	/// </summary>
	void womanMove()
	{
		woman.gameObject.transform.localScale = new Vector3(woman.gameObject.transform.localScale.x * -1, woman.gameObject.transform.localScale.y, woman.gameObject.transform.localScale.z);

		if(woman.gameObject.transform.position.x < 0)
		{
			iTween.MoveTo(woman.gameObject, iTween.Hash("x", 15, "time", 14, "onComplete", "womanMove", "oncompletetarget", gameObject));
		}
		else
		{
			iTween.MoveTo(woman.gameObject, iTween.Hash("x", -15, "time", 14, "onComplete", "womanMove", "oncompletetarget", gameObject));
		}
	}
	
	/// <summary>
	/// Reused by each raycast in Update to hold the hit collider.
	/// </summary>
	RaycastHit hit;
	Vector3[] fruitsPos;

	/// <summary>
	/// Fades out only fruits that are still fairly opaque (alpha above .2) and moves every fruit
	/// back to its position recorded in Start.
	/// </summary>
	void resetFruits ()
	{
		for (int i = 0; i < fruits.Length; i++)
		{
			if (fruits[i].GetComponent<Uni2DSprite>().VertexColor.a > .2f)
			{
				fruits[i].GetComponent<SCFade>().StartFadeOut(1);
			}
			fruits[i].transform.position = fruitsPos[i];
		}
	}

	Vector3 orangePos;
	Vector3 pearPos;

	/// <summary>
	/// Hides the fruits, drops any held one, clears both delivery flags and turns fruit colliders
	/// off so raycasts ignore them until the challenge is armed again.
	/// </summary>
	void disableChallengeHard ()
	{
		challengeHardActivated = false;
		objectTouch = null;
		resetFruits ();
		for (int i = 0; i < fruits.Length; i++)
		{
			fruits[i].collider.enabled = false;
			fruits[i].gameObject.transform.position = fruitsPos[i];
			kidOK = false;
			girlOK = false;
		}
	}
	
	/// <summary>
	/// Fades every fruit in and makes it pickable. z is forced to -8 while x and y stay, and
	/// disableChallengeHard later restores the recorded positions, z included.
	/// </summary>
	void activateChallengeHard ()
	{
		objectTouch = null;
		resetFruits ();
		for (int i = 0; i < fruits.Length; i++)
		{
			fruits[i].GetComponent<SCFade>().StartFadeIn(1);
			fruits[i].collider.enabled = true;
			Vector3 pos = fruits[i].gameObject.transform.position;
			fruits[i].gameObject.transform.position = new Vector3(pos.x, pos.y, -8f);
			
			kidOK = false;
			girlOK = false;
		}
	}
}
