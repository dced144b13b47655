/*
 * Runs the screen shown before the story: it labels the begin button in the current language,
 * mutes the tale music and plays a language-specific intro clip. Input arrives through
 * MenuCommon.Update as InteractiveControl; a hit on the begin button loads the first reading sheet
 * and restores music if it had been on. BackToTheMenu chooses between home menu and first sheet by
 * UseEndingTexture.
 */
using UnityEngine;

public class MenuBeginning : MenuCommon {
   
    public Texture TextureEnglish;
    public Texture TextureSpanish;
    public Texture TexturePortuguese;
    public Texture TextureCatalan;
  
	public GUITexture ButtonBegin;
	public GameObject TxtBeginButton;
	
	public AudioClip[] FinalClips;
	private GameObject mDialogGO;

	private GameObject mMusic;
	
	private bool mIsMusicOn;
	private bool mCameraStarted;
    private bool mCameraFinished;
    private float mCounter;

 	private int mLang;
        
    public bool UseEndingTexture = true;
    
    public static readonly int TextureHeight = 480;
    public static readonly int TextureWidth = 640;
    
    private static readonly float FADEIN_TIME = 0.5f;
    private static readonly float FADEOUT_TIME = 0.333f;
    private static readonly float SHOW_TIME = 4.0f;

    
    void Start() {

		// manager is assigned in MenuCommon.Awake, which runs before Start.
		manager.SetBeginningScreenShown(true);

		// mLang indexes FinalClips: English and any unlisted language use 1, French 2, and
		// Catalan, Chinese and Spanish share 0, so FinalClips needs at least three entries.
		switch(SCTaleManager.Instance.GetLanguage()) {
		case SCTaleManager.Language.English:
		default:
			mLang = 1;
			TxtBeginButton.GetComponent<GUIText>().text ="Story begin";
            break;
	    case SCTaleManager.Language.French:
            mLang =  2;
            TxtBeginButton.GetComponent<GUIText>().text ="Histoire commence";
            break;
       	case SCTaleManager.Language.Catalan:
			TxtBeginButton.GetComponent<GUIText>().text ="Començar conte";
			mLang = 0;
            break;
		case SCTaleManager.Language.Chinese:
		case SCTaleManager.Language.Spanish:
			TxtBeginButton.GetComponent<GUIText>().text ="Comenzar cuento";
			mLang = 0;
			break;

		}

		mMusic = GameObject.Find ("UI_TaleMusic");
		// Records whether music was on before it is muted, so setOnMusic can restore it.
		mIsMusicOn = (manager.Music == SCTaleManager.MusicMode.MusicOn) ? true :false;
		manager.Music = SCTaleManager.MusicMode.MusicOff;
		mMusic.GetComponent<AudioSource>().volume = 0f;
		// A separate AudioSource is added for the intro clip, independent of the music source now
		// at volume zero.
		AudioSource finalClipSource = this.gameObject.AddComponent<AudioSource>();
		finalClipSource.clip = FinalClips[mLang];
		finalClipSource.Play();
        
		
  
	}
    
	public void BackToTheMenu() {
        if (UseEndingTexture) {
            SCTaleManager.Instance.LoadLevel(SCTaleManager.Instance.Descriptor.LevelHomeMenu);
        } else {
			if (!SCTaleManager.Instance.IsBeginningScreenShown()) {
            	SCTaleManager.Instance.SetBeginningScreenShown(true);
			}
            SCTaleManager.Instance.LoadLevel(SCTaleManager.Instance.Descriptor.LevelReadSheets[0]);
        }
    }
    
	private void setOnMusic(){
 
 
    	if(mIsMusicOn){
    	 manager.Music = SCTaleManager.MusicMode.MusicOn;
		 mMusic.GetComponent<AudioSource>().volume = mMusic.GetComponent<SLTaleMusic>().menuVolume;
		
    	}
 
    }  

	protected override void InteractiveControl(Vector3 position)
	{

		// UpdateCameraStarting runs only from here, so its counter advances by one frame's
		// deltaTime per input event until it passes FADEIN_TIME (0.5 s).
		if (!mCameraStarted)
		{
			UpdateCameraStarting();
			
		}
		
		if (ButtonBegin != null)
		if (ButtonBegin.HitTest(position))
		{
			SCTaleManager.Instance.LoadLevel(SCTaleManager.Instance.Descriptor.LevelReadSheets[0]);


			// Music is restored after the level load is requested, using the music component's
			// menuVolume as the level.
			setOnMusic();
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
            mCounter = 0;            
            mCameraFinished = true;            
        }
    }
    
}
