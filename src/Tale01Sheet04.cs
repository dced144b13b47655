/*
 * Runs an interactive storybook page. On start it chains timed iTween moves: the child walks in,
 * rings the bell, the door opens and a flower is handed over. Meanwhile two cats pace back and
 * forth and three butterflies loop along named paths. Each frame, Update turns a released touch or
 * mouse click into a raycast and acts on the hit collider according to stateSheet, which another
 * component also sets. In the interactive state, taps on flowers, cats and the number target start
 * effects. In the vowel state, taps must follow A, E, I, O, U, and orderVowels must run first to
 * scatter and show the vowels.
 */
using UnityEngine; 
using com.welvavik.socialclubengine;

public class Tale01Sheet04 : MonoBehaviour {

	/// <summary>
	/// Selects which tap rules Update applies; it is compared against GameStaticValues constants
	/// and written both here, on challenge success or failure, and from outside.
	/// </summary>
	public int stateSheet;

	/// <summary>
	/// Seconds for each cat leg across the scene; the small cat's first leg takes two seconds
	/// longer, which offsets it from the big cat.
	/// </summary>
	public float catMovementDuration = 40f;

	//reloj para el temporizador
	private float timerScene;

	public AudioClip catAudio;
	public AudioClip bellAudio;
	public AudioClip butterflyAudio;

	public GameObject chilObj;
	public GameObject girlObj;
	public GameObject catBigObj;
	public GameObject catSmallObj;
	public GameObject butterflyObj;
	public GameObject butterfly2Obj;
	public GameObject butterfly3Obj;
	public GameObject beeObj;
	public GameObject birdObj;

	public GameObject vowelA;
	public GameObject vowelE;
	public GameObject vowelI;
	public GameObject vowelO;
	public GameObject vowelU;
	public PlayMakerFSM SurpriseNumberTwo;
	public PlayMakerFSM ChallengeBasic;
	public PlayMakerFSM ChallengeAdvanced;

	/// <summary>
	/// Found by name in Start; its position and x scale define the circle the vowels are placed on,
	/// and its collider is on only from orderVowels until the next interactive-state tap.
	/// </summary>
	private GameObject mVowelGeneratorArea;

	/// <summary>
	/// Progress of the vowel challenge: entry k becomes true once the k-th vowel in A, E, I, O, U
	/// order is touched; only the first four entries are ever read.
	/// </summary>
	private bool[] listVowels = new bool[5];

	public Uni2DSprite child;
	public Uni2DSprite catBig;
	public Uni2DSprite catSmall;
	public Uni2DSprite door;
	public Uni2DSprite girl;
	public Uni2DSprite lamp;
	public Uni2DSprite butterfly;
	public Uni2DSprite butterfly_2;
	public Uni2DSprite butterfly_3;

	/// <summary>
	/// Set once the numberTwo target is touched so its surprise event is sent only once.
	/// </summary>
	private bool heartTouch;

	private bool braidLTouch;
	private bool braidRTouch;

	public int numberBees;
	private int numberBeeNeed;

	private RaycastHit hit;


