/*
 * Base for game screens, like the menu base but with fades: Awake also spawns an optional
 * background, hides it at once and fades it in, and tracks GUI elements to fade together. The back
 * button does not load directly; it records the target level, fades elements out and loads after
 * the fade time. Pausing and resuming the app end and restart a Flurry timed event.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class MenuCommonGame : MonoBehaviour {
    
    public Transform BgCommon; 
    public Transform Bg; 
    
    protected GameObject mBg; 
    
    protected GUITexture mBtBack;
    
    protected bool mEnabled = true;
  
    protected SCTaleManager manager;
    protected List<GameObject> mGUIElements = new List<GameObject>();
    
    protected void Awake() {
        manager = SCTaleManager.Instance;
        if (GameObject.Find("BtnBack") != null) {
            mBtBack = GameObject.Find("BtnBack").GetComponent<GUITexture>();
            // Adding the back button here makes it fade with the other tracked elements in
            // ShowGUIElements and HideGUIElements.
            mGUIElements.Add( mBtBack.gameObject);
        }
        if (BgCommon != null) {
            Object.Instantiate(BgCommon);
        }
        if (Bg != null) {
            mBg = (Object.Instantiate(Bg) as Transform).gameObject;
            // The instant hide (time 0) sets the starting state so the following fade-in begins
            // from invisible.
            VisibilityItems.HideAllFade(mBg, false, 0, 0);
            VisibilityItems.ShowAllFade(mBg, false, SCTaleManager.FadeTransitionTime, 0);
        }
    }
    
    protected virtual void Update() {
        if (manager != null && mEnabled) {
            if (manager.IsTouchDevice && Input.touchCount > 0) {  
                Touch touch = Input.touches[0];
                if (touch.phase == TouchPhase.Ended) {
                    InteractiveControl(touch.position);
                }
            } else if (!manager.IsTouchDevice && Input.GetMouseButtonUp(0)) {
                InteractiveControl(Input.mousePosition);
            }
            
            if (Input.GetKeyDown(KeyCode.Escape)) {
                Application.Quit();
            }
        }
    }
    
    /// <summary>
    /// Returns true if mBackButton is not null and back button is clicked
    /// </summary>
    protected bool CheckBackButtonTouched(Vector3 position, string idLevel) {
        if (mBtBack != null && mBtBack.HitTest(position)) {
            manager.PlayButtonClickSound();
            mEnabled = false;
			// Storing the level here lets LoadNextLevel, invoked after the fade, load it through
			// manager.LoadNextLevel.
			manager.NextLevelToLoad = idLevel;
            HideGUIElements();
            return true;
        }
        return false;
    }
	

    
    protected void ShowGUIElements() {	
        VisibilityItems.ShowItemsFade(mGUIElements.ToArray(), SCTaleManager.FadeTransitionTime, 0);
    }
    
    protected void HideGUIElements() {
        VisibilityItems.HideItemsFade(mGUIElements.ToArray(), SCTaleManager.FadeTransitionTime, 0);
        if (Bg != null) {
            VisibilityItems.HideAllFade(mBg, false, SCTaleManager.FadeTransitionTime, 0);
        }
        // The built-in Invoke delays loading by FadeTransitionTime so the fades finish first;
        // mEnabled stays false meanwhile, blocking further input.
        Invoke("LoadNextLevel", SCTaleManager.FadeTransitionTime);
    }
    
    protected void LoadNextLevel() {
        manager.LoadNextLevel();
    }
    
    protected abstract void InteractiveControl(Vector3 position);
    
    private void OnApplicationPause(bool paused) {
        if (paused)
            FlurryAnalytics.Instance().EndTimedEvent("GameMemory_Playing");
        else
            FlurryAnalytics.Instance().LogTimedEvent("GameMemory_Playing");
    }
}
