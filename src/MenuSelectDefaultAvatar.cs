/*
 * Lets the player pick a female, male or custom-photo avatar from a menu whose labels follow the
 * current language, and offers a record-voice button that loads the track-selection level. Start
 * hides that button when no microphone is found. It then writes each label from NAMES and
 * highlights the selection matching the manager's stored avatar. Update passes taps to
 * InteractiveControl, which raycasts against the scene objects Category1 to CategoryN and updates
 * the manager, PlayerPrefs and the highlight through ActiveSelector.
 */
using UnityEngine;

public class MenuSelectDefaultAvatar : MenuCommon
{
	public GameObject[] selections;
	public EasyFontTextMesh[] avatarLabels;
	GUITexture ButtonRecordVoice;
	bool mNavigationStarted;

    /// <summary>
    /// Rows follow avatarLabels order and columns follow the language index chosen in Start: 0, 1
    /// or 2.
    /// </summary>
    private static readonly string[][] NAMES = new string[][]{
    	new string[] {"Alex", "Alex", "Alex"},
		new string[] {"Aini", "Aini", "Aini"},
    	new string[] {"Cámara", "Camera", "Càmera"}
	};

	void Awake()
	{
		base.Awake();
		
		CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.BeTheStar);
	}

    // Use this for initialization
    void Start ()
	{
		manager.SetButtonClickSound();
		
		ButtonRecordVoice = GameObject.Find("ButtonRecordVoice").GetComponent<GUITexture>();
		bool hasMicrophone = Microphone.devices.Length > 0;
		if (ButtonRecordVoice)
		{
			ButtonRecordVoice.enabled = hasMicrophone;
			ButtonRecordVoice.gameObject.SetActive(hasMicrophone);
		}
		
		for( int i=0; i<selections.Length; ++i )
		{
			selections[ i ].SetActive( false );
		}

        mNavigationStarted = false;
	
		// Spanish and Chinese give 0, Catalan 2, English and any other language 1, so a Catalan
		// setting makes the third label read Càmera.
		int language = 0;
		switch( manager.GetLanguage() )
		{
		case SCTaleManager.Language.Spanish:
		case SCTaleManager.Language.Chinese:
			language = 0;
			break;
				
		case SCTaleManager.Language.Catalan:
			language = 2;
			break;
				
		case SCTaleManager.Language.English:
		default:
			language = 1;
			break;
		}
		
		// Set avatar modes taken from the currently selected language
		for( int i=0; i < avatarLabels.Length ; ++i )
		{
			avatarLabels[ i ].Text = NAMES[ i ][ language ];
		}

		// A custom photo wins over gender, so selection 2 is lit whenever CustomAvatarPhoto is
		// set.
		if (SCTaleManager.Instance.CustomAvatarPhoto)
		{
			ActiveSelector(2);
		} else if (SCTaleManager.Instance.GetAvatarGender() == SCTaleManager.Gender.Male)
		{
			ActiveSelector(1);
		} else
		{
			ActiveSelector(0);
		}
    }

	protected override void InteractiveControl( Vector3 position )
    {
		CheckBackButtonTouched( position, manager.Descriptor.LevelHomeMenu );
		
		if( ButtonRecordVoice.HitTest( position ) )
		{
			manager.PlayButtonClickSound();
			manager.LoadLevel( manager.Descriptor.LevelTrackSelection );
		}

		// The loop runs from 1 to the number of selections because the scene objects are named
		// Category1 onward; hitting object i highlights index i - 1.
		for (int i=1; i <= selections.Length; ++i)
		{
			GameObject selection = GameObject.Find("Category" + i);
			
			RaycastHit hit;
			if(selection != null && selection.collider.Raycast(Camera.main.ScreenPointToRay(position), out hit, Mathf.Infinity))
			{
				switch(i)
				{
				case 1:
					manager.PlayButtonClickSound();
					ActiveSelector(0);
					SCTaleManager.Instance.CustomAvatarPhoto = false;
					SCTaleManager.Instance.SetAvatarGender(SCTaleManager.Gender.Female);
					// Female is stored as 1 and male as 0 under AVATAR_GENDER, with CUSTOM_AVATAR
					// cleared to 0.
					PlayerPrefs.SetInt("AVATAR_GENDER", 1);
					PlayerPrefs.SetInt("CUSTOM_AVATAR", 0);
					break;
				case 2:
					manager.PlayButtonClickSound();
					ActiveSelector(1);
					SCTaleManager.Instance.CustomAvatarPhoto = false;
					SCTaleManager.Instance.SetAvatarGender(SCTaleManager.Gender.Male);
					PlayerPrefs.SetInt("AVATAR_GENDER", 0);
					PlayerPrefs.SetInt("CUSTOM_AVATAR", 0);
					break;
				case 3:
					manager.PlayButtonClickSound();
					ActiveSelector(2);
				
					// The custom choice only highlights and opens the avatar-setting level; it
					// does not change CustomAvatarPhoto or PlayerPrefs here.
					SCTaleManager.Instance.LoadLevel(SCTaleManager.Instance.Descriptor.LevelSetAvatar);
					break;
				}
			}
		}
    }
	
	/// <summary>
	/// Exactly one entry ends up active when index is within range; an index outside it deactivates
	/// all of them.
	/// </summary>
	void ActiveSelector(int index)
	{
		for( int i=0; i<selections.Length; ++i )
		{
			if (i == index)
			{
				selections[ i ].SetActive( true );
			} else
			{
				selections[ i ].SetActive( false );
			}
		}
	}

    // Update is called once per frame
    void Update()
	{
		if( !mNavigationStarted && manager != null )
		{
			if( manager.IsTouchDevice && Input.touchCount > 0 )
			{
	            Touch t = Input.touches[ 0 ];
	            if ( t.phase == TouchPhase.Ended )
	            {
	                InteractiveControl( t.position );
	            }
			
			} else if( !manager.IsTouchDevice && Input.GetMouseButtonUp( 0 ) )
			{
				InteractiveControl( Input.mousePosition );
			}
		}
    }
}
