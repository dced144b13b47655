/*
 * Runs a quiz round. Start loads the quiz file for the current language from Resources, keeps the
 * basic or advanced set chosen by the static difficulty, and asks the first question after the
 * fade time. Each question is drawn at random, removed from the set and shown through
 * SelectTextEngine. Its success, failure or closed event updates the score text and schedules the
 * next question after a delay. After totalQuestions questions, or when the set runs out, the score
 * is stored, the final-score level is queued and an analytics event is logged.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

public class QuizGame : MenuCommonGame
{
	public enum Level { Basic, Advanced }
	
	/// <summary>
	/// Static, so a difficulty set through SetDifficulty stays in force across scene loads; it
	/// defaults to Advanced.
	/// </summary>
	private static QuizGame.Level mLevel = Level.Advanced;
	
	public static readonly int totalQuestions = 5;
		
	private GUITexture mBtnHome;
	private GUIText counterText;
	
	[SerializeField]
	private SelectTextEngine selectTextEngine;
	
	[SerializeField]
	private AudioClip failureClip;
	
	private JSONNode questions;
	private string questionClipsPath;
	
	private int currQuestion;
	private int correctQuestions;

	private void Awake()
	{
		base.Awake();
		
		mBtnHome = GameObject.Find("BtnHome").GetComponent<GUITexture>();
		mGUIElements.Add(mBtnHome.gameObject);
		
		counterText = GameObject.Find("CounterText").GetComponent<GUIText>();
		mGUIElements.Add(counterText.gameObject);
		counterText.text = "0/0";

        mGUIElements.Add(GameObject.Find("CounterQuestions"));
		
		selectTextEngine.addEventListener("success", successQuestion);
		selectTextEngine.addEventListener("failure", failureQuestion);
		selectTextEngine.addEventListener("closed", closedQuestion);
	}
	
	private void Start()
	{
		manager.SetButtonClickSound();
		ShowGUIElements();
		
		string code = string.Empty;
		switch (SCTaleManager.Instance.GetLanguage()) 
		{
		case SCTaleManager.Language.Spanish:
			code = "es";
			break;
		
		case SCTaleManager.Language.Catalan:
			code = "ca";
			break;
		
		case SCTaleManager.Language.French:
			code = "fr";
			break;
		
		case SCTaleManager.Language.English:
		default:
			code = "en";
			break;
		}
		
		// Chinese has no case above, so it falls through to the English file.
		TextAsset quizText = Resources.Load("archives/quiz_" + code) as TextAsset;
		JSONNode quizNode = JSONNode.Parse(quizText.text);
		
		if (mLevel == Level.Basic) {
			questions = quizNode["basic"];
		} else {
			questions = quizNode["advanced"];
		}
		
		 
		Invoke("NextQuestion", SCTaleManager.FadeTransitionTime);
	}
	
	private void NextQuestion()
	{
        if (currQuestion < totalQuestions && questions.Count > 0) {
			// Random.Range with int arguments excludes the upper bound, so the index runs from 0
			// to Count - 1.
			int questionKeyIndex = Random.Range(0, questions.Count);
			if ((string)questions[questionKeyIndex]["type"] == "text") {
                // currQuestion is incremented before the prompt is built, so the first question is
                // numbered 1. Only the first three answer texts are passed.
                selectTextEngine.Init((++currQuestion) + ". " + (string)questions[questionKeyIndex]["question"], null, null, new string[]{(string)questions[questionKeyIndex]["texts"][0], (string)questions[questionKeyIndex]["texts"][1], (string)questions[questionKeyIndex]["texts"][2]}, 0, 0);
				questions.Remove(questionKeyIndex);
			} else {
				// Only text questions are asked here: another type is dropped and another question drawn.
				questions.Remove(questionKeyIndex);
				NextQuestion();
			}
		} else {
			// If the set ran out early, currQuestion is below totalQuestions, so the stored score
			// counts only the questions actually asked.
			MemoryFinalScore.SetFinalScore(correctQuestions, currQuestion);
			manager.NextLevelToLoad = manager.Descriptor.LevelFinalScore;
			HideGUIElements();

			FlurryAnalytics.Instance().LogEvent("QuizGame_Ended",new System.Collections.Generic.Dictionary<string, string>{
				{ "Difficulty", GetDifficulty().ToString() },
				{ "Score", correctQuestions.ToString() }
			}, false);
		}
	}
	
	private void successQuestion()
	{
		// Example: after two right answers out of three questions, the counter reads 2/3.
		counterText.text = (++correctQuestions) + "/" + currQuestion;
		Invoke("NextQuestion", 2f);
	}
	
	private void failureQuestion()
	{
		AudioSource.PlayClipAtPoint(failureClip, Vector3.zero);
		counterText.text = correctQuestions + "/" + currQuestion;
		Invoke("NextQuestion", 1.2f);
	}
	
	private void closedQuestion()
	{
		counterText.text = correctQuestions + "/" + currQuestion;
		Invoke("NextQuestion", 1f);
	}
	
	protected override void InteractiveControl(Vector3 position)
	{
		if (CheckBackButtonTouched(position, manager.Descriptor.LevelGameMenu)) {
			return;
		}
		
        if(mBtnHome && mBtnHome.HitTest(position))
        {
			manager.PlayButtonClickSound();
			manager.NextLevelToLoad = manager.Descriptor.LevelHomeMenu;
            VisibilityItems.HideAllFade(selectTextEngine.gameObject, false,	SCTaleManager.FadeTransitionTime, 0f);
			HideGUIElements();
			FlurryAnalytics.Instance().EndTimedEvent("Game_Playing");
        }
	}
	
	public static QuizGame.Level GetDifficulty()
	{
		return mLevel;
	}
	
	public static void SetDifficulty(QuizGame.Level lvl)
	{
		mLevel = lvl;
	}
}
