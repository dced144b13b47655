using UnityEngine;

/// <summary>
/// Scene controller driven by the stateSheet field: the intro runs in INIT, touches work only from
/// INTERACTIVE, and the two GUI buttons open the BASIC (find the nest) or HARD (drag fruit)
/// challenge.
/// </summary>
public class Tale4 : MonoBehaviour {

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
/// <summary>
/// State values are consecutive integers from 0; stateSheet is compared by value, so the order
/// INIT, INTERACTIVE, BASIC, HARD, SUPERADO must stay as it is.
/// </summary>
private static int SHEET4_STATE_INIT = 0;
private static int SHEET4_STATE_INTERACTIVE = SHEET4_STATE_INIT + 1;
private static int SHEET4_STATE_BASIC = SHEET4_STATE_INTERACTIVE + 1;
private static int SHEET4_STATE_HARD = SHEET4_STATE_BASIC + 1;
private static int SHEET4_STATE_SUPERADO = SHEET4_STATE_HARD + 1;

public GameObject window;
public GameObject houseGreen;
public GameObject housePurple;
private GameObject objectTouch;
private Vector3 originalPos;
public GameObject[] fruits;
public Vector3[] originalPosFruit;
private AudioClip audioAplause;
private AudioClip audioBad;
private AudioClip audioAnimal1;
private AudioClip audioAnimal2;
private AudioClip audioAnimal3;
private int contadorAnimal;
private Texture2D buttonTexture;
private bool lampTouch;

private bool kidOK;
private bool girlOK;

// Mini juego
private int stateSheet = SHEET4_STATE_INIT;

// Use this for initialization
void Start () {
	// Inicializamos los audios
    
    audioAplause = Resources.Load("sonidos/aplausosChild") as AudioClip;
    audioBad = Resources.Load("sonidos/abejas")as AudioClip;
    audioAnimal1 = Resources.Load("sonidos/abejas")as AudioClip;
    audioAnimal2 = Resources.Load("sonidos/maullido gato") as AudioClip;
    audioAnimal3 = Resources.Load("sonidos/gruñido perro") as AudioClip;

    buttonTexture = Resources.Load("icon/button") as Texture2D;

	// Animamos la introducción
	iTween.MoveTo(woman.gameObject, iTween.Hash("x",-15, "time", 13, "onComplete","womanMouve", "oncompletetarget", this.gameObject));
	// The window drop chains into enterCat and then finishIntro, and only finishIntro switches to
	// INTERACTIVE, so touches and buttons stay dead until both tweens finish.
	iTween.MoveTo(window, iTween.Hash("y",-2.2, "time", 1, "onComplete","enterCat", "oncompletetarget", this.gameObject));
	InvokeRepeating("manPhoneIdle", 2,3);
	InvokeRepeating("doorManIdle", 1, 3);
	InvokeRepeating("childrensIdle",2,4);
	InvokeRepeating("blackBoyIdle", 3, 4);

	// En idle el modelo verde debe estar escondido
	houseGreen.SetActive(false);
	// Fruits start hidden. The tree shows them one at a time and the hard challenge shows them
	// all.
	resetFruits();

	// Guardamos las posiciones de las frutas para el juego del arbol
	originalPosFruit  = new Vector3[fruits.Length];
	for (int i =0; i< fruits.Length; i++) {
		originalPosFruit[i] = fruits[i].gameObject.transform.position;
	}
}

// Update is called once per frame
void Update () {
	if (Input.touchCount > 0) {
		if (Input.touches[0].phase == TouchPhase.Began) {
			RaycastHit hit = new RaycastHit();
			Ray myRay = Camera.main.ScreenPointToRay(Input.touches[0].position);
			// A fruit carried over from an earlier frame jumps to the finger at z -6 before the
			// raycast, which places it in front of what it would otherwise hit.
			if(objectTouch != null && stateSheet == SHEET4_STATE_HARD){
				objectTouch.transform.position = new Vector3(myRay.origin.x,myRay.origin.y,-6f);
			}

			if(Physics.Raycast(myRay,out hit)){
				// Debugamos la etiqueta pulsada
				Debug.Log("name " + hit.collider.name);
				// Sabemos en que estado estamos

				// Estado interactivo
				if(stateSheet == SHEET4_STATE_INTERACTIVE){

					// PUlsamos uno de los niños y si esta en idle hacemos la animación
					if(hit.collider.name == "blackBoy"){
						// The scare only plays while the idle clip is current, so repeated taps
						// cannot restart it. The idle repeat is cancelled so it cannot override
						// the scare.
						if(blacKid.spriteAnimation.Name == "sheet4_blackBoyIdle"){
							blacKid.spriteAnimation.Play("sheet4_scare");
							Invoke("blacKidGo", 2f);
							CancelInvoke("blackBoyIdle");
						}
					}else if(hit.collider.name == "door"){
						// Pulsamos la puerta y se abre
						door.spriteAnimation.Play("sheet4_doorOpen");
						Invoke("closeDoor", 4f);
					}else if(hit.collider.name.Contains("entryPhone")){
						// Emitimos sonidos como respuesta a los click en el telefonillos
						switch(contadorAnimal){
						case 0:
							audio.clip = audioAnimal1;
							break;
						case 1:
							audio.clip = audioAnimal2;
							break;
						case 2:
							audio.clip = audioAnimal3;
							break;
						}
						audio.Play();
						contadorAnimal++;
						if(contadorAnimal >2){
							contadorAnimal = 0;
						}
					}else if(hit.collider.name.Contains("house")){
						// Alternamos la casa verde y la morada
						if(houseGreen.activeInHierarchy){
							houseGreen.SetActive(false);
							housePurple.SetActive(true);
						}else{
							houseGreen.SetActive(true);
							housePurple.SetActive(false);
						}
					}else if(hit.collider.name == "tree"){
						// Aparecen las frutas para el primer juego
						bool buscandoState = true;
						int i = 0;
						while(buscandoState){
							if(i >= fruits.Length){
								Invoke("resetFruits", 1f);
								buscandoState = false;
							}else{
								buscandoState = fruits[i].activeInHierarchy;
								fruits[i].SetActive(true);
								i++;
							}
						}
					}else if(hit.collider.name == "lamp"){
						// The lamp plays applause only once per scene load, because lampTouch is
						// never cleared.
						if(!lampTouch){
							Debug.Log("Cara sonriente ");
							lampTouch=true;
							audio.clip = audioAplause;
							audio.Play();
						}
					}

				// Estado básico
				}else if(stateSheet == SHEET4_STATE_BASIC){
					// Si pulsamos el nido , sonido aplauso chiquito
					if(hit.collider.name =="nest"){
						audio.clip = audioAplause;
						audio.Play();
						// The state moves to SUPERADO right away, so no touch is handled until
						// retoSuperado brings back INTERACTIVE three seconds later.
						stateSheet = SHEET4_STATE_SUPERADO;
						Invoke("retoSuperado", 3f);
					}
				// Estado difícil: cogemos una fruta
				}else if(stateSheet == SHEET4_STATE_HARD){
					// Only one fruit is held at a time, and originalPos records where to send it
					// back after a miss.
					if(hit.collider.name.Contains("fruit") && objectTouch == null){
						objectTouch = hit.collider.gameObject;
						originalPos = objectTouch.transform.position;

					}
				}
			}
		}

		// Para tener un efecto drag&drop
		if(objectTouch != null && stateSheet == SHEET4_STATE_HARD){
			// si el objeto esta pulsado , tratamos el touch y devolvemos a da posición el objeto o Suena audio si hemos puslado el mismo
			Ray myRay = Camera.main.ScreenPointToRay(Input.touches[0].position);
			// While a fruit is held it follows the finger at z -2.5 on every frame of the touch,
			// not only when the touch begins.
			objectTouch.transform.position = new Vector3(myRay.origin.x,myRay.origin.y,-2.5f);
			RaycastHit hit = new RaycastHit();
			// The drop is judged only when the touch ends and the ray hits a collider. A release
			// over empty space leaves objectTouch set, so the fruit keeps following the next
			// touch.
			if(Input.touches[0].phase == TouchPhase.Ended ){
				// The held fruit is in front of the children: its own collider is left out of the
				// drop's ray.
				Collider held = objectTouch.collider;
				held.enabled = false;
				bool dropped = Physics.Raycast(myRay,out hit);
				held.enabled = true;
				if(dropped){
					if(hit.collider.name == "child"){
						// Comprobamos si la fruta es la correcta
						if(objectTouch.name == "fruit_pear"){
							audio.clip = audioAplause;
							audio.Play();
							objectTouch = null;
							kidOK = true;
						}else{
							// relocalizamos el objeto
							objectTouch.transform.position = originalPos;
							// colocamos null
							objectTouch = null;
							audio.clip = audioBad;
							audio.Play();
						}
					}else if(hit.collider.name == "girl"){
						
						// Comprobamos si la fruta es la correcta
						if(objectTouch.name == "fruit_orange"){
							audio.clip = audioAplause;
							audio.Play();
							objectTouch = null;
							girlOK=true;
						}else{
							// relocalizamos el objeto
							objectTouch.transform.position = originalPos;
							// colocamos null
							objectTouch = null;
							audio.clip = audioBad;
							audio.Play();
						}
					}else{
						// relocalizamos el objeto
						objectTouch.transform.position = originalPos;
						// colocamos null
						objectTouch = null;
					}
					// comprobamos si se han completado las posiciones y  aparece el reto superado
					if(kidOK && girlOK){
						audio.clip = audioAplause;
						audio.Play();
						stateSheet = SHEET4_STATE_SUPERADO;
						Invoke("retoSuperado", 3f);
						resetFruits();
					}
				}
			
			}
		}
	}
}



//------------------------------------------------------------------------------------------------------------------
// Animaciones 
//------------------------------------------------------------------------------------------------------------------
// El niño se va tras asustarse
void blacKidGo(){
	blacKid.gameObject.SetActive(false);
	// Whenever the boy comes back, his idle repeat starts again; it was cancelled when he was
	// scared.
	Invoke("blackidBack", 4f);
}
// Cerramos la puerta
void closeDoor(){
	door.spriteAnimation.Play("sheet4_doorClose");
}
// El niño vuelve
void blackidBack(){
	blacKid.gameObject.SetActive(true);
	InvokeRepeating("blackBoyIdle", 3, 4);
}
// animación del idle del señor telefonista
void manPhoneIdle(){
	manPhone.spriteAnimation.Play("sheet4_manPhone");
}
// animación del idle de señor que habola con el residente
void doorManIdle(){
	manDoor.spriteAnimation.Play("sheet4_doorMan");
}
// Animación idle del los niños de la derecha
void childrensIdle(){
	kid.spriteAnimation.Play("sheet4_kid");
	girl.spriteAnimation.Play("sheet4_girl");
}
// Animación idle del niño negro
void blackBoyIdle(){
	blacKid.spriteAnimation.Play("sheet4_blackBoyIdle");
}
// Animación de entrada del gatito
void enterCat(){
	iTween.MoveTo(blackCat.gameObject,iTween.Hash("x",-2, "time", 7, "onComplete","finishIntro", "oncompletetarget", this.gameObject));
}
// Acabamos la introdución para comenzar en el estado intertactivo
void finishIntro(){
	stateSheet = SHEET4_STATE_INTERACTIVE;
	// Reaching this is the only way out of INIT.
	blackCat.spriteAnimation.Stop(true);
}
// La mujer se da la vuelta y camina hacia el otro lado
void womanMouve(){
	// Flipping the x scale mirrors the sprite so she faces the way she walks. She then turns back
	// at x ±15 and keeps walking forever.
	woman.gameObject.transform.localScale = new Vector3( woman.gameObject.transform.localScale.x*-1 , woman.gameObject.transform.localScale.y, woman.gameObject.transform.localScale.z);
	if(woman.gameObject.transform.position.x <0){
		iTween.MoveTo(woman.gameObject, iTween.Hash("x",15, "time", 13, "onComplete","womanMouve", "oncompletetarget", this.gameObject));
	}else{
		iTween.MoveTo(woman.gameObject, iTween.Hash("x",-15, "time", 13, "onComplete","womanMouve", "oncompletetarget", this.gameObject));
	}
}

// Resetea las frutas
void resetFruits(){
	for(int i = 0; i < fruits.Length; i++){
		fruits[i].SetActive(false);
	}
}
// Cambiamos a Interactivo
void retoSuperado(){
	stateSheet = SHEET4_STATE_INTERACTIVE;
}


//------------------------------------------------------------------------------------------------------------------
// GUI
//------------------------------------------------------------------------------------------------------------------
void OnGUI(){
	if(stateSheet == SHEET4_STATE_INTERACTIVE){
		// The buttons exist only in INTERACTIVE, so no challenge can start while another runs or
		// during the intro.
		if(GUI.Button(new Rect(Screen.width - buttonTexture.width/2, 50,50,50),buttonTexture)){
			stateSheet = SHEET4_STATE_BASIC;
		}
		if(GUI.Button(new Rect(Screen.width - buttonTexture.width/2, 120,50,50),buttonTexture)){
			stateSheet = SHEET4_STATE_HARD;
			for(int i = 0; i < fruits.Length; i++){
				fruits[i].SetActive(true);
				fruits[i].gameObject.transform.position = originalPosFruit[i];
				// The flags are reset inside the loop, so with no fruits they keep their old
				// values.
				kidOK = false;
				girlOK = false;
			}
		}
	}
	// The label stays on screen for the 3 second delay before retoSuperado.
	if(stateSheet == SHEET4_STATE_SUPERADO){
		GUI.Label(new Rect(Screen.width/2, Screen.height/2, Screen.width, 20), "RETO SUPERADO");
	}
}
}
