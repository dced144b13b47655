/*
 * Runs the closing screen: Start logs a Tale_Ended event with difficulty, language and custom
 * audio and avatar settings, finds the Dialog object and sets the dialog skin from the current
 * font. Update watches that object and, once it is gone, calls BackToTheMenu, which picks home
 * menu or first reading sheet by UseEndingTexture.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuEnding : MonoBehaviour {
   
    public Texture TextureEnglish;
    public Texture TextureSpanish;
    public Texture TexturePortuguese;
    public Texture TextureCatalan;
  
	
    private GameObject mDialogGO;
    private WebCamTexture mCameraTexture;
    private bool mCameraStarted;
    private bool mCameraFinished;
    private float mCounter;
        
    public bool UseEndingTexture = true;
    
    public static readonly int TextureHeight = 480;
    public static readonly int TextureWidth = 640;
    
    private static readonly float FADEIN_TIME = 0.5f;
    private static readonly float FADEOUT_TIME = 0.333f;
    private static readonly float SHOW_TIME = 4.0f;
    
    void Start() {
        SCTaleManager manager = SCTaleManager.Instance;
        FlurryAnalytics.Instance().LogEvent("Tale_Ended",
            new Dictionary <string, string>() {{"Difficulty", manager.Difficulty.ToString()}, 
                {"Language", manager.GetLanguage().ToString()},
                {"CustomAudio", manager.PlayCustomAudio.ToString()}, 
                {"CustomAvatar", manager.CustomAvatarPhoto.ToString()}}, false);
		
		
		
		
       
        mDialogGO = GameObject.Find("Dialog");
        DialogUI.dui.SetLocalizedSkin((int)SCTaleManager.font);
    }
	
	
	
    public void ShowCamera() {
        // Each camera call is skipped while mCameraTexture is null.
        if (mCameraTexture != null) {
            mCameraTexture.Play();
        }
    }
    
    public void HideCamera() {
        if (mCameraTexture != null) {
            mCameraTexture.Stop();
        }
    }
    
  

    public void BackToTheMenu() {
        if (UseEndingTexture) {
            SCTaleManager.Instance.LoadLevel(SCTaleManager.Instance.Descriptor.LevelHomeMenu);
        } else {
			// With UseEndingTexture off, the beginning screen is marked as shown before jumping
			// straight to the first sheet.
			if (!SCTaleManager.Instance.IsBeginningScreenShown()) {
            	SCTaleManager.Instance.SetBeginningScreenShown(true);
			}
            SCTaleManager.Instance.LoadLevel(SCTaleManager.Instance.Descriptor.LevelReadSheets[0]);
        }
    }
    
    
    void Update() {
        // Unity's null check is also true for a destroyed object, so this fires once the dialog is
        // destroyed and every frame after until the level changes; it fires at once if no Dialog
        // was found.
        if (mDialogGO == null) {
            BackToTheMenu();            
        }
    }
    
    private void UpdateCameraStarting() {
        if (mCounter < FADEIN_TIME) {
            mCounter += Time.deltaTime;    
            float value = Mathf.Lerp(0.0f, 1.0f, mCounter / FADEIN_TIME);
        } else {
            mCameraStarted = true;
        }
    }    
	
    private void UpdateCameraFinishing() {
        if (mCounter < FADEOUT_TIME) {
            mCounter += Time.deltaTime;
            float value = Mathf.Lerp(1.0f, 0.0f, mCounter / FADEOUT_TIME);
        } else {
            // Resetting mCounter lets a later fade start from zero; the camera stops only after
            // the fade-out time has elapsed.
            mCounter = 0;            
            HideCamera();
            mCameraFinished = true;            
        }
    }
    
}
