/*
 * Runs an interactive picture page driven by a state number. First comes an intro where the black
 * cat walks across. Then comes free play, where touching scene objects triggers animations, sounds
 * and short timed effects. Two challenges can be started with on-screen buttons. Update raycasts
 * the first new touch of each frame and acts on the hit collider's name according to the current
 * state, while Invoke and InvokeRepeating schedule idle animations and the callbacks that undo
 * each effect. finishBlack, run when the intro tween ends, opens free play, and after a win
 * retoSuperado returns to it three seconds later.
 */
using UnityEngine;

public class Tale2 : MonoBehaviour {

    public GameObject waterObj;
    public GameObject flowersLampObj;
    
    public GameObject catBlackObj;
    public GameObject curtain;
    
    public GameObject butterflyObj;
    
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
    
    public Uni2DSprite letter_1;
    public Uni2DSprite letter_2;
    
    /// <summary>
    /// Start position of the first mail letter; both letters are sent back here when they fall off
    /// screen.
    /// </summary>
    private Vector3 originLetterBox;
    private AudioClip rainBowClip;
    private AudioClip audioAplause;
    private AudioClip audioBird;
    private AudioClip audioMal;
    
    // Estados sheet2
    static int SHEET2_STATE_INIT = 0;
    /// <summary>
    /// States run 0 to 4 in this order: stateSheet starts at the intro, finishBlack moves it to
    /// interactive, the GUI buttons pick basic or hard, and a win sets superado until retoSuperado
    /// runs.
    /// </summary>
    static int SHEET2_STATE_INTERACTIVE = SHEET2_STATE_INIT + 1;
    static int SHEET2_STATE_BASIC = SHEET2_STATE_INTERACTIVE + 1;
    static int SHEET2_STATE_HARD = SHEET2_STATE_BASIC + 1;
    static int SHEET2_STATE_SUPERADO = SHEET2_STATE_HARD + 1;
    
    private int stateSheet = SHEET2_STATE_INIT;
	
    private Texture2D buttonTexture;
    /// <summary>
    /// Guards that stop the girl and door animations from restarting until their finishing
    /// callbacks clear them.
    /// </summary>
    private bool girlActived;
    private bool doorActived;
    /// <summary>
    /// Set on the first touch of the number six, so its applause plays only once per page load.
    /// </summary>
    private bool sixTouch;
    
    /// <summary>
    /// magazines is indexed by the digit at the end of each magazine collider's name; letters holds
    /// the five hard-challenge letters in A to E order.
    /// </summary>
    public GameObject[] magazines;
    public GameObject[] letters;
    
	// Use this for initialization
	void Start () {
        waterObj.SetActive(false);
        flowersLampObj.SetActive(false);
        
        rainBowClip = Resources.Load ("sonidos/abejas") as AudioClip;
        audioAplause = Resources.Load ("sonidos/aplausosChild") as AudioClip;
        audioBird = Resources.Load ("sonidos/BIRD3") as AudioClip;
        audioMal = Resources.Load ("sonidos/abejas") as AudioClip;
        
        buttonTexture = Resources.Load("icon/button") as Texture2D;
        
        // The intro lasts as long as this ten-second walk to x 6, because finishBlack, which
        // enables free play, runs only on its completion.
        iTween.MoveTo(catBlackObj, iTween.Hash("x",6,"time",10,"onComplete","finishBlack","oncompletetarget",gameObject));
        
        iTween.MoveTo(butterflyObj, iTween.Hash("path",iTweenPath.GetPath("butterfly"),"time",10));
        
        letter_1.gameObject.SetActive(false);
        letter_2.gameObject.SetActive(false);
        // Captured before any letter moves so moveLetterMail can restore it.
        originLetterBox = letter_1.gameObject.transform.position;
        
        // Each idle animation first plays after the given delay in seconds and then repeats at the
        // given interval; for example, the blue cat plays at 2 s, 7 s, 12 s and so on.
        InvokeRepeating("blueIdle", 2, 5);
        InvokeRepeating("orangeIdle", 3, 2);
        InvokeRepeating("pinkIdle", 1, 4);
        InvokeRepeating("whiteIdle", 4, 3);
        InvokeRepeating("manIdle", 2, 4);
        
        GetComponent<AudioSource>().clip = rainBowClip;
        GetComponent<AudioSource>().Play();
    }
    
    private void blueIdle(){
        catBlue.spriteAnimation.Play("sheet2_blueCat");
    }
    private void orangeIdle(){
        catOrange.spriteAnimation.Play("sheet2_orangeCat");
    }
    private void pinkIdle(){
        catPink.spriteAnimation.Play("sheet2_pinkCat");
    }
    private void whiteIdle(){
        catWhite.spriteAnimation.Play("sheet2_whiteCat");
    }
    private void manIdle(){
        man.spriteAnimation.Play("sheet2_manIdle");
    }
	
