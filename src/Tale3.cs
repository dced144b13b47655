/*
 * Runs an interactive page where the cat walks in. After that, touches show short-lived extras, a
 * basic challenge rewards touching the umbrella mouse, and a hard challenge shrinks the pool
 * through repeated touches. stateSheet goes from intro to interactive and then to basic or hard
 * and superado; finishIntro opens free play and retoSuperado returns to it. Timed Invoke chains
 * drive the cat's idle cycle and the mouse's back-and-forth walk, and the challenge buttons cancel
 * the cat cycle while a challenge runs.
 */
using UnityEngine;

public class Tale3 : MonoBehaviour {

    public GameObject mouseObj;
    public GameObject mousePoolObj;
    public GameObject flowerObj;
    public GameObject poolObj;
    
    public Uni2DSprite cat;
    public Uni2DSprite rayAnimation;
    public Uni2DSprite mouseUmbrella;
    
    private int contadorIdle;
    private bool mouseDoorTouch;
    private AudioClip audioAplause;
    
    /// <summary>
    /// Gate for the hard challenge: each accepted touch clears it and activePool sets it again.
    /// </summary>
    private bool isTouchable;
    /// <summary>
    /// Width taken from the pool per accepted touch, also used as the delay in seconds before the
    /// next touch is accepted.
    /// </summary>
    public float reductionPool;
    
    // Estados sheet3
    static int SHEET3_STATE_INIT = 0;
    static int SHEET3_STATE_INTERACTIVE = SHEET3_STATE_INIT + 1;
    static int SHEET3_STATE_BASIC = SHEET3_STATE_INTERACTIVE + 1;
    static int SHEET3_STATE_HARD = SHEET3_STATE_BASIC + 1;
    static int SHEET3_STATE_SUPERADO = SHEET3_STATE_HARD + 1;
    
    private int stateSheet = SHEET3_STATE_INIT;
    
    private Texture2D buttonTexture;
    
    /// <summary>
    /// Pool scale recorded at start so retoSuperado can restore it after the hard challenge.
    /// </summary>
    private Vector3 poolSize;
    
	// Use this for initialization
	void Start () {
	    // The intro lasts as long as this six-second walk to x 8, because finishIntro runs only on
	    // its completion.
	    iTween.MoveTo(cat.gameObject, iTween.Hash("x",8,"time",6,"onComplete","finishIntro","oncompletetarget",gameObject));
        rayAnimation.gameObject.SetActive(false);
        mouseObj.SetActive(false);
        mousePoolObj.SetActive(false);
        flowerObj.SetActive(false);
        audioAplause = Resources.Load ("sonidos/aplausosChild") as AudioClip;
        
        buttonTexture = Resources.Load("icon/button") as Texture2D;
        
        poolSize = poolObj.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	    // Keeps this object eight units left of the cat every frame; once the cat reaches x 8,
	    // this object sits at x 0.
	    transform.position = new Vector3(cat.gameObject.transform.position.x-8,transform.position.y,transform.position.z);
		if(Input.touchCount>0){
            if(Input.touches[0].phase == TouchPhase.Began){
                RaycastHit hit = new RaycastHit();
                Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
                if( Physics.Raycast(ray, out hit)){
                	Debug.Log("name "+hit.collider.name);
                	if(stateSheet == SHEET3_STATE_INTERACTIVE){
                		if(hit.collider.name == "Sprite_person2"){
                			// Each extra stays hidden until touched, and its finisher hides it
                			// three seconds later; touches while it is showing are ignored.
                			if(!mouseObj.activeInHierarchy){
                			    mouseObj.SetActive(true);
        				        Invoke("finishMouse", 3);
                			}
                		}else if(hit.collider.name == "Sprite_pool"){
                			if(!mousePoolObj.activeInHierarchy){
                			    mousePoolObj.SetActive(true);
        				        Invoke("finishMousePool", 3);
                			}
                		}else if(hit.collider.name == "plant"){
                			if(!flowerObj.activeInHierarchy){
                			    flowerObj.SetActive(true);
        				        Invoke("finishFlower", 3);
                			}
                		}else if(hit.collider.name == "mouseHouse" && !mouseDoorTouch){
                		    Debug.Log("Cara sonriente ");
                		    mouseDoorTouch = true;
                		    GetComponent<AudioSource>().clip = audioAplause;
                			GetComponent<AudioSource>().Play();
                		}
                	}else if(stateSheet == SHEET3_STATE_BASIC){
                		if(hit.collider.name == "mouseUmbrella"){
                			GetComponent<AudioSource>().clip = audioAplause;
                			GetComponent<AudioSource>().Play();
                			stateSheet = SHEET3_STATE_SUPERADO;
                			Invoke("retoSuperado", 3);
                		}
                	}
                }
            }
            // This check sits outside the Began test, so every frame with a touch can count, and
            // only isTouchable spaces those touches apart.
            if(stateSheet == SHEET3_STATE_HARD){
                // Only a touch right of the pool's centre counts; the pool's world x is taken to
                // screen pixels to compare it with the touch.
                if(Input.touches[0].position.x > Camera.main.WorldToScreenPoint(poolObj.transform.position).x && isTouchable){
                    isTouchable = false;
                    // With a pool width of 2 and reductionPool 0.5, accepted touches give 1.5, 1.0
                    // and 0.5; the fourth finds 0.5 not above 0.5, sets the width to 0 and wins.
                    if(poolObj.transform.localScale.x > reductionPool){
        			    poolObj.transform.localScale =  new Vector3(poolObj.transform.localScale.x - reductionPool, poolObj.transform.localScale.y, poolObj.transform.localScale.z);
        			    Invoke("activePool", reductionPool);
        			}else{
        			    poolObj.transform.localScale =  new Vector3(0, poolObj.transform.localScale.y, poolObj.transform.localScale.z);
        			    GetComponent<AudioSource>().clip = audioAplause;
                		GetComponent<AudioSource>().Play();
                		stateSheet = SHEET3_STATE_SUPERADO;
            			Invoke("retoSuperado", 3);
        			}
                    
                }
            }

        }
	}
	
