using UnityEngine;

/// <summary>
/// Menu for picking a mini-game; each button in buttonGames is told apart only by its GameObject
/// name.
/// </summary>
public class MenuPlay: MenuCommon
{
	void Start ()
	{
		CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.PlayMenu);
		manager.SetButtonClickSound();
	}
	
	protected override void InteractiveControl ( Vector3 position )
	{
		CheckBackButtonTouched( position, manager.Descriptor.LevelHomeMenu );
		
		foreach( GUITexture game in buttonGames )
		{
			if( game != null && game.HitTest( position ) )
			{
				manager.PlayButtonClickSound();
				
				// Names must match the scene objects exactly; a button with any other name plays
				// the click but goes nowhere.
				if( game.gameObject.name == "BtnDressLearn" )
				{
					manager.BroadcastIngameNavigationStarted(); // Notify external classes that we are leaving this scene
					manager.LoadLevel( manager.Descriptor.LevelPlayDressMenu );
					
				} else if( game.gameObject.name == "BtnPaintSmile" )
				{
					manager.BroadcastIngameNavigationStarted(); // Notify external classes that we are leaving this scene
					manager.LoadLevel( manager.Descriptor.LevelPlayDrawMenu );
				
				} else if( game.gameObject.name == "BtnMemoryLearn" )
				{
					manager.BroadcastIngameNavigationStarted(); // Notify external classes that we are leaving this scene
					manager.LoadLevel( manager.Descriptor.LevelPlayMemory );
				}
			}
		}
	}
	
	public GUITexture[] buttonGames;
}
