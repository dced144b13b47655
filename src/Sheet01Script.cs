/*
 * Runs a tap-driven scene: Start launches looping iTween movements (the chef walking back and
 * forth, idle fly paths, the bird bobbing) and schedules repeating cat sprite animations with
 * InvokeRepeating. Update raycasts the first new touch each frame and branches on stateSheet. In
 * INTERACTIVE it plays local reactions or sends "touch" to LogicSurprise, and in BASIC it forwards
 * bird taps to LogicBasic. stateSheet is public and never changed here, so other code must set it
 * to move between stages. The bucket reactions use guard flags that delayed callbacks (Invoke or
 * iTween onComplete) restore, so repeat taps are ignored until each sequence ends.
 */
using UnityEngine;

public class Sheet01Script : MonoBehaviour {

	/// <summary>
	/// Consecutive state values 0 to 4; Update reacts only to INTERACTIVE and BASIC, so in any
	/// other state taps do nothing.
	/// </summary>
	public static readonly int SHEET1_STATE_INIT = 0;
	public static readonly int SHEET1_STATE_INTERACTIVE = SHEET1_STATE_INIT+1;
	public static readonly int SHEET1_STATE_BASIC = SHEET1_STATE_INTERACTIVE+1;
	public static readonly int SHEET1_STATE_HARD = SHEET1_STATE_BASIC+1;
	public static readonly int SHEET1_STATE_SUPERADO = SHEET1_STATE_HARD+1;
	
	public GameObject catBlackObj;
	public GameObject birdObj;
	public GameObject chefObj;
	public GameObject flyObj_1;
	public GameObject flyObj_2;
	public GameObject flyObj_3;
	public GameObject coverL;
	public GameObject coverR;
	public GameObject rainBow;
	public GameObject garbage;

	public PlayMakerFSM LogicSurprise;
	public PlayMakerFSM LogicBasic;
	public PlayMakerFSM LogicAdvanced;

	public Uni2DSprite catMother;
	public Uni2DSprite catBlue;
	public Uni2DSprite catBlack;
	public Uni2DSprite catOrange;
	public Uni2DSprite catRed;
	public Uni2DSprite catWhite;
	public Uni2DSprite catPink;
	public Uni2DSprite catYellow;
	public Uni2DSprite letter;
	public Uni2DSprite tulipa;

	private float timerScene;
	/// <summary>
	/// True while the right bucket accepts a tap; cleared on tap and restored by finishBucketR two
	/// seconds later.
	/// </summary>
	private bool coverRActived = true;
	private bool coverLActived = true;
	private bool flyFly;
	private Vector3 originCoverR;
	/// <summary>
	/// Start positions saved on tap so finishBucketR can snap the cover and rainbow back after
	/// their path tweens move them.
	/// </summary>
	private Vector3 originRainBow;

	/// <summary>
	/// Set on the first robot tap and never reset here, so LogicSurprise receives "touch" at most
	/// once.
	/// </summary>
	private bool robotTouch;
	
	public AudioClip rainBowClip;
	public AudioClip dirtClip;
	
	public int stateSheet = SHEET1_STATE_INIT;

	private bool catBlackPush;
	private bool catMomPush;
	private bool catBluePush;
	private bool catRedPush;
	private bool catYellowPush;
	private bool catWhitePush;
	private bool catOrangePush;
	private bool catPinkPush;
	
	private int numCatPush;

