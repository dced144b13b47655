/*
 * Runs the home menu. Awake initializes the FB SDK when needed, hands two avatar textures to the
 * manager, sets buttons for touch or desktop, and starts a looping fade on the gallery button.
 * Start looks up any missing buttons by name and matches the age and language ticks to the
 * manager's values. Each InteractiveControl call hit-tests a position against the buttons in a
 * fixed order and acts on the first hit: it loads a level, opens the age or language popup, or
 * shows parental control before sharing. While a popup is open, a tapped item's array index is
 * cast to the local enum, converted, and pushed to the manager. Share presses hook a success
 * handler on the parental popup's SelectTextEngine, and success, failure or close removes it
 * again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TaleHomeMenu : MenuCommon 
{
    /// <summary>
    /// Avatar01 and Avatar02 are passed to the manager in Awake and then set to null on this
    /// component.
    /// </summary>
    public Texture Avatar01; 
    public Texture Avatar02;
    public Texture Avatar03;

    /// <summary>
    /// The order of this enum must match AgeItems: a tapped item's index is cast straight to Age,
    /// and SelectedAge indexes AgeItems when the tick is placed.
    /// </summary>
    public enum Age
    {
        Age2to5,
        Age5to8
    }

    /// <summary>
    /// The order of this enum must match LanguageItems, because indices are cast both ways. For
    /// example, tapping LanguageItems[3] selects French.
    /// </summary>
    public enum Language
    {
        Spanish,
        English,
        Catalan,
        French,
        Latin
    }

    public GUITexture BlackVeilRight;
    public GUITexture BlackVeilLeft;

    public GUITexture ButtonReadStart;
    public GUITexture ButtonReadContinue;
    public GUITexture ButtonReadSelect;
    public GUITexture ButtonPlay;
    public GUITexture ButtonBeTheStar;
    public GUITexture ButtonLanguage;
    public GUITexture ButtonSettings;
    public GUITexture ButtonInfo;
    public GUITexture ButtonGallery;
    public GUITexture ButtonGalleryOn;
    public GUITexture ButtonAge;
    public GUITexture ButtonClosePopup;
    public GUITexture ButtonExit;
    public GUITexture BgSocial;
    public GUITexture ButtonShareEmail;
    public GUITexture ButtonShareReview;

    public GUITexture PopupAge;
    public GUITexture PopupLanguage;

    public GUITexture TickSelectorAge;
    public GUITexture TickSelectorLanguage;

    public GUIText TextGallery;

    /// <summary>
    /// Every entry needs a GUITexture: the popup loops use it for hit tests, and the selector
    /// methods use it to place the ticks.
    /// </summary>
    public GameObject[] AgeItems;
    public GameObject[] LanguageItems;

    private SCFade FadeButtonGallery;

    private static readonly float DEFAULT_WIDTH = 1280f;
    private static readonly float DEFAULT_HEIGHT = 800f;

    /// <summary>
    /// The gallery highlight waits 1.3 s, fades in over 1.0 s, fades out over 1.0 s, then waits
    /// again, looping through the two completion handlers.
    /// </summary>
    private static readonly float DELAY_GALLERY_BUTTON = 1.3f;
    private static readonly float DURATION_GALLERY_BUTTON = 1.0f;

    public Age SelectedAge = Age.Age2to5;
    public Language SelectedLanguage = Language.Spanish;

    /// <summary>
    /// While either flag is set, InteractiveControl handles only popup taps and ignores the main
    /// buttons.
    /// </summary>
    private bool isPopupAge = false;
    private bool isPopupLanguage = false;

    /// <summary>
    /// The pending share action is kept in a field so that the same delegate instance can later be
    /// removed from the parental popup.
    /// </summary>
    private EventHandlerFunction parentalSuccessHandler; 

    ParentalControl parentalControl;

    // Awake
    protected new void Awake()
    {
        base.Awake();
        // FB.Init is called only when the SDK is not yet initialized, and ActivateApp is passed as
        // its init callback.
        if (!FB.IsInitialized) {
          FB.Init(ActivateApp, null, null);
        }
        CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.HomeMenu);
        manager.Avatar01  = Avatar01;
        manager.Avatar02  = Avatar02;
        Avatar01 = null;
        Avatar02 = null;

        // These lookups replace any inspector values and need scene objects with exactly these
        // names.
        ButtonShareEmail        = GameObject.Find("ButtonShareEmail").guiTexture;
        ButtonShareReview       = GameObject.Find("ButtonShareReview").guiTexture;

        FadeButtonGallery = ButtonGalleryOn.GetComponent<SCFade>();

        // Both popup flags are cleared and the veil is hidden, so the menu starts with no popup
        // open.
        isPopupAge              = isPopupLanguage           = false;
        ShowBlackVeil(false);
        // The menu volume is applied only when music is on. This needs a UI_TaleMusic object
        // carrying both an AudioSource and an SLTaleMusic.
        if(manager.Music == SCTaleManager.MusicMode.MusicOn){
            var go = GameObject.Find("UI_TaleMusic");
            var musica = go.GetComponent<AudioSource>();
            musica.volume = go.GetComponent<SLTaleMusic>().menuVolume;
        }
        // On touch devices only the exit button is disabled. Otherwise the gallery, social and
        // share elements are enabled.
        if (manager.IsTouchDevice){
            ButtonExit.enabled     = false;
        }
        else
        {

            TextGallery.enabled     = BgSocial.enabled      = ButtonGalleryOn.enabled = 
            ButtonGallery.enabled   = ButtonShareEmail.enabled = 
            ButtonShareReview.enabled = true;
        }

        // The listeners are added before the first fade starts, so its completion already drives
        // the loop.
        FadeButtonGallery.addEventListener( "completeFadeOut", CompleteGalleryFadeOut );
        FadeButtonGallery.addEventListener( "completeFadeIn", CompleteGalleryFadeIn );
        FadeButtonGallery.StartDelayFadeIn( DURATION_GALLERY_BUTTON, DELAY_GALLERY_BUTTON );
    }

    private void ActivateApp(){
      FB.ActivateApp();
    }

    void Start(){
        manager.SetButtonClickSound();
        manager.SetCurrentSheetController(null);
        manager.ResetNavigationFlags();
        // SetAgeSelector then recomputes SelectedAge from manager.Difficulty, so both routes give
        // the same age for Basic and Advanced.
        SelectedAge             = ConvertGlobalDifficultyToLocalAge(manager.Difficulty);
        SetAgeSelector();
        SetLanguageSelector();  
        // An object named popup_parental is required. Its failure and closed events both unhook
        // any pending share handler.
        parentalControl = GameObject.Find("popup_parental").GetComponent<ParentalControl>();
        parentalControl.gameObject.GetComponent<SelectTextEngine>().addEventListener("failure",failParental);
        parentalControl.gameObject.GetComponent<SelectTextEngine>().addEventListener("closed",failParental);

        // Each button missing from the inspector falls back to a scene lookup by its object name.
        if (ButtonReadStart == null)
        ButtonReadStart = GameObject.Find("ButtonReadStart").GetComponent<GUITexture>();
        if (ButtonReadContinue == null)
        ButtonReadContinue = GameObject.Find("ButtonReadContinue").GetComponent<GUITexture>();
       if (ButtonReadSelect == null)
         ButtonReadSelect = GameObject.Find("ButtonReadSelect").GetComponent<GUITexture>();
         if (ButtonPlay == null)
        ButtonPlay = GameObject.Find("ButtonPlay").GetComponent<GUITexture>();
        if (ButtonBeTheStar == null)
        ButtonBeTheStar = GameObject.Find("ButtonBeTheStar").GetComponent<GUITexture>();
        if (ButtonLanguage == null)
        ButtonLanguage = GameObject.Find("ButtonLanguage").GetComponent<GUITexture>();
        if (ButtonAge == null)
        ButtonAge = GameObject.Find("ButtonAge").GetComponent<GUITexture>();
        if (ButtonSettings == null)
        ButtonSettings = GameObject.Find("ButtonSettings").GetComponent<GUITexture>();

        Debug.Log("********** TaleHomeMenu mIsTouchDevice: "+manager.IsTouchDevice);

    }

    /// <summary>
    /// Basic maps to Age2to5 and Advanced to Age5to8. Any other difficulty falls back to Age2to5,
    /// and the inverse method below falls back to Basic.
    /// </summary>
    public static Age ConvertGlobalDifficultyToLocalAge(SCTaleManager.DifficultyLevel difficulty)
    {
        switch (difficulty) {
            case SCTaleManager.DifficultyLevel.Basic      : return Age.Age2to5;
            case SCTaleManager.DifficultyLevel.Advanced   : return Age.Age5to8;
        }
        return Age.Age2to5;
    }
    
    public static SCTaleManager.DifficultyLevel ConvertLocalAgeToGlobalDifficulty(Age age)
    {
        switch (age) {
            case Age.Age2to5        : return SCTaleManager.DifficultyLevel.Basic;
            case Age.Age5to8        : return SCTaleManager.DifficultyLevel.Advanced;
        }
        return SCTaleManager.DifficultyLevel.Basic;
    }
    
    /// <summary>
    /// Each case has a matching case in the inverse method below. Any unmatched value falls back to
    /// Spanish.
    /// </summary>
    public static SCTaleManager.Language ConvertLocalLanguageToGlobalLanguage(Language local)
    {
        switch (local) {
            case Language.Spanish       : return SCTaleManager.Language.Spanish;
            case Language.Catalan       : return SCTaleManager.Language.Catalan;
            case Language.French        : return SCTaleManager.Language.French;
            case Language.English       : return SCTaleManager.Language.English;
            case Language.Latin : return SCTaleManager.Language.Chinese;
        }
        return SCTaleManager.Language.Spanish;
    }
    
    public static Language ConvertGlobalLanguageToLocalLanguage(SCTaleManager.Language glob)
    {
        switch (glob) {
            case SCTaleManager.Language.Spanish         : return Language.Spanish;
            case SCTaleManager.Language.Catalan         : return Language.Catalan;
            case SCTaleManager.Language.French          : return Language.French;
            case SCTaleManager.Language.English         : return Language.English;
            case SCTaleManager.Language.Chinese         : return Language.Latin;
        }
        return Language.Spanish;
    }
    
    /// <summary>
    /// This runs as the parental success handler. It shares, then removes itself so that a later
    /// success cannot run it again.
    /// </summary>
    public void shareEmail(){
      manager.PerformShareEmail(); 
      parentalControl.gameObject.GetComponent<SelectTextEngine>().removeEventListener("success",parentalSuccessHandler);

    }
    
    public void contactEmail(){
      manager.PerformContactEmail();  
    }

    public void shareReview(){
      manager.PerformReview();
      parentalControl.gameObject.GetComponent<SelectTextEngine>().removeEventListener("success",parentalSuccessHandler);
    }
    /// <summary>
    /// This is registered for both failure and closed, so a share action abandoned at the parental
    /// check stays unhooked.
    /// </summary>
    public void failParental(){
       parentalControl.gameObject.GetComponent<SelectTextEngine>().removeEventListener("success",parentalSuccessHandler);
    }

    // Interactive control
    protected override void InteractiveControl(Vector3 position)
    {
        // Any child under the parental popup's transform blocks all menu input.
        if ( parentalControl.transform.childCount != 0 ) return;
        
        // Only the first button whose test passes is handled. The null checks let buttons that are
        // absent from the scene be skipped.
        if (!isPopupAge && !isPopupLanguage) {
            if ( ButtonReadStart != null && ButtonReadStart.HitTest(position)) {
                manager.PlayButtonClickSound();
                manager.BroadcastIngameNavigationStarted();
                manager.LoadLevel(manager.Descriptor.LevelIntroSettings);
                FlurryAnalytics.Instance().LogEvent("Button_PlayTale_Pushed");
            }
            else if ( ButtonReadContinue != null && ButtonReadContinue.HitTest(position)) {
                manager.PlayButtonClickSound();
                manager.BroadcastIngameNavigationStarted();
                // Continue falls back to the intro settings level when the descriptor has no
                // continue level.
                if (manager.Descriptor.LevelReadContinue != null) {
                    SCTaleManager.Instance.LoadLevel(manager.Descriptor.LevelReadContinue);
                }
                else {
                    manager.LoadLevel(manager.Descriptor.LevelIntroSettings);
                }
                FlurryAnalytics.Instance().LogEvent("Button_Continue_Pushed");
            }
            else if ( ButtonReadSelect != null && ButtonReadSelect.HitTest(position)) {
                manager.PlayButtonClickSound();
                manager.BroadcastIngameNavigationStarted();
                SCTaleManager.Instance.LoadLevel(manager.Descriptor.LevelReadMenu);
                FlurryAnalytics.Instance().LogEvent("Button_SelectSheet_Pushed");
            }
            else if (ButtonPlay != null && ButtonPlay.HitTest(position)) {
                manager.PlayButtonClickSound();
                manager.BroadcastIngameNavigationStarted();
                SCTaleManager.Instance.LoadLevel(manager.Descriptor.LevelGameMenu);
                FlurryAnalytics.Instance().LogEvent("Button_PlayGame_Pushed");
                // This starts a timed analytics event that carries the current global language.
                FlurryAnalytics.Instance().LogTimedEvent("GameMemory_Playing", new System.Collections.Generic.Dictionary<string, string> {{"Language", manager.GetLanguage().ToString()}});
            }
            else if (ButtonBeTheStar != null && ButtonBeTheStar.HitTest(position)) {
                manager.PlayButtonClickSound();
                manager.BroadcastIngameNavigationStarted();
                SCTaleManager.Instance.LoadLevel(manager.Descriptor.LevelSetAvatarMenu);
                FlurryAnalytics.Instance().LogEvent("Button_BeTheStar_Pushed");
            }
            else if (ButtonLanguage != null && ButtonLanguage.HitTest(position)) {
                Debug.Log(">>>> ButtonLanguage");
                manager.PlayButtonClickSound();
                // The flag is set before the popup is shown, so the next tap goes to the popup
                // branch.
                isPopupLanguage = true;
                ShowPopup(PopupLanguage, isPopupLanguage, LanguageItems);
                FlurryAnalytics.Instance().LogEvent("Button_Language_Pushed");
            }
            else if (ButtonSettings != null && ButtonSettings.HitTest(position)) {
                manager.PlayButtonClickSound();
                manager.BroadcastIngameNavigationStarted();
                SCTaleManager.Instance.LoadLevel(manager.Descriptor.LevelSettings);
                FlurryAnalytics.Instance().LogEvent("Button_Settings_Pushed");
            }
            else if (ButtonInfo != null && ButtonInfo.HitTest(position)) {
                manager.PlayButtonClickSound();
                manager.BroadcastIngameNavigationStarted();
                SCTaleManager.Instance.LoadLevel(manager.Descriptor.LevelChooseInfo);
                FlurryAnalytics.Instance().LogEvent("Button_Info_Pushed");
            }
            else if (ButtonGallery != null && ButtonGallery.HitTest(position)) {
                manager.PlayButtonClickSound();
                manager.BroadcastIngameNavigationStarted();
                SCTaleManager.Instance.LoadLevel(manager.Descriptor.LevelGallery);
                FlurryAnalytics.Instance().LogEvent("Button_Gallery_Pushed");
            }
            else if (ButtonAge != null && ButtonAge.HitTest(position)) {
                Debug.Log(">>>> ButtonAge");
                manager.PlayButtonClickSound();
                isPopupAge = true;
                ShowPopup(PopupAge, isPopupAge, AgeItems);
                FlurryAnalytics.Instance().LogEvent("Button_Age_Pushed");
            }
            else if (ButtonShareEmail != null && ButtonShareEmail.enabled && ButtonShareEmail.HitTest(position)) {
                manager.PlayButtonClickSound();
                Debug.Log("Share email");
                // The handler is stored first, so shareEmail or failParental can later remove this
                // exact delegate.
                parentalSuccessHandler = shareEmail;
                parentalControl.gameObject.GetComponent<SelectTextEngine>().addEventListener("success",parentalSuccessHandler);
                parentalControl.Show();
                FlurryAnalytics.Instance().LogEvent("Button_Share_Pushed");
            }
             else if (ButtonShareReview != null && ButtonShareReview.enabled && ButtonShareReview.HitTest(position)) {
                manager.PlayButtonClickSound();
                parentalSuccessHandler = shareReview;
                parentalControl.gameObject.GetComponent<SelectTextEngine>().addEventListener("success",parentalSuccessHandler);
                parentalControl.Show();
                FlurryAnalytics.Instance().LogEvent("Button_Review_Pushed");
            }
            else if (ButtonExit != null && ButtonExit.enabled && ButtonExit.HitTest(position)) {
                Application.Quit();
            }
        }
        else {
            // Closing hides whichever popup is open, then clears both flags in one assignment.
            if (ButtonClosePopup != null && ButtonClosePopup.HitTest(position)) {
                manager.PlayButtonClickSound();
                if (isPopupAge) {
                    ShowPopup(PopupAge, false, AgeItems);
                }
                else if (isPopupLanguage) {
                    ShowPopup(PopupLanguage, false, LanguageItems);
                }
                isPopupAge = isPopupLanguage = false;
            }
            else
            {
                Debug.Log("isPopupAge "+isPopupAge);
                if (isPopupAge) {
                    // The item index becomes the age. For example, tapping AgeItems[1] gives
                    // Age5to8 and difficulty Advanced. The return stops the scan at the first hit.
                    for (int i=0; i<AgeItems.Length; i++) {
                        if (AgeItems[i].guiTexture != null && AgeItems[i].guiTexture.HitTest(position)) {
                            manager.PlayButtonClickSound();
                            SelectedAge = (Age)i;
                            manager.Difficulty = ConvertLocalAgeToGlobalDifficulty(SelectedAge);
                            SetAgeSelector();
                            return;
                        }
                    }
                }
                // This is reached only when no age item was hit, because a hit on an age item
                // returns first.
                if (isPopupLanguage) {
                    for (int i=0; i<LanguageItems.Length; i++) {
                        if (LanguageItems[i].guiTexture != null && LanguageItems[i].guiTexture.HitTest(position)) {
                            manager.PlayButtonClickSound();
                            SelectedLanguage = (Language)i;
                            manager.SetLanguage(ConvertLocalLanguageToGlobalLanguage(SelectedLanguage));
                            SetLanguageSelector();
                            return;
                        }
                    }
                }
            }
        }
    }
 
    /// <summary>
    /// Handler method for FadeButtonGalley's CompleteFadeIn
    /// </summary>
    private void CompleteGalleryFadeIn()
    {
        // A finished fade-in starts a fade-out with no delay, and CompleteGalleryFadeOut then
        // restarts the delayed fade-in.
        FadeButtonGallery.StartFadeOut( DURATION_GALLERY_BUTTON );
    }
 
     /// <summary>
    /// Handler method for FadeButtonGalley's CompleteFadeOut
    /// </summary>
    private void CompleteGalleryFadeOut()
    {
        FadeButtonGallery.StartDelayFadeIn( DURATION_GALLERY_BUTTON, DELAY_GALLERY_BUTTON );
    }
 
    private void SetLanguageSelector()
    {
        // The language is read from the manager rather than from SelectedLanguage. An unmatched
        // language returns early without moving the tick or refreshing text.
        switch (manager.GetLanguage()) {
            case SCTaleManager.Language.English         : SelectedLanguage = Language.English;   break;
            case SCTaleManager.Language.French          : SelectedLanguage = Language.French;    break;
            case SCTaleManager.Language.Spanish         : SelectedLanguage = Language.Spanish;   break;
            case SCTaleManager.Language.Chinese         : SelectedLanguage = Language.Latin;     break;
            case SCTaleManager.Language.Catalan         : SelectedLanguage = Language.Catalan;   break;
            default                                     : return;
        }
        
        GUITexture item = LanguageItems[(int)SelectedLanguage].guiTexture;        
        // The tick sits left of the item, half a tick width away, and is centred vertically. For
        // example, with item x 400 and tick width 40, x is 400 − (40 + 20) = 340.
        TickSelectorLanguage.pixelInset = new Rect(
            item.pixelInset.x-(TickSelectorLanguage.pixelInset.width+TickSelectorLanguage.pixelInset.width*0.50f),
            item.pixelInset.y + item.pixelInset.height/2 - TickSelectorLanguage.pixelInset.height/2,
            TickSelectorLanguage.pixelInset.width,
            TickSelectorLanguage.pixelInset.height
        );
        // The text is re-localized after every language change, so the menu labels follow the new
        // language at once.
        CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.HomeMenu);
    }
    
    private void SetAgeSelector()
    {
        // An unmatched difficulty leaves SelectedAge as it was, and the tick is still placed for
        // that value.
        switch (manager.Difficulty) {
            case SCTaleManager.DifficultyLevel.Basic        : SelectedAge = Age.Age2to5; break;
            case SCTaleManager.DifficultyLevel.Advanced     : SelectedAge = Age.Age5to8; break;
        }
        
        GUITexture item = AgeItems[(int)SelectedAge].guiTexture;
        // The tick is centred on the item. For example, with item x 100, item width 200 and tick
        // width 40, x is 100 + 100 − 20 = 180.
        TickSelectorAge.pixelInset = new Rect(
            item.pixelInset.x + item.pixelInset.width/2 - TickSelectorAge.pixelInset.width/2,
            item.pixelInset.y + item.pixelInset.height/2 - TickSelectorAge.pixelInset.height/2,
            TickSelectorAge.pixelInset.width,
            TickSelectorAge.pixelInset.height
        );
    }
    
    /// <summary>
    /// Showing fades both the popup and its items over 0.6 s with no delay. Hiding fades the popup
    /// over 0.6 s, because itemsTime is read before it is changed, and the items over 0.3 s.
    /// </summary>
    private void ShowPopup(GUITexture popup, bool isPopup, GameObject[] items)
    {
        float popupTime = 0.50f;
        float itemsTime = 0.60f;
        
        ShowBlackVeil(isPopup);
        if (isPopup) {
            VisibilityItems.ShowFade(popup.gameObject, itemsTime, 0.0f);
        }
        else {
            VisibilityItems.HideFade(popup.gameObject, itemsTime, 0.0f);
            popupTime = 0.40f;
            itemsTime = 0.30f;
        }
        
        if (isPopup) {
            VisibilityItems.ShowItemsFade(items, itemsTime, 0.0f);
        }
        else {
            VisibilityItems.HideItemsFade(items, itemsTime, 0.0f);
        }
    }
    
    private void ShowBlackVeil(bool isShow)
    {
        Debug.Log("ShowBlackVeil " + isShow);
        // Both veil halves follow the popup state, so they show exactly while a popup is open.
        BlackVeilRight.guiTexture.enabled = isShow;
        BlackVeilLeft.guiTexture.enabled = isShow;
    }
}
