using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the tale's tracks to record, one per dialog screen of each sheet, and shows whether the
/// recorded or the default voices play: a tap on that label switches them. Its texts are set by CyraBexUI's RecordAudio profile.
/// </summary>
public class SCTrackSelection : MonoBehaviour
{
	public GUIText StringUsingCustomSounds;
	public GUIText StringUsingDefaultSounds;
	public string StringTrackSelection;
	public string StringTrack;
	public string StringSheet;

	// One dialog (its screens are components of its object) and one picture per sheet, in order
	public DialogController[] SheetDialogs;
	public Texture[] SheetImages;
	// Copied once per sheet and once per track; a track button holds its text as a child
	public GUIText SheetLabel;
	public GUITexture TrackButton;
	public GUIText TextTrackSelection;
	public string ButtonHome = "ButtonHome";

	private static readonly float FIRST_ROW_Y = 650;
	private static readonly float ROW_HEIGHT = 62;
	private static readonly float TRACKS_X = 220;
	private static readonly float TRACK_WIDTH = 110;

	GUITexture mButtonHome;
	TrackInfo[] mTracks;
	SCTaleManager manager;

	void Awake()
	{
		manager = SCTaleManager.Instance;
		CyraBexUI.Instance.SetLocalizedText( CyraBexUI.TextProfile.RecordAudio );
	}

	void Start()
	{
		manager.SetButtonClickSound();
		mButtonHome = GameObject.Find( ButtonHome ).guiTexture;

		TextTrackSelection.text = StringTrackSelection;
		ShowVoices();

		// Sheets and tracks are numbered from 1, as the recorded files are
		List<TrackInfo> tracks = new List<TrackInfo>();
		for( int sheet = 1; sheet <= SheetDialogs.Length; ++sheet )
		{
			float y = FIRST_ROW_Y - ( sheet - 1 ) * ROW_HEIGHT;
			GUIText label = (GUIText)Instantiate( SheetLabel );
			label.text = StringSheet + " " + sheet.ToString( "00" );
			label.pixelOffset = new Vector2( 20, y + TrackButton.pixelInset.height );

			DialogScreen[] screens = SheetDialogs[ sheet - 1 ].GetComponents<DialogScreen>();
			for( int i = 0; i < screens.Length; ++i )
			{
				GUITexture button = (GUITexture)Instantiate( TrackButton );
				button.name = "Track" + sheet.ToString( "00" ) + "_" + screens[ i ].dialogID.ToString( "00" );
				button.pixelInset = new Rect( TRACKS_X + i * TRACK_WIDTH, y, TrackButton.pixelInset.width, TrackButton.pixelInset.height );
				GUIText text = button.transform.GetChild( 0 ).guiText;
				text.text = StringTrack + " " + screens[ i ].dialogID;
				text.pixelOffset = new Vector2( button.pixelInset.x + 10, y + button.pixelInset.height - 10 );

				TrackInfo track = button.gameObject.AddComponent<TrackInfo>();
				track.SetSheetAndTrackNumber( sheet, screens[ i ].dialogID );
				tracks.Add( track );
			}
		}
		mTracks = tracks.ToArray();
	}

	void InteractiveControl( Vector3 position )
	{
		if( mButtonHome.HitTest( position ) )
		{
			manager.PlayButtonClickSound();
			manager.LoadLevel( manager.Descriptor.LevelSetAvatarMenu );
			return;
		}

		// A tap on the label shown switches between the recorded and the default voices
		GUIText shown = manager.PlayCustomAudio ? StringUsingCustomSounds : StringUsingDefaultSounds;
		if( shown.HitTest( position ) )
		{
			manager.PlayButtonClickSound();
			manager.SetPlayCustomAudio( !manager.PlayCustomAudio );
			ShowVoices();
			return;
		}

		foreach( TrackInfo track in mTracks )
		{
			if( track.guiTexture.HitTest( position ) )
			{
				manager.PlayButtonClickSound();

				// The recording level reads what it edits from the manager
				manager.SceneToEdit = track.GetSheetNumber();
				manager.ScreenToEdit = track.GetTrackNumber();
				manager.SceneImage = SheetImages[ track.GetSheetNumber() - 1 ];
				manager.DialogToEdit = SheetDialogs[ track.GetSheetNumber() - 1 ];
				manager.LoadLevel( manager.Descriptor.LevelRecordAudio );
				return;
			}
		}
	}

	void ShowVoices()
	{
		StringUsingCustomSounds.enabled = manager.PlayCustomAudio;
		StringUsingDefaultSounds.enabled = !manager.PlayCustomAudio;
	}

	void Update()
	{
		if( manager.IsTouchDevice && Input.touchCount > 0 )
		{
			Touch t = Input.touches[ 0 ];
			if( t.phase == TouchPhase.Ended )
			{
				InteractiveControl( t.position );
			}
		}
		else if( !manager.IsTouchDevice && Input.GetMouseButtonUp( 0 ) )
		{
			InteractiveControl( Input.mousePosition );
		}
	}
}
