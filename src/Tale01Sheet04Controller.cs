/*
 * Links the tale framework's page lifecycle to the Tale01Sheet04 scene script by switching its
 * stateSheet as narration, free play and challenges begin. Narration and challenge dialogs hide
 * the vowels and set the init state, while free play sets the interactive state. After the
 * challenge dialog, the advanced challenge scatters the vowels and switches to the vowel state,
 * while the basic one opens selectImageEngine. Update polls the scene state each frame to report
 * the advanced outcome and the surprise, and on navigation selectEnding's success or failure loads
 * NextSheet[0] or NextSheet[1].
 */
using UnityEngine;
using com.welvavik.socialclubengine;

public class Tale01Sheet04Controller : SCTaleSheetController
{
	[SerializeField] private SelectImageEngine selectImageEngine;
	/// <summary>
	/// Found by name in OnAwake, so a scene object called selectEnding must exist.
	/// </summary>
	private SelectImageEngine selectEnding; 

	private string question;

	public Tale01Sheet04 Script;

	/// <summary>
	/// True between enableChallenge and disableChallenge; Update uses it to hide an enabled
	/// challenge once the base state is ChallengeStarted again.
	/// </summary>
	private bool mChallengeEnable;

	static readonly int ENDING_OLD_WOMAN = 2;
	static readonly int ENDING_DOG = 3;

	protected override void OnAwake()
	{
		Script.stateSheet = GameStaticValues.SHEET4_STATE_INIT;
		selectEnding = GameObject.Find ("selectEnding").GetComponent<SelectImageEngine>();
	}	

	protected override void OnStart()
	{
		// Prompt for the ending picker shown in OnNavigationNextStarted; a language not listed
		// here leaves question null.
		switch (manager.GetLanguage())
		{
			case SCTaleManager.Language.Catalan:
				question = "Tria un final.\nCerca a:"; 
				break;
			case SCTaleManager.Language.Chinese:
			case SCTaleManager.Language.Spanish:
				question = "Elige un final.\nBusca a:";
				break;
			case SCTaleManager.Language.English:
				question = "Choose an ending.\nFind";
				break;
			case SCTaleManager.Language.French:
				question = "Choisissez une fin.\nTrouver:";
				break;
		}


		// The ending picker's success and failure lead to the two next sheets.
		selectEnding.addEventListener("success", LoadEndin01);
		selectEnding.addEventListener("failure", LoadEndin02);

		selectImageEngine.addEventListener("success", successChallenge);
		selectImageEngine.addEventListener("failure", failureChallenge);
		selectImageEngine.addEventListener("closed", closedChallenge);		
	}

	protected override void OnNarrationStarted()
	{
		disableChallenge();
		SetEnabledObjects(false, false);
	}

	protected override void OnNarrationDialogStarted(int dialogId)
	{
		Debug.Log("OnNarrationDialogStarted, " + dialogId);
	}

	protected override void OnNarrationDialogFinished(int dialogId)
	{
		Debug.Log("OnNarrationDialogFinished, " + dialogId);
	}

	protected override void OnFreeForAllStarted()
	{	
		Debug.Log("OnFreeForAllStarted " + GetChallenge());
		
		SetEnabledObjects(true, false);

		//activar la escena
		Script.stateSheet = GameStaticValues.SHEET4_STATE_INTERACTIVE;
	}

	protected override void OnSurpriseStarted()
	{
		Debug.Log("OnSurpriseStarted");
	}

	protected override void OnSurpriseDialogStarted(int dialogId)
	{
		Debug.Log("OnSurpriseDialogStarted, " + dialogId);
	}

	protected override void OnSurpriseDialogFinished(int dialogId)
	{
		Debug.Log("OnSurpriseDialogFinished, " + dialogId);
	}

	protected override Vector3 GetSurpriseWorldPosition()
	{
		return SurpriseFSM.gameObject.transform.position;
	}

	protected override void OnChallengeStarted()
	{
		Debug.Log("OnChallengeStarted " + GetChallenge());
	}

