/*
 * Runs a memory card-matching game drawn with Unity's immediate-mode GUI. ResetGame sizes the
 * board from gameLevel, BuildDeck creates two cards per pair that share an id, and the deck is
 * dealt at random into a rows-by-cols grid. OnGUI redraws that grid on every GUI event through
 * BuildGrid, whose buttons start the FlipCardFaceUp coroutine. The second flipped card locks input
 * for one second, then both cards are either marked matched or turned back. Once matchesMade
 * reaches matchesNeededToWin, the level goes up and ResetGame deals a new board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameScript : MenuCommon
{

	public GUISkin customSkin;

	//figura 1
	public Texture[] group1;

	//inicio pairs
	public Texture[] group1Pairs;

	//end pairs

	public AudioClip flipSoundIn;
	public AudioClip flipSoundOut;
	public AudioClip soundPairDone;
	public AudioClip rewardFx;

	public AudioClip[] congratsClips;

	private AudioClip congratsClipToPlay;
	
	//Referencias de la carta a usar voltear
	public Texture wrench;

	public EasyFontTextMesh currentLvl;
	public string LevelString;
	
	//Objeto BootToHome
	private GUITexture mButtonHome;
	private bool mNavigationStarted = false;

	protected override void InteractiveControl (Vector3 position)
	{
		// Touch positions are only handed to CheckBackButtonTouched together with the
		// LevelPlayMenu descriptor; card taps come through the GUI buttons in BuildGrid instead.
		CheckBackButtonTouched (position, manager.Descriptor.LevelPlayMenu);
	}

	private int gameLevel = 0;


	private int cardW = 100;
	private int cardH = 100;
	private int matchesMade;
	private int totalCards;
	private int matchesNeededToWin;
	private int cols; 
	private int rows; 
	private List<Card> cards;
	private List<IList> grid;
	private List<Card> cardsFlipped;
	
	private bool playerCanClick;
	private bool playerHasWon;
	
	/// <summary>
	/// Reference screen height for card scaling in Awake; cardH starts at 100 px at this height.
	/// </summary>
	private static readonly int IPAD2_HEIGHT_IN_PX = 768;
	
	void Awake ()
	{
		base.Awake ();

		CyraBexUI.Instance.SetLocalizedText (CyraBexUI.TextProfile.PlayGameMemory);

		//Establecemos el Tipo de Audio seleccionado por el personaje que participa en el cuento
		switch (SCTaleManager.Instance.GetLanguage()) {
			
			// Languages not listed fall through to default and share the first clip with English;
			// Spanish and Chinese share the second, so congratsClips needs at least three entries
			// for French.
			case SCTaleManager.Language.English:
			default:
				congratsClipToPlay = congratsClips [0];
				break;
			
			case SCTaleManager.Language.Spanish:
			case SCTaleManager.Language.Chinese:
				congratsClipToPlay = congratsClips [1];
				break;
			
			case SCTaleManager.Language.French:
				congratsClipToPlay = congratsClips [2];
				break;
		}
		
		  
		// Cards are rescaled only when Unity reports a non-zero dpi: for example, a 1536 px tall
		// screen gives round(100*1536/768) = 200, and width copies height so cards stay square.
		if (Screen.dpi != 0) {
  
			//Pixels generales estandar para ipad2
			cardH = (int)Mathf.Round ((cardH * Screen.height) / (float)IPAD2_HEIGHT_IN_PX);
			cardW = cardH;

			
		}

		Debug.Log ("Card width and height: " + cardH);

	}
	// Use this for initialization
	void Start ()
	{
		//Set custom button and background sound
		manager.SetButtonClickSound ();

		gameLevel = 0;
		// Play always starts at level 0 here; later levels are reached only through the win branch
		// in FlipCardFaceUp.
		ResetGame ();
	}
	
	void ResetGame ()
	{

		playerCanClick = true;
		matchesMade = 0;


		//Severals has been modified based on level
		currentLvl.Text = LevelString + (gameLevel + 1);
		// For example, level 8 gives 3 columns by 4 rows, so 12 cards and 6 pairs to win; every
		// entry in both tables gives an even product, so no card is left over by the shift.
		cols = DetermineColumnsAccordingLevel (gameLevel);
		rows = DetermineRowsAccordingLevel (gameLevel);

		totalCards = cols * rows;
		matchesNeededToWin = totalCards >> 1;

		// The lists are rebuilt on every reset, so no card or flip state carries over from the
		// previous level.
		cards = new List<Card> ();
		grid = new List<IList> ();
		cardsFlipped = new List<Card> ();

		BuildDeck ();
		// Each grid slot takes a random card still in the deck and removes it, so every card is
		// placed exactly once and cards ends up empty.
		for(int rowCount = 0; rowCount < rows; rowCount++)
		{
			grid.Add (new ArrayList ());
			for(int colCount = 0; colCount < cols; colCount++)
			{
				int nextCard = Random.Range (0, cards.Count);
				grid[rowCount].Add (cards[nextCard]);
				cards.RemoveAt (nextCard);
			}
		}
	}
	
	void OnGUI ()
	{
		// A full-screen area combined with the flexible spaces in BuildGrid centres the grid both
		// ways.
		GUILayout.BeginArea (new Rect (0, 0, Screen.width, Screen.height));
		BuildGrid ();
		if (playerHasWon) {
		}
		GUILayout.EndArea ();
	}

	/// <summary>
	/// Levels 36 and above fall to the default of 4 rows.
	/// </summary>
	int DetermineRowsAccordingLevel(int currentLevel) {
		
		switch(currentLevel) {
			
			case 0:
			case 1:
				return 2;
			case 2:
			case 3:
				return 3;
			case 4:
			case 5:
			case 6:
			case 7:
				return 4;
			case 8:
			case 9:
			case 10:
			case 11:
				return 4;
			case 12:
			case 13:
			case 14:
			case 15:
				return 4;
			case 16:
			case 17:
			case 18:	
			case 19:
				return 3;
			case 20:
			case 21:
			case 22:	
			case 23:
				return 4;
			case 24:
			case 25:
			case 26:	
			case 27:				
				return 4;
			case 28:
			case 29:
			case 30:	
			case 31:
				return 4;
			case 32:
			case 33:
			case 34:	
			case 35:
				return 5;
			default:
				return 4;
		}
	}
	
	/// <summary>
	/// Levels 36 and above fall to the default of 8 columns, giving 32 cards, which is the largest
	/// board.
	/// </summary>
	int DetermineColumnsAccordingLevel(int currentLevel) {
		
		switch(currentLevel) {
			
			case 0:
			case 1:
			case 2:
			case 3:
				return 2;
			case 4:
			case 5:
			case 6:
			case 7:
				return 2;
			case 8:
			case 9:
			case 10:
			case 11:
				return 3;	
			case 12:
			case 13:
			case 14:
			case 15:
				return 4;	
			case 16:
			case 17:
			case 18:	
			case 19:
				return 6;	
			case 20:
			case 21:
			case 22:	
			case 23:
				return 5;
			case 24:
			case 25:
			case 26:	
			case 27:				
				return 6;
			case 28:
			case 29:
			case 30:	
			case 31:
				return 7;
			case 32:
			case 33:
			case 34:	
			case 35:
				return 6;
			default:
				return 8;
		}
	}


	
	void BuildGrid ()
	{

		

		GUILayout.BeginVertical ();
		GUILayout.FlexibleSpace ();

		for(int rowCount = 0; rowCount < rows; rowCount++)
		{
			GUILayout.BeginHorizontal ();
			GUILayout.FlexibleSpace ();

			for(int colCount = 0; colCount < cols; colCount++)
			{

				// Cards are shown face down as the wrench texture; matched or face-up cards use
				// group1Pairs for the pair half and group1 for the other half, both at imgIndex.
				Card card = (Card)grid[rowCount][colCount];
				
				//We reference the downside wrench
				string image = "wrench";
				Texture img = wrench;


				if(card.IsMatched)
				{
						if(card.IsPair){
							img = group1Pairs[card.imgIndex];
						} else {

						 img = group1[card.imgIndex];
						}
					
				} else if(card.IsFaceUp)



				{
					image = card.Image;
						if(card.IsPair){
							img = group1Pairs[card.imgIndex];
						} else {
							
							img = group1[card.imgIndex];
						}
					
				}
				
				
				// Matched cards are drawn as disabled buttons, so they stay visible but no longer
				// react to clicks.
				GUI.enabled = !card.IsMatched;
				
				if(GUILayout.Button (img, GUILayout.Width (cardW), GUILayout.Height (cardH)))
				{
					Debug.Log ("GUIButton");
					// Clicks are ignored while FlipCardFaceUp is waiting out the one-second reveal
					// of two cards.
					if (playerCanClick)
					{
						Debug.Log("playerCanclick");
						audio.PlayOneShot(flipSoundIn);
						StartCoroutine(FlipCardFaceUp(card));
					}
				}

			}
			GUILayout.FlexibleSpace ();
			GUILayout.EndHorizontal ();
		}
		
		GUILayout.FlexibleSpace ();
		GUILayout.EndVertical ();
	}
	
	/// <summary>
	/// Each pair draws an identifier that is then removed, so no picture appears in two pairs;
	/// matchesNeededToWin is at most 16 (the 8x4 default), which matches the 16 identifiers.
	/// </summary>
	void BuildDeck ()
	{
		Card card;
		int id = 0;
		
		List<string> identifiers = new List<string> ();

		identifiers.Add ("object01");
		identifiers.Add ("object02");
		identifiers.Add ("object03");
		identifiers.Add ("object04");
		identifiers.Add ("object05");
		identifiers.Add ("object06");
		identifiers.Add ("object07");
		identifiers.Add ("object08");

		identifiers.Add ("object09");
		identifiers.Add ("object10");
		identifiers.Add ("object11");
		identifiers.Add ("object12");
		identifiers.Add ("object13");
		identifiers.Add ("object14");
		identifiers.Add ("object15");
		identifiers.Add ("object16");


		for(int pairCount = 0; pairCount < matchesNeededToWin; pairCount++)
		{

			//Pick a random card identifier
			int rnd = Random.Range (0, identifiers.Count);
			
			string cardIdentifier = identifiers [rnd];
			
			int pictureNumber = 0;
			// The two digits after "object" give the picture number, and pictureNumber - 1 is its index into
			// group1 and group1Pairs, e.g. "object07" gives index 6. Both arrays need at least 16
			// entries.
			string pictureNumberText = cardIdentifier.Substring (6, 2);
			 
			if( int.TryParse (pictureNumberText, out pictureNumber) ){

				Debug.Log("Carta : " + pictureNumber); 

			}
			
			//Once evaluated we took it off the game statment
			identifiers.RemoveAt (rnd);
			
			// Both halves share id and image index but differ in name and IsPair; the match test
			// in FlipCardFaceUp requires the same ID and a different Image.
			card = new Card (string.Empty + cardIdentifier + "_pair", id, pictureNumber -1, true);
			cards.Add (card);
			
			card = new Card (string.Empty + cardIdentifier, id, pictureNumber -1, false);
			cards.Add (card); 
			
			id++;
		}
		
	}
	
	/// <summary>
	/// The first tap only records the card; the second tap runs the comparison below.
	/// </summary>
	IEnumerator FlipCardFaceUp (Card card)
	{
		card.IsFaceUp = true;
		cardsFlipped.Add(card);
		
		if (cardsFlipped.Count > 1) {
			Debug.Log("cardsFlipped.IndexOf(card) > 0");
			playerCanClick = false;
			yield return new WaitForSeconds(1.0f);
			
			// A match needs equal IDs and different Images, so the two halves of one pair match
			// each other.
			audio.PlayOneShot(flipSoundOut);
			
			//Determine if match has occured
			if (cardsFlipped[0].ID == cardsFlipped[1].ID && cardsFlipped [0].Image != cardsFlipped [1].Image) {

					Debug.Log ("Match");
					cardsFlipped [0].IsMatched = true;
					cardsFlipped [1].IsMatched = true;
					matchesMade++;
					
				//--------------        PLAY SOUND   -------------
					
				//Roughly one time in ten it plays Congrats...
				if(Random.Range(0, 20) <= 1){
						
						// Random.Range with int bounds returns 0 to 19, and only 0 or 1 pass the
						// test: 2 chances in 20.
						audio.PlayOneShot (congratsClipToPlay);
						
					}else{
						
						audio.PlayOneShot(soundPairDone);
						
					}
				
				//--------------        OTHER ACTIONS   -------------
				//Establish when the level is completed
				if(matchesMade >= matchesNeededToWin)
				{
					playerHasWon = true;
					audio.PlayOneShot(rewardFx);
					
					// The next level is dealt at once, inside this coroutine, before the lines
					// below run.
					gameLevel ++;
					ResetGame();
				}
			} else {
				
				Debug.Log(" NO Match");
				cardsFlipped[0].IsFaceUp = false;
				cardsFlipped[1].IsFaceUp = false;
			}
			
			// The list is cleared after either outcome so the next tap starts a new attempt; on a
			// win this runs after ResetGame has already made a fresh list.
			cardsFlipped = new List<Card>();
			playerCanClick = true;
			
		} else {

			Debug.Log("Size cards flipped: " + cardsFlipped.Count);

			Debug.Log("Other path");

		}
	}
	
	void BuildWinPrompt ()
	{
		
		int promptWidth = 100;
		int promptHeight = 90;
		
		float startX = Screen.width / 2;
		float startY = Screen.height / 2;
		
		int halfPromptWidth = promptWidth / 2;
		int halfPromptHeight = promptHeight / 2;
		
		// The group is centred on screen: on a 1024x768 screen it starts at (512 - 50, 384 - 45) =
		// (462, 339).
		GUI.BeginGroup (new Rect (startX - halfPromptWidth, startY - halfPromptHeight, promptWidth, promptHeight));
		GUI.Box (new Rect (0, 0, promptWidth, promptHeight), "¡Enhorabuna has ganado!");
		if (GUI.Button (new Rect (10, 40, 80, 20), "¿Quieres jugar otra vez?")) {
			
			// The button reloads the memory level scene named by LevelPlayMemory through
			// Application.LoadLevel.
			Application.LoadLevel(SCTaleManager.Instance.Descriptor.LevelPlayMemory);
			
		}
		GUI.EndGroup ();
		
	}
	
}
