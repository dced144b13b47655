/*
 * Runs a second tap-driven scene: Start hides the water and lamp flowers, sends the black cat and
 * the butterfly moving, and gives each idle character a random but fixed animation rhythm. Update
 * raycasts the first new touch and branches on stateSheet. In INTERACTIVE it plays local
 * reactions, in BASIC it forwards flower taps to challengeBasic, and in HARD it runs an ordered
 * letter challenge. That challenge relies on the public OrderLetters and ResetLetters being called
 * from outside. OrderLetters shows the letters and shuffles them onto a circle, and both methods
 * disable or enable the LetterGeneratorArea collider and leave listLetters all false. finishBlack
 * is both the cat's tween callback and a public entry point, guarded so it runs once.
 */
using UnityEngine;
using System;

public class Sheet02Script : MonoBehaviour {
	public static readonly int SHEET2_STATE_INIT = 0;
	public static readonly int SHEET2_STATE_INTERACTIVE = SHEET2_STATE_INIT+1;
	public static readonly int SHEET2_STATE_BASIC = SHEET2_STATE_INTERACTIVE+1;
	public static readonly int SHEET2_STATE_HARD = SHEET2_STATE_BASIC+1;
	public static readonly int SHEET2_STATE_SUPERADO = SHEET2_STATE_HARD+1;
	
	public GameObject waterObj;
	public GameObject flowersLampObj;
	public GameObject catBlackObj;
	public GameObject curtain;
	public GameObject butterflyObj;

	public PlayMakerFSM challengeBasic;
	public PlayMakerFSM challengeAdvancedSuccess;
	public PlayMakerFSM challengeAdvancedFailure;
	public PlayMakerFSM surpriseFound;

	public Uni2DSprite motherCat;
	public Uni2DSprite catBlack;
	public Uni2DSprite catBlue;
	public Uni2DSprite catOrange;
	public Uni2DSprite catPink;
	public Uni2DSprite catWhite;
	public Uni2DSprite girl;
	public Uni2DSprite door;
	public Uni2DSprite man;
	public Uni2DSprite bird;

	//sonnidos
	public AudioClip rainBowClip;
	public AudioClip audioBird;
	
	/// <summary>
	/// girlActived and doorActived block retriggering until finishGirl or doorFinish clears them;
	/// sixTouch is never cleared, so the surprise fires once.
	/// </summary>
	private bool girlActived;
	private bool doorActived;
	private bool sixTouch;
	private bool finishedBlack;
	
	/// <summary>
	/// Indexed by the last character of the tapped collider's name: "magazine3" selects element 3.
	/// </summary>
	public GameObject[] magazines;
	public GameObject[] letters;
	
	public int stateSheet = SHEET2_STATE_INIT;
	

	/// <summary>
	/// Allocated by ResetLetters or OrderLetters, which must run before HARD-stage letter taps
	/// index it.
	/// </summary>
	private bool[] listLetters;
	
	
	void Start () {
		waterObj.SetActive(false);
		flowersLampObj.SetActive(false);

		iTween.MoveTo(catBlackObj, iTween.Hash("x", 6, "time",10,"onComplete","finishBlack", "oncompletetarget", gameObject));
		iTween.MoveTo(butterflyObj, iTween.Hash("path", iTweenPath.GetPath("butterfly"), "time",10));
		
		// Each delay is drawn from 1 to 4 s and each interval from 3 to 8 s, once at Start, so
		// every character keeps its own steady rhythm.
		InvokeRepeating("blueIdle", UnityEngine.Random.Range(1f,4f), UnityEngine.Random.Range(3f,8f));
		InvokeRepeating("orangeIdle", UnityEngine.Random.Range(1f,4f), UnityEngine.Random.Range(3f,8f));
		InvokeRepeating("pinkIdle", UnityEngine.Random.Range(1f,4f), UnityEngine.Random.Range(3f,8f));
		InvokeRepeating("whiteIdle", UnityEngine.Random.Range(1f,4f), UnityEngine.Random.Range(3f,8f));
		InvokeRepeating("manIdle", UnityEngine.Random.Range(1f,4f), UnityEngine.Random.Range(3f,8f));
		InvokeRepeating("motherCatIdle", UnityEngine.Random.Range(4f,9f), UnityEngine.Random.Range(8f,12f));
		
	}
	
	void blueIdle(){
		catBlue.spriteAnimation.Play("sheet2_blueCat");
	}
	
	void orangeIdle(){
		catOrange.spriteAnimation.Play("sheet2_orangeCat");
	}
	
	void pinkIdle(){
		catPink.spriteAnimation.Play("sheet2_pinkCat");
	}
	
	void whiteIdle(){
		catWhite.spriteAnimation.Play("sheet2_whiteCat");
	}
	
	void manIdle(){
		man.spriteAnimation.Play("sheet2_manIdle");
	}
	
