/*
 * Base for menu screens: Awake caches the manager, finds an optional back button and spawns the
 * shared background, and Update turns the end of a touch or a left-mouse release into one
 * InteractiveControl call that subclasses implement.
 */
using UnityEngine;

public abstract class MenuCommon : MonoBehaviour {
    
    public Transform BgCommon; 
    
    protected GUITexture mBtBack;
    protected bool mEnabled = true;
  
    protected SCTaleManager manager;
    
    protected void Awake() {
        manager = SCTaleManager.Instance;
        if (GameObject.Find("BtnBack") != null) {
            mBtBack = GameObject.Find("BtnBack").GetComponent<GUITexture>();
        }
        if (BgCommon != null) {
            Object.Instantiate(BgCommon);
        }
    }
    
    protected virtual void Update() {
        if (manager != null && mEnabled) {
            // Only the first touch is read, and only in the frame its phase is Ended, so holding
            // or dragging does nothing until release.
            if (manager.IsTouchDevice && Input.touchCount > 0) {  
                Touch touch = Input.touches[0];
                if (touch.phase == TouchPhase.Ended) {
                    InteractiveControl(touch.position);
                }
            } else if (!manager.IsTouchDevice && Input.GetMouseButtonUp(0)) {
                InteractiveControl(Input.mousePosition);
            }
            
            // Escape quits only while the menu is enabled.
            if (Input.GetKeyDown(KeyCode.Escape)) {
                Application.Quit();
            }
        }
    }
    
    protected void CheckBackButtonTouched(Vector3 position, string idLevel) {
        if (mBtBack != null && mBtBack.HitTest(position)) {
            manager.PlayButtonClickSound();
            mEnabled = false;
             manager.LoadLevel(idLevel);
        }
    }
    
    protected abstract void InteractiveControl(Vector3 position);
    
}
