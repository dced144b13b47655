// The player's levels of the games: the games menu, the memory game, the quiz, the final score and
// the older memory game (GameScript), which no level of the manager names.
using System.Collections;
using UnityEngine;

public static partial class Levels
{
	/// <summary>The games on one panel, the difficulties on another; both wait off screen to the right.</summary>
	[Level("GameMenu")]
	static void GameMenu()
	{
		MainCamera();
		SLMemoryMenu menu = Obj("MainScript").AddComponent<SLMemoryMenu>();
		Faded(Gui("BtnBack", 20, 700, 80, 80));
		Transform games = Faded(Obj("GameSelection").transform), levels = Faded(Obj("DifficultySelection").transform);
		games.position = levels.position = new Vector3(21, 0, 0);
		menu.lblGame = Label("LblGame", new Vector3(18, 3.5f, -1), games);
		menu.lblGame0 = Label("LblGame0", new Vector3(15, -2.5f, -1), Choice("Game1", 17, games));
		menu.lblGame1 = Label("LblGame1", new Vector3(23, -2.5f, -1), Choice("Game2", 25, games));
		menu.lblDifficulty = Label("LblDifficulty", new Vector3(18, 3.5f, -1), levels);
		menu.lblBasic = Label("LblBasic", new Vector3(15, -2.5f, -1), Choice("Difficulty1", 17, levels));
		menu.lblAdvanced = Label("LblAdvanced", new Vector3(23, -2.5f, -1), Choice("Difficulty2", 25, levels));
		Faded(Sprite("Seal", new Vector3(-6, -3.5f, 0), 2, 2).transform);
		Faded(Sprite("Seal01", new Vector3(6, -3.5f, 0), 2, 2).transform);
	}

	static Transform Choice(string name, float x, Transform panel)
	{
		return Faded(Sprite(name, new Vector3(x, 0, 0), 6, 4, panel).transform);
	}

	static EasyFontTextMesh Label(string name, Vector3 position, Transform parent)
	{
		return Faded(WorldText(name, position, parent)).gameObject.AddComponent<EasyFontTextMesh>();
	}

	/// <summary>
	/// The memory game: each card's FSM takes a tap to "touched", which tells the card it flipped,
	/// and the congratulations panel's FSM builds the next board or opens the final score.
	/// </summary>
	[Level("PlayMemory")]
	static void PlayMemory()
	{
		MainCamera();
		GameObject main = Obj("MainScript");
		SLMemoryGame game = main.AddComponent<SLMemoryGame>();
		main.AddComponent<SLSoundEffects>().Clips = new[] { Resources.Load("sounds/memory/cards_in") as AudioClip };
		GameObject bg = Prefab("BgMemory");
		Quad(Faded(Obj("BgPicture", bg.transform).transform).gameObject, 16, 10);
		game.Bg = bg.transform;
		Faded(Gui("BtnBack", 20, 700, 80, 80));
		Faded(Gui("BtnHome", 120, 700, 80, 80));
		Faded(Gui("CountersBar", 900, 700, 360, 80));
		game.CurrentScoreString = Faded(WorldText("CurrentScore", new Vector3(5, 4.6f, -1)));
		GameObject icon = Faded(Gui("IconCards", 920, 710, 60, 60)).gameObject;
		Fsm(icon, "idle");
		game.IconCards = icon;
		GameObject panel = Faded(Obj("CongratsPannel").transform).gameObject;
		panel.AddComponent<MemoryActions>();
		game.CongratsPannel = Fsm(panel, "idle");
		game.CongratsPannel.AddTransition("idle", "startAnim", "anim");
		game.CongratsPannel.AddMessage("anim", "Congratulate");
		game.CongratsText = Faded(WorldText("CongratsText", new Vector3(-3, 1, -6), panel.transform));
		game.CongratsText.gameObject.AddComponent<AudioSource>();
		game.CongratsEffect = new[] { Obj("CongratsEffect").AddComponent<ParticleEmitter>() };
		game.WinAudio = Resources.Load("sounds/memory/win") as AudioClip;
		game.WrongPairAudio = Resources.Load("sounds/memory/wrong") as AudioClip;
		game.TextPositive = Passing("TextPositive", "+30");
		game.TextNegative = Passing("TextNegative", "-10");
		game.TextCard = Passing("TextCard", "");
		game.TextCard.position = new Vector3(-2, -4, -6);
		Obj("Grid");

		GameObject card = Prefab("Card");
		Quad(card, 2.75f, 2.75f);
		card.AddComponent<BoxCollider>();
		card.AddComponent<SCFade>();
		card.AddComponent<SLMemoryCard>();
		card.AddComponent<MemoryActions>();
		PlayMakerFSM fsm = Fsm(card, "back");
		fsm.AddMessage("touched", "PlayFlipInSound");
		fsm.AddMessage("touched", "SetCardFlipped");
		fsm.AddTransition("touched", "goFadeOut", "found");
		fsm.AddMessage("found", "Found");
		game.CardPrefab = card.transform;
	}

	static PlayMakerFSM Fsm(GameObject go, string start)
	{
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.StartState = start;
		return fsm;
	}

	/// <summary>A prefab of a world text that goes away after a while.</summary>
	static Transform Passing(string name, string text)
	{
		GameObject go = PrefabText(name);
		go.GetComponent<TextMesh>().text = text;
		go.AddComponent<Expire>();
		return go.transform;
	}