	void motherCatIdle(){
		motherCat.spriteAnimation.Play("sheet2_motherCatIdle");
	}
	
	void Update (){
		if (Input.touchCount > 0 && Input.touches [0].phase == TouchPhase.Began) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.touches [0].position);
			if (Physics.Raycast (ray, out hit)) {
				Debug.Log("name "+hit.collider.name);
				if(stateSheet == SHEET2_STATE_INTERACTIVE){
					// Kept outside the else-if chain below. activeSelf ignores taps while the
					// flowers are visible, and desactiveFlower hides them 3 s later.
					if(hit.collider.name ==  "lampost" && !flowersLampObj.activeSelf){
						flowersLampObj.SetActive(true);
						Invoke("desactiveFlower", 3);
					}
					
					if(hit.collider.name ==  "entryPhone"){
						audio.clip = audioBird;
						audio.Play();
					}else if(hit.collider.name == "girl"){
						if(girlActived == false){
							girlActived = true;
							girl.spriteAnimation.Play("sheet2_girlWater");
							// Watering starts 1 s later in regarAction, and finishGirl runs 2 s
							// after that, so the girl ignores taps for about 3 s.
							Invoke("regarAction", 1);
						}
					}else if(hit.collider.name == "door"){
						if(doorActived == false){
							doorActived = true;
							door.spriteAnimation.Play("sheet2_doorOpen");
							Invoke("doorFinish", 4);
						}
					}else if(hit.collider.name ==  "bird"){
						bird.spriteAnimation.Play("sheet2_bird");
						audio.clip = audioBird;
						audio.Play();
					}else if(hit.collider.name.Contains("magazine")){
						// Parses one trailing digit as the index: "magazine7" gives 7, which swaps
						// places with a random index from 0 to 9 (the int upper bound is
						// exclusive). Drawing the same index leaves both in place. magazines
						// therefore needs at least ten entries.
						int numOrigin = int.Parse(hit.collider.name.Substring(hit.collider.name.Length - 1));
						int numTarget = UnityEngine.Random.Range(0,10);
						Vector3 originTmp = magazines[numTarget].transform.position;
						magazines[numTarget].transform.position = magazines[numOrigin].transform.position;
						magazines[numOrigin].transform.position = originTmp;
						
					}else if(hit.collider.name ==  "numberSix" && sixTouch == false){
						sixTouch = true;
						surpriseFound.SendEvent("touch");
					
					}
				}else if (stateSheet == SHEET2_STATE_BASIC){
					if(hit.collider.name.Contains("flowers")){
						challengeBasic.SendEvent("touch");
					}
					
				}else if (stateSheet == SHEET2_STATE_HARD){
					// The last character names the letter. A is always accepted, and each later
					// letter is accepted only if its predecessor is marked; otherwise the failure
					// FSM gets "touch". Taps A then C fail because listLetters[1] is false.
					// Accepted letters are hidden so they cannot be tapped twice, and accepting E
					// sends success. listLetters needs at least five entries.
					if(hit.collider.name.Contains("letter")){
						string letter = hit.collider.name.Substring(hit.collider.name.Length - 1);
						if(letter == "A"){
							listLetters[0] = true;
							hit.collider.gameObject.SetActive(false);
						}else if (letter == "B"){
							if(listLetters[0]){
								listLetters[1] = true;
								hit.collider.gameObject.SetActive(false);
							}else{
								challengeAdvancedFailure.SendEvent("touch");
							}
						}else if (letter == "C"){
							if(listLetters[1]){
								listLetters[2] = true;
								hit.collider.gameObject.SetActive(false);
							}else{
								challengeAdvancedFailure.SendEvent("touch");
							}
						}else if (letter == "D"){
							if(listLetters[2]){
								listLetters[3] = true;
								hit.collider.gameObject.SetActive(false);
							}else{
								challengeAdvancedFailure.SendEvent("touch");
							}
						}else if (letter == "E"){
							if(listLetters[3]){
								listLetters[4] = true;
								hit.collider.gameObject.SetActive(false);
								challengeAdvancedSuccess.SendEvent("touch");
							}else{
								challengeAdvancedFailure.SendEvent("touch");
							}
						}
						
					}
				}
			}
		}
	}
	
	void doorFinish(){
		doorActived = false;
		door.spriteAnimation.Play("sheet2_doorClose");
	}
	
	void desactiveFlower(){
		flowersLampObj.SetActive(false);
	}
	
	/// <summary>
	/// Shows the water, starts its FSM and schedules finishGirl 2 s later.
	/// </summary>
	void regarAction(){
		waterObj.SetActive(true);
		waterObj.GetComponent<PlayMakerFSM>().SendEvent("start");
		Invoke("finishGirl",2);
	}
	
	/// <summary>
	/// Hides the water, plays the girl's finish clip, stops the water FSM and re-enables girl taps.
	/// </summary>
	void finishGirl(){
		waterObj.SetActive(false);
		girl.spriteAnimation.Play("sheet2_girlFinish");
		waterObj.GetComponent<PlayMakerFSM>().SendEvent("stop");
		girlActived = false;
	}
	
	void stopBlack(){
		catBlack.spriteAnimation.Stop(true);
	}
	
	/// <summary>
	/// Raises the curtain to y=7.8 over 2 s. If the cat is more than 0.001 from x=6, as when this
	/// is called before the 10 s walk ends, it is tweened there before stopBlack. The butterfly
	/// then switches to a ping-pong idle path, 15 s per leg.
	/// </summary>
	public void finishBlack(){
		if(finishedBlack == false){
			finishedBlack = true;
			iTween.MoveTo(curtain, iTween.Hash("y", 7.8f, "time", 2));
			if(Mathf.Abs(catBlackObj.transform.position.x - 6) > 0.001f){
				iTween.MoveTo(catBlackObj, iTween.Hash("x", 6, "time",2f,"onComplete","stopBlack", "onCompleteTarget", gameObject));
			}else{
				stopBlack();
			}
			iTween.MoveTo(butterflyObj, iTween.Hash("path", iTweenPath.GetPath("butterflyIdle"),"time", 15, "looptype", iTween.LoopType.pingPong));
		}
	}
	
	
	public void ResetLetters(){
		if(listLetters == null){
			// Allocated only on the first call, sized to letters.
			listLetters = new bool[letters.Length];
		}
		
		/*Desactivar todas las letras y poner en false todo lo de letra*/
		for(int i = 0; i < letters.Length; i++){
			letters[i].SetActive(false);
			listLetters[i] = false;
		}
		
		GameObject area = GameObject.Find("LetterGeneratorArea");
		// A disabled collider is not hit by Physics.Raycast. GameObject.Find needs an active
		// object with this exact name.
		area.collider.enabled = false;
	}
	
	/// <summary>
	/// Shows every letter, assigns them a random order and spaces them evenly around a circle
	/// centred on the area, then clears the progress flags.
	/// </summary>
	public void OrderLetters(){
		
		int size = letters.Length;

		GameObject area = GameObject.Find("LetterGeneratorArea");
		area.collider.enabled = true;
		
		// An alias of letters, not a copy, so moving listObj entries moves the letters.
		GameObject[] listObj = letters;
		Vector3 pos = area.transform.position;
		
		Vector3 scale = area.transform.localScale;
		
		
		
		int[] listIdRandom = new int[size];
		
		bool[] listValidate = new bool[size];
		
		for(int i = 0; i < size; i++){
			listIdRandom[i] = -1;
			listValidate[i] = false;
			listObj[i].SetActive(true);
		}
		
		// Builds a random permutation: each slot redraws until it finds an unused index, with at
		// most 10000 draws. On the last slot, a collision triggers a scan for the one remaining
		// free index. With five letters, slots might take 3, 0, 4 and 1, and the scan then picks
		// 2.
		for(int i = 0; i < size; i++){
			int idTmp;
			int maxIterannion = 0;
			bool freeFound = false;
			while (listValidate[idTmp = (UnityEngine.Random.Range(0,1000) % size)] == true ) {
				maxIterannion ++;
				if (i == size-1) {
					for (int j = 0; j < size; j++) {
						if (!listValidate [j]) {
							listValidate [j] = true;
							freeFound = true;
							idTmp = j;
							break;
						}
					}
				}
				
				if (maxIterannion > 10000 || freeFound)
					break;
			}
			listValidate[idTmp] = true;
			listIdRandom[i] = idTmp;
		}
		
		
		
		//pos posicion "y" inicial
		//scale escala toal para calcula el circulo
		float posCircleX = pos.x;
		float posCircleY = pos.y;

		// The radius is half the area's x scale, and the start angle is random in 0–180°,
		// converted to radians.
		float circleRadius = scale.x/2;
		//para generar el aleatorio
		float angle = UnityEngine.Random.Range(0f,180f) * (Mathf.PI / 180);
		
		// Even spacing: five letters sit 72° (2π/5) apart.
		float slice = 2*Mathf.PI / size;
		for(int i = 0; i < size; i++){	
			// The letter in permutation slot i goes to the current angle, with z offset from the
			// area's z by its z scale.
			listObj[listIdRandom[i]].transform.position =  new Vector3(posCircleX + circleRadius * Mathf.Cos (angle), posCircleY + circleRadius * Mathf.Sin (angle), (pos.z - scale.z) );
			angle += slice;
		}
		
		// Fresh all-false flags, so the new round starts with no letter accepted.
		listLetters = new bool[size];
		for(int i = 0; i < size; i++){
			listLetters[i] = false;
		}
	}
}
