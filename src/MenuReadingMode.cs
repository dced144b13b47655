/*
 * Shows a reading-mode menu where one of three narration choices is picked by tapping its label or
 * icon, plus a home button. Update turns the end of the first touch, or a left-button release on
 * non-touch devices, into a screen position for InteractiveControl. InteractiveControl stores the
 * chosen mode in the shared SCTaleManager and then calls SetTickSelector. SetTickSelector reads
 * the mode back from the manager, marks the matching icon pressed and moves the tick beside the
 * matching label. Awake must fetch the manager before Start reads it and caches the tick's x
 * position.
 */
using UnityEngine;

public class MenuReadingMode : MonoBehaviour
{ 
	public int TickSelectorExtraPadding = 64;
	public Texture TextureNarrationOnNormal;
	public Texture TextureNarrationOnPressed;
	public Texture TextureNarrationOffNormal;
	public Texture TextureNarrationOffPressed;
	public Texture TextureNarrationOffWithoutNormal;
	public Texture TextureNarrationOffWithoutPressed;
	public GUITexture TickSelector;
	public GUITexture ButtonHome;
	public GUIText TextNarrationOn;
	public GUIText TextNarrationOff;
	public GUIText TextNarrationOffWithoutInteraction;
	public GUITexture IconNarrationOn;
	public GUITexture IconNarrationOff;
	public GUITexture IconNarrationOffWithoutInteraction;
	
	/// <summary>
	/// Fixed x of the tick selector, set once in Start; for example padding 64, label x 100 and
	/// tick width 32 give 196.
	/// </summary>
	float mTotalPaddingX;
	SCTaleManager manager;	
	bool mEnabled = true;
	
	protected void Awake()
	{
		manager = SCTaleManager.Instance;
		
		CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.ReadingMode);
	}
	
	void Start () 
	{
		manager.SetButtonClickSound();
		
		mTotalPaddingX = TickSelectorExtraPadding + TextNarrationOn.pixelOffset.x + TickSelector.pixelInset.width;
        
		// Must run after mTotalPaddingX is set, since every case of SetTickSelector places the
		// tick at that x.
		SetTickSelector();
	}
	
	/// <summary>
	/// Branches are tested in order and only the first hit acts, so a position over two controls
	/// picks the earlier one.
	/// </summary>
	void InteractiveControl( Vector3 position )
	{
		if( ButtonHome.HitTest( position ) )
		{
			manager.PlayButtonClickSound();
			// Stops Update from handling more taps while the home menu loads asynchronously.
			mEnabled = false;
			Application.LoadLevelAsync( manager.Descriptor.LevelHomeMenu );
		
		} else if( TextNarrationOffWithoutInteraction.HitTest( position ) || IconNarrationOffWithoutInteraction.HitTest( position ) )
		{
			manager.PlayButtonClickSound();
			manager.SetReadingMode( SCTaleManager.ReadingMode.NarrationOffWithoutInteraction );
			SetTickSelector();
		
		} else if( TextNarrationOff.HitTest( position ) || IconNarrationOff.HitTest( position ) )
		{
			manager.PlayButtonClickSound();
			manager.SetReadingMode( SCTaleManager.ReadingMode.NarrationOff );
			SetTickSelector();
			
		} else if( TextNarrationOn.HitTest( position ) || IconNarrationOn.HitTest( position ) )
		{
			manager.PlayButtonClickSound();
			manager.SetReadingMode( SCTaleManager.ReadingMode.NarrationOn );
			SetTickSelector();
		}
	}
	
	void Update()
	{
		if( manager != null && mEnabled )
		{
			if( manager.IsTouchDevice && Input.touchCount > 0 )
			{
	            // Only the first touch is read, and only when it ends, so one tap yields one call.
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
	
	void SetTickSelector()
	{
		if( TickSelector != null && TextNarrationOn != null && TextNarrationOff != null )
		{
			// A mode with no case here, such as NarrationOnWithoutInteraction, leaves the icons
			// and the tick unchanged.
			switch( SCTaleManager.Instance.GetReadingMode() )
			{
			case SCTaleManager.ReadingMode.NarrationOffWithoutInteraction:
				IconNarrationOn.texture = TextureNarrationOnNormal;
				IconNarrationOff.texture = TextureNarrationOffNormal;
				IconNarrationOffWithoutInteraction.texture = TextureNarrationOffWithoutPressed;
				
				// Centres the tick on the label's y: a label at y 300 with a 40-pixel tick gives a
				// bottom edge of 280.
				TickSelector.pixelInset = new Rect( mTotalPaddingX, TextNarrationOffWithoutInteraction.pixelOffset.y - ( TickSelector.pixelInset.height / 2 ), TickSelector.pixelInset.width, TickSelector.pixelInset.height );
				break;
				
			case SCTaleManager.ReadingMode.NarrationOff:
				IconNarrationOn.texture = TextureNarrationOnNormal;
				IconNarrationOffWithoutInteraction.texture = TextureNarrationOffWithoutNormal;
				IconNarrationOff.texture = TextureNarrationOffPressed;
				
				TickSelector.pixelInset = new Rect( mTotalPaddingX, TextNarrationOff.pixelOffset.y - ( TickSelector.pixelInset.height / 2 ), TickSelector.pixelInset.width, TickSelector.pixelInset.height );
				break;
				
			case SCTaleManager.ReadingMode.NarrationOn:
				IconNarrationOn.texture = TextureNarrationOnPressed;
				IconNarrationOff.texture = TextureNarrationOffNormal;
				IconNarrationOffWithoutInteraction.texture = TextureNarrationOffWithoutNormal;
				
				TickSelector.pixelInset = new Rect( mTotalPaddingX, TextNarrationOn.pixelOffset.y - ( TickSelector.pixelInset.height / 2 ), TickSelector.pixelInset.width, TickSelector.pixelInset.height );
				break;
			}
		}
	}
}
