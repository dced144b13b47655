/*
 * Drives a two-step games menu: a row of game buttons, then a difficulty row that slides in after
 * the memory game is chosen. Buttons are found by numbered names (Game1, Game2, ..., Difficulty1,
 * ...) and hit-tested by raycasting the mouse position against their colliders. Choosing the quiz
 * loads it at once. Choosing a difficulty sets it on both QuizGame and SLMemoryGame and hides the
 * menu, keeping the NextLevelToLoad set when memory was picked.
 */
using UnityEngine;
using System.Collections.Generic;

public class SLMemoryMenu : MenuCommonGame {
	
	AudioClip		mTransition;
	/// <summary>
	/// False while the game row is showing and true once the difficulty row is in view; it switches
	/// what InteractiveControl checks.
	/// </summary>
	bool			isGameSelected;

	public EasyFontTextMesh lblBasic;
	public EasyFontTextMesh lblAdvanced;
	public EasyFontTextMesh lblDifficulty;
	public EasyFontTextMesh lblGame0;
	public EasyFontTextMesh lblGame1;
	public EasyFontTextMesh lblGame;
	private bool mDifficultySet;
	
	void Awake() {
		base.Awake ();
		manager = SCTaleManager.Instance;
		CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.MemoryMenu);
		mTransition = Resources.Load("sounds/memory/flip02") as AudioClip;

		mGUIElements.Add(lblBasic.gameObject);
		mGUIElements.Add(lblAdvanced.gameObject);
		mGUIElements.Add(lblDifficulty.gameObject);
		mGUIElements.Add(lblGame0.gameObject);
		mGUIElements.Add(lblGame1.gameObject);
		mGUIElements.Add(lblGame.gameObject);

		// Collects numbered buttons until the first name that is not found, so buttons after a gap
		// in the numbering are left out.
		int i = 1;
		GameObject g = GameObject.Find("Difficulty" + i);
		while(g) {
			mGUIElements.Add(g);
			g = GameObject.Find("Difficulty" + (++i));
		}

		i = 1;
		g = GameObject.Find("Game" + i);
		while(g) {
			mGUIElements.Add(g);
			g = GameObject.Find("Game" + (++i));
		}
	}

	// Use this for initialization
	void Start () {
		manager.SetButtonClickSound();
		ShowGUIElements();
		
		mGUIElements.Add(GameObject.Find("GameSelection"));
		mGUIElements.Add(GameObject.Find("DifficultySelection"));
		mGUIElements.Add(GameObject.Find("Seal"));
		mGUIElements.Add(GameObject.Find("Seal01"));
		
		AudioSource.PlayClipAtPoint(mTransition, Vector3.zero);
		iTween.MoveAdd(GameObject.Find("GameSelection") ,	
		               iTween.Hash("x" , -21, "speed", 40, "delay",0.2f, "easetype", iTween.EaseType.easeInOutSine));	
	}

	void CheckGameSelection() {
		// Walks Game1, Game2, ... and stops at the first name that is not found; it is the missing
		// object, not the i > 0 test, that ends the loop.
		for(int i = 1; i > 0; i++) {
			GameObject game = GameObject.Find("Game" + i);
			if(game != null) {
				RaycastHit hit;
				if (game.collider.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, Mathf.Infinity)) {
					manager.PlayButtonClickSound();
					// Game 1 loads memory and then slides the game row out and the difficulty row
					// in. Game 2 loads the quiz, logs its start and returns. Any other number only
					// plays the sound and slides the rows.
					switch(i) {
					case 1:
						manager.NextLevelToLoad = manager.Descriptor.LevelPlayMemory;
						break;
					case 2:
						manager.NextLevelToLoad = manager.Descriptor.LevelPlayQuiz;

						FlurryAnalytics flurry	= FlurryAnalytics.Instance();
						Dictionary<string, string> parametersStarted = new Dictionary<string, string>();
						// Reports whatever difficulty SLMemoryGame last held, since no difficulty
						// is picked on this path.
						parametersStarted.Add("Difficulty", SLMemoryGame.GetLevel().ToString());
						flurry.LogEvent("GameQuiz_Started", parametersStarted, false);	

						HideGUIElements();
						return;
					}
					AudioSource.PlayClipAtPoint(mTransition, Vector3.zero);
					iTween.MoveAdd(GameObject.Find("GameSelection") ,	
					               iTween.Hash("x" , -21, "speed", 40, "delay",0, "easetype", iTween.EaseType.easeInOutSine));	
					isGameSelected = true;
					
					// Both rows move 21 units left here and 21 right on back, so these distances
					// must stay equal.
					iTween.MoveAdd(GameObject.Find("DifficultySelection") ,	
					               iTween.Hash("x" , -21, "speed", 40, "delay",0, "easetype", iTween.EaseType.easeInOutSine));	
				}
			} else {
				break;
			}
		}
	}

	void CheckDifficultySelection() {
		for(int i = 1; i > 0; i++) {
			GameObject difficulty = GameObject.Find("Difficulty" + i);
			if(difficulty != null) {
				RaycastHit hit;
				if (difficulty.collider.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, Mathf.Infinity)) {
					manager.PlayButtonClickSound();
					switch(i) {
					// Each difficulty is written to both games, so whichever game loads next sees
					// the same choice.
					case 1:
						QuizGame.SetDifficulty(QuizGame.Level.Basic);
						SLMemoryGame.SetDifficulty(SLMemoryGame.Level.Basic);
						break;
					case 2:
						QuizGame.SetDifficulty(QuizGame.Level.Advanced);
						SLMemoryGame.SetDifficulty(SLMemoryGame.Level.Advanced);
						break;
					}
					AudioSource.PlayClipAtPoint(mTransition, Vector3.zero);
					
					FlurryAnalytics flurry	= FlurryAnalytics.Instance();
					Dictionary<string, string> parametersStarted = new Dictionary<string, string>();
					parametersStarted.Add("Difficulty", SLMemoryGame.GetLevel().ToString());
					flurry.LogEvent("GameMemory_Started", parametersStarted, false);	

					HideGUIElements();
				}
			} else {
				break;
			}
		}
	}
	
	protected override void InteractiveControl(Vector3 position) {
		if(!isGameSelected) {

			if(CheckBackButtonTouched(position, manager.Descriptor.LevelHomeMenu)) {
				FlurryAnalytics.Instance().EndTimedEvent( "Game_Playing" );
			}

			CheckGameSelection();
		} else {
			// While the difficulty row shows, back slides both rows back instead of leaving the
			// menu; the difficulty check still runs for the same touch.
			if(mBtBack.HitTest(position)) {
				manager.PlayButtonClickSound();
				AudioSource.PlayClipAtPoint(mTransition, Vector3.zero);
				iTween.MoveAdd(GameObject.Find("DifficultySelection") ,	
				               iTween.Hash("x" , 21, "speed", 40, "delay",0, "easetype", iTween.EaseType.easeInOutSine));	
				isGameSelected = false;

				iTween.MoveAdd(GameObject.Find("GameSelection") ,	
				               iTween.Hash("x" , 21, "speed", 40, "delay",0, "easetype", iTween.EaseType.easeInOutSine));	

			}
			CheckDifficultySelection();
		}
	}
}