	protected override void OnChallengeBeginDialogStarted(int dialogId)
	{
		Debug.Log("OnChallengeBeginDialogStarted ");

		disableChallenge();
		SetEnabledObjects(false, false);
		// Resetting to the init state makes scene taps do nothing while the challenge dialog
		// plays.
		Script.stateSheet = GameStaticValues.SHEET4_STATE_INIT;
	}

	protected override void OnChallengeBeginDialogFinished(int dialogId)
	{
		if(GetChallenge() == Challenge.Advanced){
			FadeAvatar(true);
		}
		enableChallenge();
	}

	protected override void OnChallengeCompleted(ChallengeResult result)
	{
		Debug.Log("OnChallengeCompleted, " + result);
	
		if(result != ChallengeResult.Success){
			FadeAvatar(true);
		}

		disableChallenge();
	}

	protected override Vector3 GetChallengeWorldPosition(Challenge challenge)
	{
		Debug.Log("GetChallengeWorldPosition, " + challenge);
		
		switch (challenge)
		{
			case Challenge.Basic:
				return Vector3.zero;
			case Challenge.Advanced:
				return Vector3.zero;
		}
		return Vector3.zero;
	}

	protected override void ResetChallengeState(Challenge challenge)
	{
		Debug.Log("ResetChallengeState, " + challenge);
	}

	protected override void OnChallengeEndDialogStarted(int dialogId)
	{
		Debug.Log("OnChallengeEndDialogStarted, " + dialogId);
	}

	protected override void OnChallengeEndDialogFinished(int dialogId)
	{
		Debug.Log("OnChallengeEndDialogFinished, " + dialogId);
	}

	protected override void OnNavigationStarted()
	{
		Debug.Log("OnNavigationStarted");
	}

	protected override bool IsChallengeDialogUsed(Challenge challenge)
	{
		return true;
	}

	//personajizados
	private void disableChallenge(){
		mChallengeEnable = false;
		Script.vowelA.SetActive(false);
		Script.vowelE.SetActive(false);
		Script.vowelI.SetActive(false);
		Script.vowelO.SetActive(false);
		Script.vowelU.SetActive(false);
	}

	private void enableChallenge(){
	
		mChallengeEnable = true;

		//activar estado
		if(GetChallenge() == Challenge.Advanced)
		{
			Script.orderVowels();
			Script.stateSheet = GameStaticValues.SHEET4_STATE_RETO_VOWEL;
		}
		else
		{
			// The basic challenge uses the image picker instead of scene taps; its outcome arrives
			// through the listeners registered in OnStart.
			selectImageEngine.Init (null, null, null, null, 0, 0);
		}
	}

	protected override void Update()
	{
		base.Update();

		if (mCurrState == State.FreeForAllInProgress)
		{
			// A surprise FSM that becomes activated during free play is switched off and recorded
			// as found.
			if (IsFsmActivated(SurpriseFSM))
			{
				SetFsmEnabled(SurpriseFSM, false);
				SetSurpriseFound();
			}
		}
		else if (mCurrState == State.ChallengeInProgress)
		{
			// Only the advanced challenge is reported from here, by reading the state the scene
			// script sets on the last vowel or on a wrong one.
			if (GetChallenge() == Challenge.Advanced && Script.stateSheet == GameStaticValues.SHEET4_STATE_RETO_SUPERADO)
			{
				SetChallengeCompleted(ChallengeResult.Success);
			}else if(GetChallenge() == Challenge.Advanced && Script.stateSheet == GameStaticValues.SHEET4_STATE_RETO_FAIL)
			{
				SetChallengeCompleted(ChallengeResult.Failure);
			}

		}
		else if (mCurrState == State.ChallengeStarted && mChallengeEnable){
			disableChallenge();
		}
	}

	protected override void OnNavigationNextStarted(){
		// Coroutines are stopped before the ending picker opens.
		StopAllCoroutines ();
		selectEnding.Init(question, null, null, null, 0, 0);
	}

	public void LoadEndin01(){
		LoadLevel (NextSheet[0]);
	}

	public void LoadEndin02(){
		LoadLevel (NextSheet[1]);
	}
}