	private void finishIntro(){
	    stateSheet = SHEET3_STATE_INTERACTIVE;
	    cat.spriteAnimation.Play("sheet3_catIdle");
	    // Plays the idle animation first after two seconds and then every two seconds, until the
	    // sixth call to catIdle.
	    InvokeRepeating("catIdle", 2, 2);
	    iTween.MoveTo(mouseUmbrella.gameObject, iTween.Hash("x",-1,"time",6,"onComplete","mouseMouve","oncompletetarget",gameObject));
	}
	
	private void activePool(){
	    isTouchable = true;
	}
	private void finishMouse(){
	    mouseObj.SetActive(false);
	}
	private void finishMousePool(){
	    mousePoolObj.SetActive(false);
	}
	private void finishFlower(){
	    flowerObj.SetActive(false);
	}
	
	private void catIdle(){
	    // The first five calls replay the idle animation. The sixth shows the ray, shrinks the
	    // cat, resets the count and stops the repeat, and recoverCat resumes it after three
	    // seconds at a four-second interval.
	    contadorIdle++;
	    if(contadorIdle<6){
	        cat.spriteAnimation.Play("sheet3_catIdle");
	    }else{
	        rayAnimation.gameObject.SetActive(true);
	        rayAnimation.spriteAnimation.Play("sheet3_ray");
	        cat.spriteAnimation.Play("sheet3_catShrink");
	        contadorIdle = 0;
	        CancelInvoke("catIdle");
	        Invoke("recoverCat", 3);
	    }
	}
	
	private void recoverCat(){
	    cat.spriteAnimation.Play("sheet3_catUp");
	    InvokeRepeating("catIdle", 2, 4);
	}
	
	private void mouseMouve(){
	    // Flipping the x scale mirrors the mouse to face its new direction. Its position then
	    // picks the next target, so it shuttles between x -1 and 9 with six seconds per leg.
	    mouseUmbrella.gameObject.transform.localScale = new Vector3(mouseUmbrella.gameObject.transform.localScale.x * -1, mouseUmbrella.gameObject.transform.localScale.y, mouseUmbrella.gameObject.transform.localScale.z);
	    if(mouseUmbrella.gameObject.transform.position.x<0){
	        iTween.MoveTo(mouseUmbrella.gameObject, iTween.Hash("x",9,"time",6,"onComplete","mouseMouve","oncompletetarget",gameObject));
	    }else{
	        iTween.MoveTo(mouseUmbrella.gameObject, iTween.Hash("x",-1,"time",6,"onComplete","mouseMouve","oncompletetarget",gameObject));
	    }
	}
	
	private void retoSuperado(){
        stateSheet = SHEET3_STATE_INTERACTIVE;
        poolObj.transform.localScale = poolSize;
        // Both challenge buttons cancel catIdle and a pending recoverCat, so it is restarted here on
        // return to interactive.
        InvokeRepeating("catIdle", 2, 4);
    }
    
    void OnGUI () {
        if(stateSheet == SHEET3_STATE_INTERACTIVE){
            if (GUI.Button(new Rect(Screen.width-(buttonTexture.width/2), 50, 50, 50), buttonTexture)) {
                stateSheet = SHEET3_STATE_BASIC;
                CancelInvoke("catIdle");
                CancelInvoke("recoverCat");
            }
            if (GUI.Button(new Rect(Screen.width-(buttonTexture.width/2), 120, 50, 50), buttonTexture)) {
                stateSheet = SHEET3_STATE_HARD;
                isTouchable = true;
                CancelInvoke("catIdle");
                CancelInvoke("recoverCat");
            }
        }
        // The style is rebuilt on every OnGUI call and gives the win label red text at font size
        // 10.
        GUIStyle myFontStyle = new GUIStyle(GUI.skin.label);
        myFontStyle.fontSize = 10;
        myFontStyle.normal.textColor = Color.red;
        if(stateSheet == SHEET3_STATE_SUPERADO){
            GUI.Label(new Rect(Screen.width/2, Screen.height/2, Screen.width, 20), "RETO SUPERADO", myFontStyle);
        }
    }
}
