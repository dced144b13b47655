/*
 * Runs one memory session as a sequence of rounds. Awake reads the card list from a JSON resource
 * and loads, for the current language, each card's texture, caption and clip, plus the
 * congratulation lines and voices. BuildLevel lays out a grid for the current round, deals random
 * pairs onto it and slides it into view. Each flipped card reports to SetCardFlipped, which pairs
 * it with the previous flip, scores the result and, once every pair is found, advances the round.
 * Difficulty is static, so the menu can set it before this scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class SLMemoryGame : MenuCommonGame {

	public enum Level {
		Basic,
		Advanced
	}

	/// <summary>
	/// Side length of an unscaled card in world units; all grid spacing is this times mScale.
	/// </summary>
	static readonly float 			CARDSIDE_WORLD_UNITS= 2.75f;

	[SerializeField] int			mCurrentLevel;
	public TextMesh					CurrentScoreString;
	public GameObject 				IconCards;
	public PlayMakerFSM 			CongratsPannel;
	public TextMesh					CongratsText;
	public ParticleEmitter[] 		CongratsEffect;
	public Transform 				CardPrefab;
	public Transform 				TextPositive;
	public Transform 				TextNegative;
	public Transform				TextCard;
	public AudioClip 				WinAudio;
	public AudioClip 				WrongPairAudio;

	int 							mNRows;
	int 							mNCols;
	int								mMatches;
	int 							mMatchesToWin;
	SLMemoryCard					mLastCard;
	List<SLMemoryCard>				mCards 					= new List<SLMemoryCard>();
	List<CardData>					mCardsData				= new List<CardData>();
	GameObject						mGrid;
	float							mScale					= 1.0f;
	float							mDelay					= 2.5f;
	int								mScore					= 0;

	string[]						mCongratsTexts;

	string[] 						mEnglishCongratsTexts	= {"you're\na genius!", "excellent!", "well done!", "wonderful!", "bravo!", "you've done it!"};
	string[] 						mSpanishCongratsTexts	= {"¡eres un genio!", "¡excelente!", "¡bien hecho!", "¡maravilloso!", "¡bravo!", "¡lo has\nconseguido!"};
	string[] 						mFrenchCongratsTexts	= {"tu es\nun génie !", "excellent !", "c'est bien !", "merveilleux !", "bravo !", "tu as réussi !"};
	string[] 						mCatalanCongratsTexts	= {"ets un geni!", "excelent!", "ben fet!", "maravellos!", "bravo!", "ho has\naconseguit!"};

	List<AudioClip> 				mCongratsAudio			= new List<AudioClip>();
	GUITexture						mBtnHome;

	/// <summary>
	/// Static so that SLMemoryMenu can set it before this scene loads.
	/// </summary>
	static Level 					mLevel;

	static int						LAST_HIGH_SCORE;

	void Awake() {

		base.Awake ();
		CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.PlayGameMemory);

		TextAsset archiveCards = Resources.Load("archives/cards") as TextAsset;
		JSONNode data = JSONNode.Parse(archiveCards.text);
		string codeLang = string.Empty;
		// Picks the two-letter code used in resource paths and JSON keys; any language not listed
		// falls back to English.
		switch(manager.GetLanguage()) {
		
		case SCTaleManager.Language.Spanish: {
			codeLang = "es";
			mCongratsTexts = mSpanishCongratsTexts;
			break;
		}
		case SCTaleManager.Language.French: {
			codeLang = "fr";
			mCongratsTexts = mFrenchCongratsTexts;
			break;
		}
		case SCTaleManager.Language.Catalan: {
			codeLang = "ct";
			mCongratsTexts = mCatalanCongratsTexts;
			break;
		}
		case SCTaleManager.Language.English: default: {
			codeLang = "en";
			mCongratsTexts = mEnglishCongratsTexts;
			break;
		}
		}

		for(int i = 0; i < mCongratsTexts.Length; i++) {
			mCongratsAudio.Add(Resources.Load("sounds/memory/congrats/" + codeLang + "/" + (i + 1).ToString("00")) as AudioClip);
		}

		// Card i uses the texture at path_textures plus its two-digit number and the clip at
		// path_audio/code/number, so the third card's files end in 03; its caption comes from a
		// key such as en_text.
		for(int i = 0; i < data["cards"].Count; i++) {
			mCardsData.Add(new CardData(
				Resources.Load((string) data["path_textures"] + (i + 1).ToString("00")) as Texture, 
				data["cards"][i][codeLang + "_text"], 
				Resources.Load((string) data["path_audio"] + codeLang + "/" + (i + 1).ToString("00")) as AudioClip));
		}

		mBtnHome = GameObject.Find("BtnHome").GetComponent<GUITexture>();

		mGUIElements.Add(mBtnHome.gameObject);
		mGUIElements.Add(CurrentScoreString.gameObject);
		mGUIElements.Add(GameObject.Find("CountersBar"));
		mGUIElements.Add(IconCards);
		mGUIElements.Add(CongratsPannel.gameObject);
		mGUIElements.Add(CongratsText.gameObject);
	}

	// Use this for initialization
	void Start () {
		manager.SetButtonClickSound();
		mBg.transform.position = new Vector3(mBg.transform.position.x, mBg.transform.position.y, 0.4f);
		ShowGUIElements();
		
		CongratsPannel.FsmVariables.GetFsmFloat("volume").Value = 1.0f;
		mGrid = GameObject.Find("Grid");
		CurrentScoreString.text = mScore.ToString("0000");

		BuildLevel();
	}

	/// <summary>
	/// Maps the round counter to grid size, card scale and delay, with rounds coming in pairs that
	/// share a layout. A case that leaves out scale or delay keeps the last value assigned, and a
	/// counter outside the listed cases leaves the previous grid size in place.
	/// </summary>
	void SetRowsAndCols() {
		if(mLevel == Level.Basic) {
			switch(mCurrentLevel) {
			case 0:
			case 1: mNRows = 2; mNCols = 2; break;

			case 2:
			case 3: mNRows = 2; mNCols = 3; break;

			case 4:
			case 5: mNRows = 2; mNCols = 4; mScale = 0.8f; break;

			case 6:
			case 7: mNRows = 3; mNCols = 4; mScale = 0.7f; mDelay = 3.5f; break;
			}
		} else if(mLevel == Level.Advanced) {
			switch(mCurrentLevel) {
			case 0:
			case 1: mNRows = 2; mNCols = 4; mScale = 0.8f; break;
			
			case 2:
			case 3: mNRows = 3; mNCols = 4; mScale = 0.7f; mDelay = 3.5f; break;
				
			case 4:
			case 5: mNRows = 4; mNCols = 4; mScale = 0.5f; mDelay = 4.5f; break;

			case 6:
			case 7: mNRows = 3; mNCols = 6; mScale = 0.6f; mDelay = 5.5f; break;

			case 8:
			case 9: mNRows = 4; mNCols = 5; mScale = 0.5f; mDelay = 6.5f; break;
				
			case 10:
			case 11: mNRows = 4; mNCols = 6; mScale = 0.5f; mDelay = 7.5f; break;
			}
		}
	}

	public void BuildLevel() {

		Debug.Log("Bulding level... " + (mCurrentLevel + 1));
		mMatches = 0;
		mGrid.transform.position = Vector3.zero;

		SetRowsAndCols();

		// Half the card count, and every layout has an even count; for 3 rows by 4 columns, 12 >>
		// 1 gives 6 pairs.
		mMatchesToWin = (mNRows * mNCols) >> 1;

		// The first column sits half a scaled card right of x 9; at scale 0.7 that is 9 +
		// 0.7*2.75/2 ≈ 9.96.
		float posX 			= 9.0f + mScale * (CARDSIDE_WORLD_UNITS) / 2.0f;
		float posY;

		for(int c = 0; c < mNCols; c++) {

			// Centres each column on y 0.5: with 3 rows at scale 0.7 the cards sit at 0.5 + 1.925
			// = 2.425, then 0.5, then -1.425.
			posY			= 0.5f + (mNRows / 2f - 0.5f) * mScale * CARDSIDE_WORLD_UNITS;

			for(int r = 0; r < mNRows; r++) {
				GameObject newCard = (Instantiate(CardPrefab, new Vector3(posX, posY, -5.0f), Quaternion.identity) as Transform).gameObject;
				mCards.Add(newCard.GetComponent<SLMemoryCard>());

				newCard.transform.parent 			= mGrid.transform;
				newCard.transform.localScale		= new Vector3(mScale, mScale, 1.0f);
				newCard.transform.eulerAngles		= new Vector3(0f, 180f, 0f);
				newCard.GetComponent<SCFade>().Init();
				// The delay is set before goDelay is sent so the FSM has it when it handles the
				// event.
				newCard.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("delay").Value = mDelay;
				newCard.GetComponent<PlayMakerFSM>().SendEvent("goDelay");

				posY				-= mScale * CARDSIDE_WORLD_UNITS;
			}

			posX				+= mScale * CARDSIDE_WORLD_UNITS;
		}

		List<CardData> usedCardsData = new List<CardData>();

		// Each pass takes two distinct random cards off mCards and gives both the pair index i and
		// the same random data entry. That entry is removed, so no picture repeats within a round.
		// This empties mCards and needs at least mMatchesToWin data entries.
		for(int i = 0; i < mMatchesToWin; i++) {
			int cardIndex = Random.Range(0, mCards.Count);
			int dataIndex = Random.Range(0, mCardsData.Count);

			SLMemoryCard card = mCards[cardIndex];
			card.SetIndex(i);
			card.renderer.material.SetTexture("_FrontTex", mCardsData[dataIndex].Texture);
			card.SetText(mCardsData[dataIndex].Text);
			card.SetAudio(mCardsData[dataIndex].AudioFile);
			mCards.RemoveAt(cardIndex);

			cardIndex = Random.Range(0, mCards.Count);
			card = mCards[cardIndex];
			card.SetIndex(i);
			card.renderer.material.SetTexture("_FrontTex", mCardsData[dataIndex].Texture);
			card.SetText(mCardsData[dataIndex].Text);
			card.SetAudio(mCardsData[dataIndex].AudioFile);
			mCards.RemoveAt(cardIndex);
			usedCardsData.Add(mCardsData[dataIndex]);
			mCardsData.RemoveAt(dataIndex);
		}

		// Puts the dealt entries back so later rounds can draw from the whole pool again.
		foreach(CardData cd in usedCardsData) {
			mCardsData.Add(cd);
		}

		// Shifts the grid left by the first column's x plus half the span between the outer
		// columns, which centres it on x 0; SetCardsPosition runs on arrival.
		iTween.MoveAdd(mGrid , iTween.Hash("x" , -(9.0f + mScale * (CARDSIDE_WORLD_UNITS) / 2.0f + (mNCols / 2f - 0.5f) * mScale * CARDSIDE_WORLD_UNITS), 
		                                   "speed", 20, 
		                                   "delay", 0.25f, 
		                                   "easetype", iTween.EaseType.easeInOutSine, 
		                                   "oncompletetarget", gameObject, "oncomplete", "SetCardsPosition"));	

		gameObject.GetComponent<SLSoundEffects>().playByIndexDelayed(0);
	}

	/// <summary>
	/// Sends each card's final world position to its shader after the slide, because Start captured
	/// the position before the grid moved.
	/// </summary>
	public void SetCardsPosition() {
		foreach(Transform card in mGrid.GetComponent<Transform>()) {
			card.gameObject.GetComponent<SLMemoryCard>().SetShaderParams();
		}
	}

	/// <summary>
	/// The first flip is only remembered, and the second is compared with it by pair index. A match
	/// fades both cards out, adds 30 points, shows the caption, plays the voice clip and may end
	/// the round. A miss resets both cards and costs 10 points, with the score not going below
	/// zero.
	/// </summary>
	public void SetCardFlipped (SLMemoryCard card) {

		if(mLastCard == null) {
			mLastCard = card;
			return;
		}
	
		if(mLastCard.GetIndex() == card.GetIndex()) {
			mLastCard.GetComponent<PlayMakerFSM>().SendEvent("goFadeOut");
			card.GetComponent<PlayMakerFSM>().SendEvent("goFadeOut");
			mLastCard = null;

			AudioSource.PlayClipAtPoint(WinAudio, Vector3.zero, 0.7f);

			IconCards.GetComponent<PlayMakerFSM>().SendEvent("startAnim");
			Instantiate(TextPositive, card.gameObject.transform.position + new Vector3(0.0f, 0.0f, -0.5f), Quaternion.identity);

			mMatches++;
			mScore += 30;
			
			CurrentScoreString.text = mScore.ToString("0000");
			
			GameObject cardText = (Instantiate(TextCard) as Transform).gameObject;
			cardText.GetComponent<TextMesh>().text = card.GetText();
			card.PlayAudio();

			// Round complete: the counter moves on, and after round 8 on basic or round 12 on
			// advanced the panel's finalScore flag is set, which lines up with the last cases in
			// SetRowsAndCols.
			if(mMatches == mMatchesToWin) {

				mCurrentLevel++;
				if((mLevel == Level.Basic && mCurrentLevel == 8)
				   || (mLevel == Level.Advanced && mCurrentLevel == 12)) {
					CongratsPannel.FsmVariables.GetFsmBool("finalScore").Value = true;
				}

				// One random index picks both the line and its matching voice clip.
				int randomText = Random.Range(0, mCongratsTexts.Length);

				CongratsText.text = mCongratsTexts[randomText];
				CongratsPannel.SendEvent("startAnim");
				
				CongratsText.gameObject.audio.clip = mCongratsAudio[randomText];
	
			}		

		} else {
			mLastCard.GetComponent<PlayMakerFSM>().SendEvent("reset");
			card.GetComponent<PlayMakerFSM>().SendEvent("reset");
			mLastCard = null;

			// A score of 20 drops to 10; a score of 5 drops to -5 and is then clamped to 0.
			mScore -= 10;

			if(mScore < 0) {
				mScore = 0;
			}

			CurrentScoreString.text = mScore.ToString("0000");
			
			AudioSource.PlayClipAtPoint(WrongPairAudio, Vector3.zero);

			Instantiate(TextNegative, card.gameObject.transform.position + new Vector3(0.0f, 0.0f, -0.5f), Quaternion.identity);
		}
	}
	
	public void StartCongratsEffect() {
		foreach(ParticleEmitter particle in CongratsEffect) {
			particle.emit = true;
		}
	}
	
	public void StopCongratsEffect() {
		foreach(ParticleEmitter particle in CongratsEffect) {
			particle.emit = false;
		}
	}

	IEnumerator PlayOneShootEmiter(ParticleEmitter emitter) {
		emitter.emit = true;
		yield return new WaitForSeconds(emitter.maxEnergy + 0.5f);
		emitter.emit = false;
	}

	protected override void InteractiveControl(Vector3 position) {

		// Back is checked against the game menu and home against the home menu. Both fade out the
		// grid's cards and every MemoryElement object; only home also ends the timed analytics
		// event and hides the GUI list.
		if(CheckBackButtonTouched(position, manager.Descriptor.LevelGameMenu)) {
			
			foreach(Transform card in mGrid.GetComponent<Transform>()) {
				VisibilityItems.HideFade(card.gameObject, SCTaleManager.FadeTransitionTime, 0);
			}
			
			VisibilityItems.HideItemsFade(GameObject.FindGameObjectsWithTag("MemoryElement"), SCTaleManager.FadeTransitionTime, 0);
			
			foreach(GameObject o in GameObject.FindGameObjectsWithTag("MemoryElement")) {
				Debug.Log(o.name);
			}

		} else if(mBtnHome && mBtnHome.HitTest(position)) {
			FlurryAnalytics.Instance().EndTimedEvent( "GameMemory_Playing" );
			manager.PlayButtonClickSound();	
			manager.NextLevelToLoad = manager.Descriptor.LevelHomeMenu;
			VisibilityItems.HideItemsFade(GameObject.FindGameObjectsWithTag("MemoryElement"), SCTaleManager.FadeTransitionTime, 0);
			
			foreach(Transform card in mGrid.GetComponent<Transform>()) {
				VisibilityItems.HideFade(card.gameObject, SCTaleManager.FadeTransitionTime, 0);
			}
			
			HideGUIElements();
			
			foreach(GameObject o in GameObject.FindGameObjectsWithTag("MemoryElement")) {
				Debug.Log(o.name);
			}	

		}
	}

	public static Level GetLevel () {
		return mLevel;
	}
	
	public static void SetDifficulty (Level lvl) {
		mLevel = lvl;
	}

	/// <summary>
	/// Logs difficulty and score, then passes the score with no total, so the final score screen
	/// shows it without a denominator.
	/// </summary>
	void LoadFinalScoreLevel() {
		FlurryAnalytics flurry	= FlurryAnalytics.Instance();

		Dictionary<string, string> parametersEnd = new Dictionary<string, string>();
		parametersEnd.Add("Difficulty", GetLevel().ToString());
		parametersEnd.Add("Score", mScore.ToString());
		flurry.LogEvent("GameMemory_Ended", parametersEnd, false);	
		MemoryFinalScore.SetFinalScore(mScore);
		manager.NextLevelToLoad = manager.Descriptor.LevelFinalScore;
		HideGUIElements();
	}
}