	// Use this for initialization
	void Start () {

		//inicializar componetes
		mVowelGeneratorArea = GameObject.Find ("VowelGeneratorArea");
		// Kept off until orderVowels turns it on.
		mVowelGeneratorArea.collider.enabled = false;

		birdObj.SetActive (false);
		butterflyObj.SetActive (false);
		butterfly2Obj.SetActive (false);
		butterfly3Obj.SetActive (false);
		beeObj.SetActive (false);


		//mover niña 
		iTween.MoveTo(chilObj,iTween.Hash("x",1, "time", 3, "delay", 1f, "onComplete", "childBell",
			"oncompletetarget", gameObject,
			"oncompleteparams", child,
			"easetype",iTween.EaseType.linear)); 
		//usamos nuestro nuevo método Play para llamar a la animación.
		child.spriteAnimation.Play("AnimationClip_childWalk");


		//mover gato grande
		iTween.MoveTo(catBigObj,iTween.Hash("x",-20, "time", catMovementDuration, "onComplete", "catChange",
			"oncompletetarget", gameObject,
			"oncompleteparams", catBigObj,
			"easetype",iTween.EaseType.linear)); 
		
		//mover gato pequeño 
		iTween.MoveTo(catSmallObj,iTween.Hash("x",-20, "time", (catMovementDuration+2), "onComplete", "catChange",
			"oncompletetarget", gameObject,
			"oncompleteparams", catSmallObj,
			"easetype",iTween.EaseType.linear));

	
		//animación de la mariposa sola
		iTween.MoveTo(butterflyObj, iTween.Hash("path", iTweenPath.GetPath("buttlefly"), "time", 7, "loopType", "pingPong", 
		                                         "easetype",iTween.EaseType.linear));

		//animación mariposa grande sola
		iTween.MoveTo(butterfly2Obj, iTween.Hash("path", iTweenPath.GetPath("buttlefly_1"), "time", 10, "loopType", "pingPong", 
		                                        "easetype",iTween.EaseType.linear));

		//animación mariposa grande sola
		iTween.MoveTo(butterfly3Obj, iTween.Hash("path", iTweenPath.GetPath("buttlefly_2"), "time", 12, "loopType", "pingPong", 
		                                        "easetype",iTween.EaseType.linear));
	}

	void Update () {
		
		// Grows at a quarter of real time, one unit per four seconds, and is reset when the vowel
		// challenge is won.
		timerScene += Time.deltaTime/4;


		//guardar el posicionamiento del raton o del toques de pantalla
		Ray ray = new Ray ();
		// Only a finished touch or a released left mouse button counts as a tap, so holding or
		// dragging does nothing until release; a touch takes precedence over the mouse in the same
		// frame.
		bool mouseTouch = false;
		
		//comprobar si se a tocado algundo objeto, si se a hecho click o tocar la pantalla.
		if ((Input.touchCount > 0) && (Input.touches [0].phase == TouchPhase.Ended)) {
			ray = Camera.main.ScreenPointToRay (Input.touches [0].position);
			mouseTouch = true;
		} else if (Input.GetMouseButtonUp (0)) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			mouseTouch = true;
		}
		
