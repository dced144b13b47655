/*
 * Offers two avatars to dress, with names localized from NAMES, and a home button. Update forwards
 * the end of the first touch, or a left-button release, to InteractiveControl. InteractiveControl
 * tests the home button first and otherwise raycasts each selection's collider. A hit sets the
 * manager's avatar gender and loads the dressing level.
 */
using UnityEngine;

public class MenuSelectDressAvatar : MonoBehaviour
{
	public GameObject[] selections;
	public EasyFontTextMesh[] avatarLabels;
	public string ButtonHome = "ButtonHome";
	
	GUITexture mButtonHome;
	SCTaleManager manager;
	
    private static readonly string[][] NAMES = new string[][]{
    	new string[] {"Naranja", "Orange", "Goupille"},
		new string[] {"Oscuro", "Blacky", "Mélangeur"}
	};
	
	void Awake()
	{
		CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.SelectDressAvatar);
		manager = SCTaleManager.Instance;
	}

    // Use this for initialization
    void Start ()
	{
		manager.SetButtonClickSound();
		
		// mButtonHome is found by the object name held in ButtonHome, which defaults to
		// ButtonHome.
		if( ButtonHome != null )
		{
			mButtonHome = GameObject.Find( ButtonHome ).guiTexture;
		}
		
		int language = 0;
		// Spanish gives 0, French 2, English and any other language 1; the default label shares
		// the English case.
		switch( manager.GetLanguage() )
		{
		case SCTaleManager.Language.Spanish:
			language = 0;
			break;
				
		case SCTaleManager.Language.English:
		default:
			language = 1;
			break;
		
		case SCTaleManager.Language.French:
			language = 2;
			break;
		}
		
		for( int i=0; i < avatarLabels.Length ; ++i )
		{
			avatarLabels[ i ].Text = NAMES[ i ][ language ];
		}
    }
	
	void InteractiveControl ( Vector3 position )
    {
		// The home test comes first, so avatar selections are checked only when it misses.
		if( mButtonHome.HitTest( position ) )
		{
			manager.PlayButtonClickSound();
			
			manager.BroadcastIngameNavigationStarted(); // Notify external classes that we are leaving this scene
			manager.LoadLevel( manager.Descriptor.LevelPlayMenu );
		
		} else
		{
			for( int i=0; i<selections.Length; ++i )
			{
				GameObject selection = selections[ i ];
				
				RaycastHit hit;
				if( selection != null && selection.collider.Raycast( Camera.main.ScreenPointToRay( position ), out hit, Mathf.Infinity ) )
				{
					manager.PlayButtonClickSound();
					
					// Selection 0 sets female and selection 1 sets male; both load the same dress
					// level.
					switch( i )
					{
					case 0:
						SCTaleManager.Instance.SetAvatarGender( SCTaleManager.Gender.Female );
						SCTaleManager.Instance.LoadLevel( SCTaleManager.Instance.Descriptor.LevelPlayDress );
						break;
						
					case 1:
						SCTaleManager.Instance.SetAvatarGender( SCTaleManager.Gender.Male );
						SCTaleManager.Instance.LoadLevel( SCTaleManager.Instance.Descriptor.LevelPlayDress );
						break;
					}
				}
			}
		}
    }

    // Update is called once per frame
    void Update()
	{
		if( manager != null )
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
