/*
 * Handles the info menu: on input it checks the back button, then the parents, instructions and
 * credits buttons, loading the matching level and logging a Flurry event for the one hit.
 */
using UnityEngine;

public class MenuChooseInfo : MenuCommon {
    
    private GUITexture BtnHome;
	private GUITexture BtnForParents;
	private GUITexture BtnInstructions;
	private GUITexture BtnCredits; 
    
    void Awake() {
        // This Awake hides the base one, so it must call base.Awake to get manager and mBtBack
        // set.
        base.Awake();
        CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.ChooseInfo);
		
		BtnForParents = GameObject.Find ("BtnForParents").GetComponent<GUITexture>();
		BtnInstructions = GameObject.Find ("BtnInstructions").GetComponent<GUITexture>();
		BtnCredits = GameObject.Find ("BtnCredits").GetComponent<GUITexture>();
    }
    
    void Start() {
        manager.SetButtonClickSound();
    }
    
    protected override void InteractiveControl(Vector3 position) {
		
        
        CheckBackButtonTouched(position, manager.Descriptor.LevelHomeMenu);
		
		// The else-if chain handles at most one of the three buttons per input; mEnabled false
		// then stops MenuCommon.Update from passing further input.
		if (BtnForParents.HitTest(position))
			{
				manager.PlayButtonClickSound();
				mEnabled = false;
    			manager.LoadLevel(manager.Descriptor.LevelForParents);
				FlurryAnalytics.Instance().LogEvent("Button_ForParents_Pushed");
			}
		else
		 if (BtnInstructions.HitTest(position))
        	{
				manager.PlayButtonClickSound();
   				mEnabled = false;
				manager.LoadLevel(manager.Descriptor.LevelInstructions);
				FlurryAnalytics.Instance().LogEvent("Button_Instructions_Pushed");
        	}
        else
        if (BtnCredits.HitTest(position))
        	{ 
				manager.PlayButtonClickSound();
				mEnabled = false;				
				manager.LoadLevel(manager.Descriptor.LevelInfo);
				FlurryAnalytics.Instance().LogEvent("Button_Credits_Pushed");
        	}
    }   
}