	void Start () {
	
		// Begins the chef loop: each leg's onComplete starts the opposite leg, and
		// oncompleteparams hands chefObj to the callback.
		iTween.MoveTo(chefObj, iTween.Hash("x", 15, "time", 10, "onComplete", "chefMoveR", "oncompletetarget", gameObject, "oncompleteparams", chefObj) );
		// The black cat walks to x=3 over 13 s, then finishBlack stops its animation.
		iTween.MoveTo(catBlackObj, iTween.Hash("x", 3, "time", 13, "onComplete", "finishBlack", "oncompletetarget", gameObject, "oncompleteparams", catBlackObj) );
		iTween.MoveTo(flyObj_1, iTween.Hash("path", iTweenPath.GetPath("fly_idle"), "time", 1,"looptype", "pingPong") );
		iTween.MoveTo(flyObj_2, iTween.Hash("path", iTweenPath.GetPath("fly_idle_2"), "time", 1,"looptype", "pingPong") );
		iTween.MoveTo(flyObj_3, iTween.Hash("path", iTweenPath.GetPath("fly_idle_3"), "time", 1,"looptype", "pingPong") );
		iTween.MoveBy(birdObj, iTween.Hash("y",1,"time",1,"looptype", "pingPong"));
		
		rainBow.SetActive(false);
		garbage.SetActive(false);
		// Arguments are the method name, the first delay and the repeat interval: motherParpadeo
		// fires at 2 s, then at 7, 12 and so on. The names must match the methods exactly,
		// spelling included.
		InvokeRepeating("motherParpadeo", 2, 5);
		InvokeRepeating("blueParpadeo", 1, 7);
		InvokeRepeating("orangeParpadeo", 3, 6);
		InvokeRepeating("redPardadeo", 3, 2);
		InvokeRepeating("whitePardadeo", 1, 1);
		InvokeRepeating("pinkPardadeo", 1, 5);
	}
	