		//comprobar si se ha tocado en la pantalla
		if (mouseTouch && Physics.Raycast (ray, out hit)) {
			//comprobar si se a tocado algún objeto
			
			Debug.Log (hit.collider.name);
			
			//comprobar estado
			if (stateSheet == GameStaticValues.SHEET4_STATE_INTERACTIVE) {
				
				// Any tap in the interactive state turns the vowel generator area's collider back
				// off.
				mVowelGeneratorArea.collider.enabled = false;

				//comprobar componentes
				if(hit.collider.name == "smallCat" || hit.collider.name == "bigCat")
				{
					audio.clip = catAudio;
					audio.Play();
				}


				//animación pájaro
				if(hit.collider.name == "FlowerPink" && !birdObj.activeSelf)
				{
					birdObj.SetActive(true);
					birdObj.audio.Play();
					// A MoveBy of zero distance acts only as a timer: after 5 s iTween calls
					// desableObj with the bird, hiding it so the flower can trigger it again.
					iTween.MoveBy(birdObj,iTween.Hash("x",0, "delay", 5, "onComplete", "desableObj",
					                                       "oncompletetarget", gameObject,
					                                       "oncompleteparams", birdObj));
				}
				//animación mariposa sola
				if(hit.collider.name == "FlowerYellow_0" && !butterflyObj.activeSelf)
				{
					butterflyObj.SetActive(true);
					AudioSource.PlayClipAtPoint(butterflyAudio, new Vector3(0,0,0));
					// Same zero-move timer, here 15 s before the butterfly is hidden.
					iTween.MoveBy(butterflyObj,iTween.Hash("x",0, "delay", 15, "onComplete", "desableObj",
					                                       "oncompletetarget", gameObject,
					                                       "oncompleteparams", butterflyObj));
				}
				//animación mariposa grande sola
				if(hit.collider.name == "FlowerYellow_1" && !butterfly2Obj.activeSelf)
				{
					butterfly2Obj.SetActive(true);
					AudioSource.PlayClipAtPoint(butterflyAudio, new Vector3(0,0,0));
					iTween.MoveBy(butterfly2Obj,iTween.Hash("x",0, "delay", 15, "onComplete", "desableObj",
					                                       "oncompletetarget", gameObject,
					                                       "oncompleteparams", butterfly2Obj));
				}
				//animación mariposa grande sola
				if(hit.collider.name == "FlowerPink" && !butterfly3Obj.activeSelf)
				{
					butterfly3Obj.SetActive(true);
					AudioSource.PlayClipAtPoint(butterflyAudio, new Vector3(0,0,0));
					iTween.MoveBy(butterfly3Obj,iTween.Hash("x",0, "delay", 15, "onComplete", "desableObj",
					                                       "oncompletetarget", gameObject,
					                                       "oncompleteparams", butterfly3Obj));
				}

				//animación flor bee
				if((hit.collider.name == "redFlower0" || hit.collider.name == "redFlower1" ||
				    hit.collider.name == "redFlower2" || hit.collider.name == "redFlower3") && !beeObj.activeSelf)
				{
					beeObj.SetActive(true);
					// Unlike the bird and butterflies, the bee gets no hide timer and nothing in
					// this class deactivates it, so once shown it stays and later red flower taps
					// are ignored.
					iTween.MoveTo(beeObj, iTween.Hash("path", iTweenPath.GetPath("bee"), "time", 10, "loopType", "pingPong", 
					                                        "easetype",iTween.EaseType.linear));
					AudioSource beeAudio = (AudioSource)beeObj.GetComponent(typeof(AudioSource));
					beeAudio.Play();
				}

				//sumar abejas 
				if(hit.collider.name == "bee_0" && beeObj.activeSelf)
				{
				}

				//comprobar si se a tocado en el corazon 
				if (!heartTouch && hit.collider.name == "numberTwo") {
					SurpriseNumberTwo.SendEvent("touch");

					// Disabling the collider keeps later raycasts from hitting it; together with
					// heartTouch, this makes the event fire once.
					hit.collider.enabled = false;
					heartTouch = true;
				}
				
			} else if (stateSheet == GameStaticValues.SHEET4_STATE_RETO_BASIC) {

				if (hit.collider.name == "lampost") {
					
					// Touching the lampost alone marks this challenge as passed.
					stateSheet = GameStaticValues.SHEET4_STATE_RETO_SUPERADO;
				}

			} else if (stateSheet == GameStaticValues.SHEET4_STATE_RETO_HARD) {

				if (hit.collider.name.Contains("beeReto")) {

				}

			} else if (stateSheet == GameStaticValues.SHEET4_STATE_RETO_VOWEL) {
				
				if(hit.collider.name.Contains("vowel_A")){
					listVowels[0] = true;
					//Desaparecer la vocales
					vowelA.SetActive(false);

				}else if(hit.collider.name.Contains("vowel_E")){
					if(listVowels[0]){
						listVowels[1] = true;
						//Desaparecer la vocales
						vowelE.SetActive(false);
					}else{
						//desaparecer vocales
						failAdvancedChallenge();
					}
				}else if(hit.collider.name.Contains("vowel_I")){
					if(listVowels[1]){
						listVowels[2] = true;
						//Desaparecer la vocales
						vowelI.SetActive(false);
					}else{
						//desaparecer vocales
						failAdvancedChallenge();
					}
				}else if(hit.collider.name.Contains("vowel_O")){
					if(listVowels[2]){
						listVowels[3] = true;
						//Desaparecer la vocales
						vowelO.SetActive(false);
					}else{
						//desaparecer vocales
						failAdvancedChallenge();
					}
				}else if(hit.collider.name.Contains("vowel_U")){
					if(listVowels[3]){
						//Desaparecer la vocales
						vowelU.SetActive(false);

						//cambiar el estado a superado
						stateSheet = GameStaticValues.SHEET4_STATE_RETO_SUPERADO;
						timerScene = 0;
					}else{
						//desaparecer vocales
						failAdvancedChallenge();
					}
				}
			}
		}
		
	}


	//**************************** METODOS **********************//
	//**************************** METODOS **********************//
	//**************************** METODOS **********************//
	private void desableObj(GameObject obj)
	{
		// Target of the zero-distance iTween timers started in Update.
		obj.SetActive(false);
	}

	private void catChange(GameObject cat)
	{
		// Negating the x scale mirrors the cat so it faces its new direction.
		cat.transform.localScale = new Vector3(-cat.transform.localScale.x, cat.transform.localScale.y, cat.transform.localScale.z);

		float posNumber = 20;

		// Sends the cat to the opposite edge: from x=-20 it goes to +20, and from +20 back to -20.
		// This method is its own completion callback, so the walk never ends.
		if(cat.transform.position.x > 0)
		{
			posNumber = -posNumber;
		}

		iTween.MoveTo(cat,iTween.Hash("x", posNumber, "time", catMovementDuration, "onComplete", "catChange",
		                              "oncompletetarget", gameObject,
		                              "oncompleteparams", cat,
		                              "easetype",iTween.EaseType.linear)); 
	}


	//metodo que aplica un efecto de parpadeo a los personajes
	private void parpadeo(GameObject character)
	{
		// Plays the idle animation, then reschedules itself after 2 s for the same character; any
		// name other than child is treated as the girl.
		if(character.name.Equals("child")){
			child.spriteAnimation.Play("AnimationClip_childIdle");
		}else{
			girl.spriteAnimation.Play("AnimationClip_girldIdle");
		}

		iTween.MoveBy(character,iTween.Hash("x",0, "delay", 2, "onComplete", "parpadeo",
			"oncompletetarget", gameObject,
			"oncompleteparams", character));
	}

	//metodo para activar la animación y el sonido de hacer sonar la compana
	private void childBell(Uni2DSprite obj)
	{
		// Reached when the walk from Start completes; 5 s later iTween calls openDoor.
		child.spriteAnimation.Play ("AnimationClip_childBell0");
		audio.clip = bellAudio;
		audio.Play ();

		iTween.MoveBy(chilObj,iTween.Hash("x",0, "delay", 5f, "onComplete", "openDoor",
			"oncompletetarget", gameObject,
			"oncompleteparams", door)); 
	}
	
	private void openDoor(Uni2DSprite obj){
		
		//puerta abierta
		door.spriteAnimation.Play(0); 

		// After the door animation at index 0 starts, giveFlower runs 1.5 s later.
		iTween.MoveBy(chilObj,iTween.Hash("x",0, "delay", 1.5f, "onComplete", "giveFlower",
			"oncompletetarget", gameObject,
			"oncompleteparams", door)); 
		
	}

	private void giveFlower(Uni2DSprite obj){
		// Ends the scripted chain: both characters switch to flower animations, then parpadeo
		// loops start for the child after 0.3 s and for the girl after 2 s.
		child.spriteAnimation.Play ("AnimationClip_childGive0");
		girl.spriteAnimation.Play ("AnimationClip_girldIdleFlower");

		
		//parpadeo niña 
		iTween.MoveBy(chilObj, iTween.Hash("x",0, "delay", 0.3, "onComplete", "parpadeo",
		                                       "oncompletetarget", gameObject,
		                                       "oncompleteparams", chilObj));

		//parpadeo niña 
		iTween.MoveBy(girlObj,iTween.Hash("x",0, "delay", 2, "onComplete", "parpadeo",
		                                       "oncompletetarget", gameObject,
		                                       "oncompleteparams", girlObj));

	}

	/// <summary>
	/// Called on any out-of-order vowel; it sets the fail state the controller polls and hides all
	/// five vowels, including those already removed.
	/// </summary>
	private void failAdvancedChallenge(){

		//destabilitar el estado
		stateSheet = GameStaticValues.SHEET4_STATE_RETO_FAIL;
		
		//Desaparecer las vocales restantes
		vowelA.SetActive(false);
		vowelE.SetActive(false);
		vowelI.SetActive(false);
		vowelO.SetActive(false);
		vowelU.SetActive(false);
	}


	/// <summary>
	/// Called by the controller when the advanced challenge begins: shows all vowels, places them
	/// at shuffled spots on a circle and clears progress.
	/// </summary>
	public void orderVowels(){

		int MAX = 5;

		//activar el colisionador de las vocales
		mVowelGeneratorArea.collider.enabled = true;
		
		GameObject[] vectorVowels = {vowelA, vowelE, vowelI, vowelO, vowelU};

		Vector3 generatorPosition = mVowelGeneratorArea.transform.position;
		Vector3 generatorScale = mVowelGeneratorArea.transform.localScale;

		int[] RandomOrder = new int[MAX];
		bool[] arrayPositions = new bool[MAX];
		for (int i = 0; i < MAX; i++) {
			RandomOrder[i] = -1; 
			arrayPositions[i] = false; 
			vectorVowels[i].SetActive(true);
		}

		for (int i = 0; i < MAX; i++) {
			
			int id;
			int iterations = 0;
			bool find = false;
			// Draws slots until a free one appears; Random.Range(0,1000) % 5 maps 200 values to
			// each slot. For the last vowel, a taken draw falls back to the first free slot, and
			// the loop also stops after 10000 draws.
			while (arrayPositions[( id = UnityEngine.Random.Range(0, 1000) % MAX )] )
			{
				iterations++;
				if(i == MAX-1) //si estamos en el ultimo buscamos la primera disponible 
				{
					for(int j = 0; j < MAX; j++)
					{
						if(!arrayPositions[j])
						{
							arrayPositions[j] = true;
							find = true; //flag para tener en custa que esta dentro del while
							id = j; //guardamos el valor en la posicion correcta
							break;
						}
					}
				}
				
				if (iterations > 10000 || find) { 
					break;
				}	
			}

			arrayPositions[id] = true;
			RandomOrder[i] = id; 
		}
		//ordenar las vocales
		float posX = generatorPosition.x;
		float posY = generatorPosition.y;
		float radius = generatorScale.x/2;
		// The start angle is random in 0–180 degrees and each vowel sits 72 degrees further on.
		// For example, a start of 90 gives 90, 162, 234, 306 and 18 degrees, and the shuffled
		// order decides which vowel sits where.
		float theta = UnityEngine.Random.Range(0f, 180f)* Mathf.PI / 180;
		float tethaInc = 2*Mathf.PI / MAX;
		for(int i = 0; i < MAX; i++){ 
			// The radius is half the area's x scale; z is the area's z minus its z scale.
			vectorVowels[RandomOrder[i]].transform.position = new Vector3(posX + radius * Mathf.Cos(theta), posY + radius * Mathf.Sin(theta), generatorPosition.z-generatorScale.z);
			Debug.Log("Vowel position: "+vectorVowels[RandomOrder[i]].transform.position);
			theta += tethaInc;
		}

		// Progress is reset so a new attempt starts at A.
		listVowels = new bool[MAX];
		for(int i = 0; i < MAX; i++){ 
			listVowels[i] = false;
		}
	}
}
