/*
 * Runs a settings menu for narration, interaction, font type and music, all kept in the shared
 * SCTaleManager. InteractiveControl works in two states held by mIsPopup. Normally it maps a
 * tapped label or icon to a new setting and calls the matching Set method to redraw; during the
 * interaction-off popup it reacts only to Yes, No and Close. The reading mode combines two
 * choices, narration on or off and interaction on or off, so each toggle keeps the other half of
 * the current mode. Awake hides the veil and locates the music objects before Start syncs the
 * display.
 */
using UnityEngine;

public class MenuSettings : MenuCommon
{
	public GUITexture MusicOn;
	public GUITexture ButtonMusic;
	public GUIText TextMusic;
	public Texture TextureReadingNormal;
	public Texture TextureReadingPressed;
	public GUIText TextReadingMode;
	public GUIText TextNarrationOn;
	public GUIText TextNarrationOff;
	public GUIText TextInteraction;
	public GUIText TextInteractionOn;
	public GUIText TextInteractionOff;
	public GUIText TextFontType;
	public GUIText TextFontType0;
	public GUIText TextFontType1;
	public GUITexture IconNarrationOn;
	public GUITexture IconNarrationOff;
	public GUITexture IconInteractionOn;
	public GUITexture IconInteractionOff;
	public GUITexture IconFont0On;
	public GUITexture IconFont1On;
	public GUITexture BlackVeilRight;
	public GUITexture BlackVeilLeft;
	public GUITexture PopupInteraction;
	public GUITexture ButtonPopupYes;
	public GUITexture ButtonPopupNo;
	public GUITexture ButtonClose;
	public GameObject[] PopupInteractionItems;
	
	/// <summary>
	/// True while the interaction popup is up; the main controls, including the back check, are
	/// ignored until it is closed.
	/// </summary>
	bool mIsPopup;
	GameObject mMusic;
	
	protected void Awake()
	{
		base.Awake();
		
		CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.Settings);
		
		// A ButtonMusic left unassigned in the scene is looked up by name.
		if (ButtonMusic == null)
		{
			ButtonMusic = GameObject.Find("ButtonMusic").GetComponent<GUITexture>();
		}
		// mMusic must carry an AudioSource and an SLTaleMusic, since SetMusic reads both.
		mMusic = GameObject.Find("UI_TaleMusic");
		
