using UnityEngine;

/// <summary>
/// Menu listing the tale pages; a page counts as chosen when its PlayMaker FSM is in the "touched"
/// state.
/// </summary>
public class MenuReadMenu : MenuCommon
{
	static private readonly string TOUCHED = "touched";

	PlayMakerFSM[] mTaleSheetFsms;

	void Start ()
	{
		manager.SetButtonClickSound();
		
		// Get the FSM controller in each sheet, so that we can determine
		// if any of themist being touched (by player or by narrator)
		mTaleSheetFsms = new PlayMakerFSM[ manager.Descriptor.LevelReadSheets.Length ];
		for( int i=0; i < mTaleSheetFsms.Length; ++i )
		{
			// Each entry of LevelReadSheets must be both a scene object here and a level name,
			// since the same string is used for lookup and for loading.
			mTaleSheetFsms[ i ] = GameObject.Find( manager.Descriptor.LevelReadSheets[ i ] ).GetComponent<PlayMakerFSM>();
		}
	}
	
	protected override void InteractiveControl ( Vector3 position )
	{
		CheckBackButtonTouched( position, manager.Descriptor.LevelHomeMenu );
		
		if( mTaleSheetFsms != null )
		{
			for( int i=0; i < mTaleSheetFsms.Length; ++i )
			{
				// The first sheet in "touched" state wins; the return stops a second load in the
				// same tap.
				if( mTaleSheetFsms[ i ].ActiveStateName == TOUCHED )
				{
					manager.PlayButtonClickSound();
					manager.LoadLevel( manager.Descriptor.LevelReadSheets[ i ] );
					return;
				}
			}
		}
	}
}