	// Update is called once per frame
	void Update () {
        // Only the Began phase of the first touch counts, so a held finger fires once;
        // moveLetterMail below still runs every frame.
        if(Input.touchCount>0){
            if(Input.touches[0].phase == TouchPhase.Began){
                RaycastHit hit = new RaycastHit();
                Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
                if( Physics.Raycast(ray, out hit)){
                	Debug.Log("name "+hit.collider.name);
                	if(stateSheet == SHEET2_STATE_INTERACTIVE){
                		// The lamppost and entry phone are tested outside the else-if chain;
                		// desactiveFlower hides the flowers again three seconds later.
                		if(hit.collider.name == "lampost" && !flowersLampObj.activeSelf){
                			flowersLampObj.SetActive(true);
                			Invoke("desactiveFlower", 3);
                		}
                		if(hit.collider.name == "entryPhone"){
                			GetComponent<AudioSource>().clip = audioBird;
                			GetComponent<AudioSource>().Play();
                		}
                		if(hit.collider.name == "mailBox"){
                			// Each mailbox touch releases the first inactive letter of the two;
                			// while both are falling, the touch does nothing.
                			if(!letter_1.gameObject.activeInHierarchy){
                			    letter_1.gameObject.SetActive(true);
                			}else if(!letter_2.gameObject.activeInHierarchy){
                			    letter_2.gameObject.SetActive(true);
                			}
                		}else if(hit.collider.name == "girl"){
                            if(!girlActived){
                                girlActived = true;
                			    girl.spriteAnimation.Play("sheet2_girlWater");
                			    // The water appears one second in, and finishGirl clears it two
                			    // seconds after that, so the girl ignores touches for three
                			    // seconds.
                			    Invoke("regarAction", 1);
                			}
                		}else if(hit.collider.name == "door"){
                            if(!doorActived){
                                doorActived = true;
                			    door.spriteAnimation.Play("sheet2_doorOpen");
                			    Invoke("doorFinish", 4);
                			}
                		}else if(hit.collider.name == "bird"){
                			bird.spriteAnimation.Play("sheet2_bird");
                			GetComponent<AudioSource>().clip = audioBird;
                			GetComponent<AudioSource>().Play();
                		}else if(hit.collider.name.Contains("magazine")){
                		    // The last character of the name is parsed as the index, so magazine
                		    // names must end in a digit. The partner is drawn from 0 to 9, so
                		    // magazines needs ten entries, and drawing the same index leaves the
                		    // positions unchanged.
                		    int index = int.Parse(hit.collider.name.Substring(hit.collider.name.Length - 1));
                		    int change = Random.Range(0,10);
                		    Vector3 helpPosition = magazines[change].transform.position;
                		    magazines[change].transform.position = magazines[index].transform.position;
                		    magazines[index].transform.position = helpPosition;
                		}else if(hit.collider.name == "numberSix" && !sixTouch){
                		    Debug.Log("Cara sonriente ");
                		    sixTouch = true;
                		    GetComponent<AudioSource>().clip = audioAplause;
                			GetComponent<AudioSource>().Play();
                		}
                	}else if(stateSheet == SHEET2_STATE_BASIC){
                		// Any collider whose name contains flowers wins the basic challenge;
                		// switching to superado at once stops further touches from counting until
                		// retoSuperado runs.
                		if(hit.collider.name.Contains("flowers")){
                			GetComponent<AudioSource>().clip = audioAplause;
                			GetComponent<AudioSource>().Play();
                			stateSheet = SHEET2_STATE_SUPERADO;
                			Invoke("retoSuperado", 3);
                		}
                	}else if(stateSheet == SHEET2_STATE_HARD){
                	    if(hit.collider.name.Contains("letter")){
                	        // The final character of the name gives the letter's rank. Each letter
                	        // is accepted only if the previous entry in letters is already hidden,
                	        // so the letters must be touched A, B, C, D, E.
                	        string letterType = hit.collider.name.Substring(hit.collider.name.Length - 1);
                	        if(letterType=="A"){
                			    letters[0].SetActive(false);
                			}else if(letterType=="B"){
                			    if(!letters[0].activeSelf){
                			    	letters[1].SetActive(false);
                			    }else{
                			        // Touching a letter out of order brings every letter back and
                			        // scatters them, so the sequence starts over from A.
                			        resetReto();
                			        GetComponent<AudioSource>().clip = audioMal;
                			        GetComponent<AudioSource>().Play();
                			    }
                			}else if(letterType=="C"){
                			    if(!letters[1].activeSelf){
                			    	letters[2].SetActive(false);
                			    }else{
                			        resetReto();
                			        GetComponent<AudioSource>().clip = audioMal;
                			        GetComponent<AudioSource>().Play();
                			    }
                			}else if(letterType=="D"){
                			    if(!letters[2].activeSelf){
                			    	letters[3].SetActive(false);
                			    }else{
                			        resetReto();
                			        GetComponent<AudioSource>().clip = audioMal;
                			        GetComponent<AudioSource>().Play();
                			    }
                			}else if(letterType=="E"){
                			    if(!letters[3].activeSelf){
                			    	letters[4].SetActive(false);
                			        GetComponent<AudioSource>().clip = audioAplause;
                			        GetComponent<AudioSource>().Play();
                			        stateSheet = SHEET2_STATE_SUPERADO;
                			        Invoke("retoSuperado", 3);
                			    }else{
                			        resetReto();
                			        GetComponent<AudioSource>().clip = audioMal;
                			        GetComponent<AudioSource>().Play();
                			    }
                			}
                	    }
                	}
                }
            }
        }
        moveLetterMail(letter_1);
        moveLetterMail(letter_2);
    }
    