	void Update (){
		// Grows at a quarter of real time: after 8 s it holds 2.
		timerScene = timerScene + Time.deltaTime / 4; 
		// Only the first touch, and only in its Began phase, counts, so holding a finger down does
		// not retrigger.
		if (Input.touchCount > 0 && Input.touches [0].phase == TouchPhase.Began) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.touches [0].position);
			// Objects are told apart only by collider name, so renaming scene objects silently
			// stops these branches from matching.
			if (Physics.Raycast (ray, out hit)) {
				if(stateSheet == SHEET1_STATE_INTERACTIVE){
					if(hit.collider.name == "lettler"){
						// Toggles between two clips based on the current clip name; any other
						// current clip switches to the Chinese one.
						if(letter.spriteAnimation.Name == "AnimationClip_letterChinese"){
							letter.spriteAnimation.Play("AnimationClip_letterSpanish");
						}else{
							letter.spriteAnimation.Play("AnimationClip_letterChinese");
						}
					}else if(hit.collider.name == "tulipa"){
						if(tulipa.spriteAnimation.Name == "AnimationClip_tulipa1"){
							tulipa.spriteAnimation.Play("AnimationClip_tulipa2");
							Debug.Log("tulipa 1");
						}else{
							tulipa.spriteAnimation.Play("AnimationClip_tulipa1");
							Debug.Log("tulipa 2");
						}
					}else if(hit.collider.name.Contains("fly")){
						flyFly = true;
						iTween.MoveTo(flyObj_1, iTween.Hash("path", iTweenPath.GetPath("fly_1"), "time", 5) );
						iTween.MoveTo(flyObj_2, iTween.Hash("path", iTweenPath.GetPath("fly_2"), "time", 5) );
						iTween.MoveTo(flyObj_3, iTween.Hash("path", iTweenPath.GetPath("fly_3"), "time", 5, "onComplete", "finishFly", "oncompletetarget", gameObject) );
					}else if (hit.collider.name == "catYellow"){
						catYellow.spriteAnimation.Play("AnimationClip_catyellow");
					}else if (hit.collider.name == "bucketRight" && coverRActived){
						coverRActived = false;
						rainBow.SetActive(true);
						originCoverR = coverR.transform.position;
						originRainBow = rainBow.transform.position;
						iTween.MoveTo(coverR, iTween.Hash("path",iTweenPath.GetPath("rainBow"),"time",1));
						iTween.MoveTo(rainBow, iTween.Hash("path",iTweenPath.GetPath("rainbow_2"),"time",1));
						// The reset runs 2 s after the 1 s tweens start, so both paths have
						// finished before positions are restored.
						Invoke("finishBucketR", 2);
						// The clip is swapped on this component's AudioSource, which cuts off any
						// sound already playing.
						audio.clip = rainBowClip;
						audio.Play();
					}else if (hit.collider.name == "bucketLeft" && coverLActived){
						coverLActived = false;
						garbage.SetActive(true);
						audio.clip = dirtClip;
						audio.Play();
						Invoke("finishBucketL", 2);
					}else if(hit.collider.name == "robot" && robotTouch == false){//si el robot reacciona es un sorprendente
						Debug.Log("Cara sonriente ");
						robotTouch = true;
						LogicSurprise.SendEvent("touch");
					}
				}else if (stateSheet == SHEET1_STATE_BASIC){
					if(hit.collider.name == "bird"){
						LogicBasic.SendEvent("touch");
					}
				}else if (stateSheet == SHEET1_STATE_HARD){

				}
			}
		}
	}
	
	/// <summary>
	/// Hides the rainbow, restores the saved positions and re-enables the right bucket.
	/// </summary>
	void finishBucketR(){
		rainBow.SetActive(false);
		coverR.transform.position = originCoverR;
		rainBow.transform.position = originRainBow;
		coverRActived = true;
	}
	
	void finishBucketL(){
		garbage.SetActive(false);
		coverLActived = true;
	}
	
	void motherParpadeo(){
		catMother.spriteAnimation.Play("AnimationClip_motherCat");
	}
	
	void blueParpadeo(){
		catBlue.spriteAnimation.Play("AnimationClip_catBlue");
	}
	
	void orangeParpadeo(){
		catOrange.spriteAnimation.Play("AnimationClip_catOrangen");
	}
	
	void redPardadeo(){
		catRed.spriteAnimation.Play("AnimationClip_catRed");
	}
	
	void whitePardadeo(){
		catWhite.spriteAnimation.Play("AnimationClip_catWhite");
	}
	
	void pinkPardadeo(){
		catPink.spriteAnimation.Play("AnimationClip_catPink");
	}
	
	void parpadeo(GameObject cat){
		if(cat.name.Equals("mother")){
			catMother.spriteAnimation.Play("AnimationClip_motherCat");
		}
	}
	
	void chefMoveR(GameObject chef){
		// Negates the x scale to mirror the sprite before it walks back. The chef then goes to
		// x=-2 over 7 s, and chefMoveL sends it back to x=15 over 10 s, without end.
		chefObj.transform.localScale = new Vector3(chefObj.transform.localScale.x * -1, chefObj.transform.localScale.y, chefObj.transform.localScale.z);
		iTween.MoveTo(chef, iTween.Hash("x", -2, "time", 7, "onComplete", "chefMoveL", "oncompletetarget", gameObject , "oncompleteparams", chef));
	}
	
	void chefMoveL(GameObject chef){
		chefObj.transform.localScale = new Vector3(chefObj.transform.localScale.x * -1, chefObj.transform.localScale.y, chefObj.transform.localScale.z);
		iTween.MoveTo(chef, iTween.Hash("x", 15, "time", 10, "onComplete", "chefMoveR", "oncompletetarget", gameObject , "oncompleteparams", chef));
	}
	
	void finishBlack(){
		catBlack.spriteAnimation.Stop(true);
	}
	
	/// <summary>
	/// Replaces the one-shot tap paths with the idle ping-pong loops and clears flyFly.
	/// </summary>
	void finishFly(){
		iTween.MoveTo(flyObj_1, iTween.Hash("path", iTweenPath.GetPath("fly_idle"), "time", 1,"looptype", "pingPong"));
		iTween.MoveTo(flyObj_2, iTween.Hash("path", iTweenPath.GetPath("fly_idle_2"), "time", 1,"looptype", "pingPong") );
		iTween.MoveTo(flyObj_3, iTween.Hash("path", iTweenPath.GetPath("fly_idle_3"), "time", 1,"looptype", "pingPong") );
		
		flyFly = false;
	}
	
	
	
}