		// Starts with both veil halves disabled, matching the closed popup.
		ShowBlackVeil( false );
	}
	
	void Start ()
	{
		manager.SetButtonClickSound();
		
		SetSelectorReadingMode();
		SetSelectorFontType();
		
		// Shows the music-on marker to match the stored mode.
		switch( manager.Music )
		{
		case SCTaleManager.MusicMode.MusicOn:
			MusicOn.enabled = true;
			break;
			
		case SCTaleManager.MusicMode.MusicOff:
			MusicOn.enabled = false;
			break;
		}
	}
	
	protected override void InteractiveControl( Vector3 position )
	{
		if( !mIsPopup )
		{
			CheckBackButtonTouched( position, manager.Descriptor.LevelHomeMenu );
			
			if( TextNarrationOff.HitTest( position ) || IconNarrationOff.HitTest( position ) )
			{
				manager.PlayButtonClickSound();
					
				// Only the narration half changes: NarrationOnWithoutInteraction gives
				// NarrationOffWithoutInteraction, and NarrationOn gives NarrationOff.
				if( manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOffWithoutInteraction || manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOnWithoutInteraction )
				{
					manager.SetReadingMode( SCTaleManager.ReadingMode.NarrationOffWithoutInteraction );
				
				} else
				{
					manager.SetReadingMode( SCTaleManager.ReadingMode.NarrationOff );
				}
				
				SetSelectorReadingMode();
			
			} else if( TextNarrationOn.HitTest( position ) || IconNarrationOn.HitTest( position ) )
			{
				manager.PlayButtonClickSound();
					
				if( manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOffWithoutInteraction || manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOnWithoutInteraction )
				{
					manager.SetReadingMode( SCTaleManager.ReadingMode.NarrationOnWithoutInteraction );
				
				} else
				{
					manager.SetReadingMode( SCTaleManager.ReadingMode.NarrationOn );
				}
				
				SetSelectorReadingMode();
				
			} else if( TextFontType0.HitTest( position ) || IconFont0On.HitTest( position ) )
			{
				manager.PlayButtonClickSound();
				// The font choice is a static on SCTaleManager, not an instance setting.
				SCTaleManager.font = SCTaleManager.FontType.Type0;
				SetSelectorFontType();
				
			} else if( TextFontType1.HitTest( position ) || IconFont1On.HitTest( position ) )
			{
				manager.PlayButtonClickSound();
				SCTaleManager.font = SCTaleManager.FontType.Type1;
				SetSelectorFontType();
				
			} else if( ButtonMusic.HitTest( position ) || TextMusic.HitTest( position ) )
			{
				manager.PlayButtonClickSound();
				SetMusic();
				
			} else if( TextInteractionOff.HitTest( position ) || IconInteractionOff.HitTest( position ) )
			{
				// Interaction is turned off only after the popup's Yes.
				manager.PlayButtonClickSound();
				mIsPopup = true;
				ShowPopup( true );
				
			} else if( TextInteractionOn.HitTest( position ) || IconInteractionOn.HitTest( position ) )
			{
				manager.PlayButtonClickSound();
				
				// Turning interaction on keeps narration: NarrationOffWithoutInteraction becomes
				// NarrationOff, and any mode that is not narration-off becomes NarrationOn.
				if( manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOff || manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOffWithoutInteraction )
				{
					manager.SetReadingMode( SCTaleManager.ReadingMode.NarrationOff );
				
				} else
				{
					manager.SetReadingMode( SCTaleManager.ReadingMode.NarrationOn );
				}
				
				SetSelectorReadingMode();
			}
		
		} else
		{
			if( ButtonPopupYes.HitTest( position ) )
			{
				manager.PlayButtonClickSound();
				ShowPopup( false );
				
				// Yes keeps narration and drops interaction: NarrationOn becomes
				// NarrationOnWithoutInteraction, and NarrationOff becomes
				// NarrationOffWithoutInteraction.
				if( manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOn || manager.GetReadingMode() == SCTaleManager.ReadingMode.NarrationOnWithoutInteraction )
				{
					manager.SetReadingMode( SCTaleManager.ReadingMode.NarrationOnWithoutInteraction );
					
				} else
				{
					manager.SetReadingMode( SCTaleManager.ReadingMode.NarrationOffWithoutInteraction );
				}
				
				SetSelectorReadingMode();

				mIsPopup = false;
			
			} else if( ButtonPopupNo.HitTest( position ) || ButtonClose.HitTest( position ) )
			{
				manager.PlayButtonClickSound();
				ShowPopup( false );
				mIsPopup = false;
			}
		}
	}
	
	void Update()
	{
		// Taps are handled only while mEnabled is true; only the end of the first touch, or a
		// left-button release without touch, counts.
		if( manager != null && mEnabled )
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
	
	/// <summary>
	/// Toggles between the two music modes; turning music off sets the volume to 0, turning it on
	/// restores SLTaleMusic.menuVolume, and MusicOn shows the on state.
	/// </summary>
	void SetMusic()
	{
		switch ( manager.Music )
		{
		case SCTaleManager.MusicMode.MusicOn:
			manager.Music = SCTaleManager.MusicMode.MusicOff;
			MusicOn.enabled = false;
			mMusic.GetComponent<AudioSource>().volume = 0;
			break;
			
		case SCTaleManager.MusicMode.MusicOff:
			manager.Music = SCTaleManager.MusicMode.MusicOn;
			mMusic.GetComponent<AudioSource>().volume = mMusic.GetComponent<SLTaleMusic>().menuVolume;
			MusicOn.enabled = true;
			break;
		}
	}
	
	/// <summary>
	/// Each of the four handled modes lights one narration icon and one interaction icon, giving
	/// the four pressed combinations.
	/// </summary>
	void SetSelectorReadingMode()
	{
		if( TextNarrationOn != null && TextNarrationOff != null )
		{
			switch( SCTaleManager.Instance.GetReadingMode() )
			{
			case SCTaleManager.ReadingMode.NarrationOffWithoutInteraction:
				IconNarrationOn.texture = TextureReadingNormal;
				IconNarrationOff.texture = TextureReadingPressed;
				IconInteractionOn.texture = TextureReadingNormal;
				IconInteractionOff.texture = TextureReadingPressed;
				break;
				
			case SCTaleManager.ReadingMode.NarrationOff:
				IconNarrationOn.texture = TextureReadingNormal;
				IconNarrationOff.texture = TextureReadingPressed;
				IconInteractionOn.texture = TextureReadingPressed;
				IconInteractionOff.texture = TextureReadingNormal;
				break;
				
			case SCTaleManager.ReadingMode.NarrationOnWithoutInteraction:
				IconNarrationOn.texture = TextureReadingPressed;
				IconNarrationOff.texture = TextureReadingNormal;
				IconInteractionOn.texture = TextureReadingNormal;
				IconInteractionOff.texture = TextureReadingPressed;
				break;
				
			case SCTaleManager.ReadingMode.NarrationOn:
				IconNarrationOn.texture = TextureReadingPressed;
				IconNarrationOff.texture = TextureReadingNormal;
				IconInteractionOn.texture = TextureReadingPressed;
				IconInteractionOff.texture = TextureReadingNormal;
				break;
			}
		}
	}
	
	/// <summary>
	/// Besides swapping the icons, each font type sets a different rest y on DialogUI: 160 for
	/// Type0 and 185 for Type1.
	/// </summary>
	void SetSelectorFontType()
	{
		if( TextNarrationOn != null && TextNarrationOff != null )
		{
			switch( SCTaleManager.font )
			{
			case SCTaleManager.FontType.Type0:
				IconFont0On.texture = TextureReadingPressed;
				IconFont1On.texture = TextureReadingNormal;
				DialogUI.SetBackgroundRestY(160);
				break;
				
			case SCTaleManager.FontType.Type1:
				IconFont0On.texture = TextureReadingNormal;
				IconFont1On.texture = TextureReadingPressed;
				DialogUI.SetBackgroundRestY(185);
				break;
			}
		}
	}
	
	/// <summary>
	/// Opening fades the popup and its items in over 0.6, and closing fades them out over 0.3, with
	/// the veil toggled to match.
	/// </summary>
	void ShowPopup( bool isPopup )
	{
		float popupTime = 0.5f;
		float itemsTime = 0.6f;
		
		ShowBlackVeil( isPopup );
		
		if( isPopup )
		{
			VisibilityItems.ShowFade( PopupInteraction.gameObject, itemsTime, 0.0f );
		
		} else
		{
			popupTime = 0.4f;
			itemsTime = 0.3f;
			VisibilityItems.HideFade( PopupInteraction.gameObject, itemsTime, 0.0f );
		}
		
		if( isPopup )
		{
			VisibilityItems.ShowItemsFade( PopupInteractionItems, itemsTime, 0.0f );
		
		} else
		{
			VisibilityItems.HideItemsFade( PopupInteractionItems, itemsTime, 0.0f );
		}
	}
	
	void ShowBlackVeil( bool isShow )
	{
		BlackVeilRight.guiTexture.enabled = isShow;
		BlackVeilLeft.guiTexture.enabled = isShow;
	}
}