	/// <summary>The quiz: its questions in a SelectTextEngine popup, the counter of right answers.</summary>
	[Level("PlayQuiz")]
	static void PlayQuiz()
	{
		MainCamera();
		QuizGame quiz = Obj("MainScript").AddComponent<QuizGame>();
		Faded(Gui("BtnBack", 20, 700, 80, 80));
		Faded(Gui("BtnHome", 120, 700, 80, 80));
		Faded(Gui("CounterQuestions", 1000, 700, 200, 80));
		Faded(Text("CounterText", 1100, 760));
		SelectTextEngine engine = Obj("QuizEngine").AddComponent<SelectTextEngine>();
		Set(engine, "bgPopup", PrefabSprite("BgQuiz", 14, 8));
		Set(engine, "bgCloseButton", PrefabSprite("ButtonCloseQuiz", 1, 1));
		Set(engine, "textMeshQuestion", PrefabText("TextQuestion").GetComponent<TextMesh>());
		Set(engine, "bgImage", PrefabSprite("BgAnswer", 4, 1.2f));
		GameObject answer = PrefabText("TextAnswer");
		answer.AddComponent<BoxCollider>();
		Set(engine, "textMeshAnswer", answer.GetComponent<TextMesh>());
		Set(quiz, "selectTextEngine", engine);
		Set(quiz, "failureClip", Resources.Load("sounds/quiz/failure") as AudioClip);
	}

	/// <summary>The score slides in from the right and confetti bursts at two points; the buttons wait hidden.</summary>
	[Level("FinalScore")]
	static void FinalScore()
	{
		MainCamera();
		GameObject main = Obj("MainScript");
		MemoryFinalScore score = main.AddComponent<MemoryFinalScore>();
		main.AddComponent<SLSoundEffects>().Clips = new[] { Resources.Load("sounds/memory/score") as AudioClip };
		Hidden(Gui("BtnNext", 1080, 20, 180, 100));
		Hidden(Gui("BtnQuit", 300, 100, 250, 120));
		Hidden(Gui("BtnPlayAgain", 730, 100, 250, 120));
		score.SeagullsPannel = Faded(Obj("SeagullsPannel").transform).gameObject;
		Faded(Sprite("Seagulls", new Vector3(0, 3, 0), 8, 2, score.SeagullsPannel.transform).transform);
		score.StringFinalScore = WorldText("StringFinalScore", new Vector3(14, 1, -1));
		score.ScoreEffect = new[] { Obj("ScoreEffect").AddComponent<ParticleEmitter>() };
		score.ConfettiPos = new[] { Obj("ConfettiLeft").transform, Obj("ConfettiRight").transform };
		score.ConfettiPos[0].position = new Vector3(-5, 2, -2);
		score.ConfettiPos[1].position = new Vector3(5, 2, -2);
		GameObject confetti = Prefab("Confetti");
		confetti.AddComponent<ParticleEmitter>();
		confetti.AddComponent<Expire>();
		score.ConfettiObj = confetti.transform;
	}

	/// <summary>The older memory game: OnGUI lays out the cards, with sixteen pictures and their pairs.</summary>
	[Level("PlayMemoryClassic")]
	static void PlayMemoryClassic()
	{
		MainCamera();
		GameObject main = Obj("MainScript");
		main.AddComponent<AudioSource>();
		GameScript game = main.AddComponent<GameScript>();
		game.group1 = new Texture[16];
		game.group1Pairs = new Texture[16];
		for (int i = 0; i < 16; i++)
		{
			game.group1[i] = Blank("object" + (i + 1).ToString("00"));
			game.group1Pairs[i] = Blank("object" + (i + 1).ToString("00") + "_pair");
		}
		game.wrench = Blank("wrench");
		game.congratsClips = new[] { Resources.Load("sounds/memory/congrats/en/01") as AudioClip,
			Resources.Load("sounds/memory/congrats/es/01") as AudioClip, Resources.Load("sounds/memory/congrats/fr/01") as AudioClip };
		game.currentLvl = WorldText("CurrentLevel", new Vector3(-7.5f, 4.8f, -1)).gameObject.AddComponent<EasyFontTextMesh>();
		game.LevelString = "Nivel ";
		Gui("BtnBack", 20, 700, 80, 80);
	}
}

/// <summary>
/// What the scene's FSMs do on entering a state, beyond the messages the scripts receive: a found
/// card fades and takes no more taps; the congratulations panel speaks and sends confetti, then
/// builds the next board or opens the final score.
/// </summary>
public class MemoryActions : MonoBehaviour
{
	void Found()
	{
		collider.enabled = false;
		VisibilityItems.HideFade(gameObject, 0.5f, 0);
	}

	IEnumerator Congratulate()
	{
		SLMemoryGame game = GameObject.Find("MainScript").GetComponent<SLMemoryGame>();
		game.CongratsText.audio.Play();
		game.StartCongratsEffect();
		yield return new WaitForSeconds(3f);
		game.StopCongratsEffect();
		game.CongratsText.text = "";
		PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
		fsm.SendEvent("reset");
		if (fsm.FsmVariables.GetFsmBool("finalScore").Value) game.SendMessage("LoadFinalScoreLevel");
		else game.BuildLevel();
	}
}

/// <summary>A passing effect (points, a caption, confetti) that goes away after a while.</summary>
public class Expire : MonoBehaviour
{
	public float Seconds = 2f;

	void Start()
	{
		Destroy(gameObject, Seconds);
	}
}