    /// <summary>
    /// Moves an active letter down 0.3 world units per frame. Once it is below y -10, the letter is
    /// reset to the mailbox position and hidden, which frees it for the next mailbox touch.
    /// </summary>
    private void moveLetterMail(Uni2DSprite letterMail){
        if(letterMail.gameObject.activeInHierarchy){
            Vector3 originVector = letterMail.gameObject.transform.position;
            if(originVector.y<-10){
                letterMail.gameObject.transform.position = originLetterBox;
                letterMail.gameObject.SetActive(false);
            }else{
                letterMail.gameObject.transform.position = new Vector3(originVector.x,originVector.y-0.3f,originVector.z);
            }
        }
    }
    
    /// <summary>
    /// Runs four seconds after the door opens and clears the guard so the door can be opened again.
    /// </summary>
    private void doorFinish(){
        doorActived = false;
        door.spriteAnimation.Play("sheet2_doorClose");
    }
    
    private void desactiveFlower(){
        flowersLampObj.SetActive(false);
    }
    
    private void regarAction(){
        waterObj.SetActive(true);
        Invoke("finishGirl", 2);
    }
    
    private void finishGirl(){
        waterObj.SetActive(false);
        girl.spriteAnimation.Play("sheet2_girlFinish");
        girlActived = false;
    }
    
    /// <summary>
    /// Completion callback of the intro walk: it stops the black cat, raises the curtain to y 7
    /// over two seconds, loops the butterfly on its idle path and enables free play.
    /// </summary>
    private void finishBlack(){
        catBlack.spriteAnimation.Stop(true);
        iTween.MoveTo(curtain, iTween.Hash("y",7,"time",2));
        iTween.MoveTo(butterflyObj, iTween.Hash("path",iTweenPath.GetPath("butterflyIdle"),"time",10,"looptype","loop"));
        stateSheet = SHEET2_STATE_INTERACTIVE;
    }
    
    private void retoSuperado(){
        stateSheet = SHEET2_STATE_INTERACTIVE;
    }
    
    void OnGUI () {
        if(stateSheet == SHEET2_STATE_INTERACTIVE){
            // Both buttons sit at x = Screen.width minus half the texture width; with a 128-pixel
            // texture on a 1024-pixel screen that gives x 960, and each button is 50 pixels
            // square.
            if (GUI.Button(new Rect(Screen.width-(buttonTexture.width/2), 50, 50, 50), buttonTexture)) {
                stateSheet = SHEET2_STATE_BASIC;
            }
            // The hard button also scatters all the letters, so that challenge always begins with
            // the full set visible.
            if (GUI.Button(new Rect(Screen.width-(buttonTexture.width/2), 120, 50, 50), buttonTexture)) {
                stateSheet = SHEET2_STATE_HARD;
                resetReto();
            }
        }
        if(stateSheet == SHEET2_STATE_SUPERADO){
            GUI.Label(new Rect(Screen.width/2, Screen.height/2, Screen.width, 20), "RETO SUPERADO");
        }
    }
    
    /// <summary>
    /// Random.Range on ints excludes the maximum, so letters land at x -8 to 7 and y -5 to 4, with
    /// z fixed at -6.
    /// </summary>
    private void resetReto(){
        for(int i=0;i<letters.Length;i++){
            letters[i].SetActive(true);
	        letters[i].transform.position = new Vector3(Random.Range(-8,8),Random.Range(-5,5),-6);
        }
    }
}
