/*
 * Runs another story page whose Basic challenge is a tap on the girl and whose Advanced challenge
 * is a counting question shown through a select engine. OnStart picks the question text and the
 * resource path of its spoken clip from the current language, and only for Advanced registers the
 * engine's result listeners. The hooks toggle colliders and mChallengeEnable; enableChallenge
 * either opens the engine with the question or makes the girl tappable, and Update reports a found
 * surprise and Basic success from FSM activation. CheckSelectedAnswer maps a chosen number to a
 * result and performTextFormatting wraps text at a width.
 */
using UnityEngine;
using System;

public class Tale01Sheet03 : SCTaleSheetController
{
    /// <summary>
    /// Break candidates for performTextFormatting: spaces or tabs first, then '.' or ','; a
    /// candidate counts only within MAX_LOOKFOR_CHARS of the cursor.
    /// </summary>
    static readonly char[] space = new char[] { ' ', '\t' };
    static readonly char[] natural_stops = new char[] { '.', ',' };
    static readonly int MAX_LOOKFOR_CHARS = 8;

    public GameObject Monkey;

    public GameObject Bicycle;

    public GameObject Flowers;

    public GameObject Girl;

    [SerializeField]
    SelectTextEngine selectImageEngineAdvanced;

    private string question;
    private AudioClip questionClip;

    public int ChallengeAdvancedDialogSuccessID = 2;
    public int ChallengeAdvancedDialogFailureID = 3;

	protected override void OnAwake()
	{
        // SC-79 Begin
        Girl.collider.enabled = false;
        // All four objects start untappable; Monkey, Bicycle and Flowers open in free-for-all and
        // Girl only in a Basic challenge.
        Monkey.collider.enabled = false;
        Bicycle.collider.enabled = false;
        Flowers.collider.enabled = false;
        // SC-79 End
	}

	protected override void OnStart()
	{
        // SC-201 Begin
        string lang = string.Empty;

        // Only Advanced needs the question; for Basic, question and questionClip stay null and no
        // engine listeners are added.
        if (GetChallenge() == Challenge.Advanced)
        {
            switch (SCTaleManager.Instance.GetLanguage())
            {
                case (SCTaleManager.Language.Chinese):
                case (SCTaleManager.Language.Spanish):
                    question = "¿Cuántas pelotas hay en el dibujo?";
                    lang = "es";
                    break;
                case (SCTaleManager.Language.French):
                    question = "Combien de ballon y a-t-il dans le dessin ?";
                    lang = "fr";
                    break;
                case (SCTaleManager.Language.Catalan):
                    question = "T'atreveixes amb un repte?\nQuantes pilotes hi ha en el dibuix?";
                    lang = "ca";
                    break;
                case (SCTaleManager.Language.English):
                    question = "Are you up for a challenge?\nHow many balls are in the picture?";
                    lang = "en";
                    break;
                // Any language without its own case uses the English text and clip folder.
                default:
                    question = "Are you up for a challenge?\nHow many balls are in the picture?";
                    lang = "en";
                    break;
            }
            // The path is built from the folder code set above, e.g. sounds/localized/fr/R3A for
            // French; the as cast yields null if the loaded asset is not an AudioClip.
            questionClip = Resources.Load("sounds/localized/" + lang + "/R3A") as AudioClip;
            selectImageEngineAdvanced.addEventListener("success", successChallenge);
            selectImageEngineAdvanced.addEventListener("failure", failureChallenge);
            selectImageEngineAdvanced.addEventListener("closed", closedChallenge);
        }
        // SC-201 End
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

        // SC-79 Begin
        SetEnabledObjects(true, false);

        Monkey.collider.enabled = true;
        Bicycle.collider.enabled = true;
        Flowers.collider.enabled = true;
        // SC-79 End

        Girl.collider.enabled = false;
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
        // Only the objects are disabled here; the challenge flag is cleared by Update while in
        // ChallengeStarted.
        SetEnabledObjects(false, false);
    }

    protected override void OnChallengeBeginDialogFinished(int dialogId)
    {
        // Basic fades the avatar; both levels then turn the challenge on.
        if (GetChallenge() == Challenge.Basic)
        {
            FadeAvatar(true);
        }
        enableChallenge();
    }

    protected override void OnChallengeCompleted(ChallengeResult result)
	{
        Debug.Log("OnChallengeCompleted, " + result);
        if (result != ChallengeResult.Success)
        {
            FadeAvatar(true);
        }

        disableChallenge();
	}

    protected override Vector3 GetChallengeWorldPosition(Challenge challenge)
	{
		Debug.Log("GetChallengeWorldPosition, " + challenge);

        // Basic points at the girl; any other value gives the world origin.
        if (challenge == Challenge.Basic)
		{
			return Girl.transform.position;
		}
		else if (challenge == Challenge.Advanced)
		{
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
         // Decided from the current challenge: Advanced uses no challenge dialogs, all other
         // levels do.
         if (GetChallenge() == Challenge.Advanced)
        {
            return false;
         }
        return true;
	}



    /// <summary>
    /// True between enableChallenge and disableChallenge; Update uses it while in ChallengeStarted.
    /// </summary>
    bool mChallengeEnable = false;


    /// <summary>
    /// Clears the flag and blocks the girl.
    /// </summary>
    void disableChallenge()
    {
        mChallengeEnable = false;

		Girl.collider.enabled = false;

    }

    void enableChallenge()
    {
        mChallengeEnable = true;


        // Advanced keeps the girl blocked and opens the engine with the localized question and
        // clip; Basic makes the girl tappable, and Update then waits for her FSM to activate.
        if (GetChallenge() == Challenge.Advanced)
        {
            Girl.collider.enabled = false;
            selectImageEngineAdvanced.Init(question, questionClip, null, null, 0, 0);
		}
		else
		{
            Girl.collider.enabled = true;
        }
    }

    bool mInit = false;

    bool mDialogBusy = false;

    protected override void Update()
    {
        base.Update();

        // Free-for-all: an activated surprise FSM is turned off and reported as found. Basic
        // challenge: an activated girl FSM ends it as Success. ChallengeStarted: a still-enabled
        // challenge is turned off until the begin dialog finishes.
        if (mCurrState == State.FreeForAllInProgress)
        {
            if (IsFsmActivated(SurpriseFSM) == true)
            {
                SetFsmEnabled(SurpriseFSM, false);
                SetSurpriseFound();
            }
        }
        else if (mCurrState == State.ChallengeInProgress)
        {
            if ((GetChallenge() == Challenge.Basic) && (IsFsmActivated(Girl.GetComponent<PlayMakerFSM>())))
            {
                SetChallengeCompleted(ChallengeResult.Success);
            }

        }
        else if (mCurrState == State.ChallengeStarted)
        {
            if (mChallengeEnable == true)
            {
                disableChallenge();
            }
        }

    }

    // For advanced tales
    public void CheckSelectedAnswer(int number)
    {
        // 4 is the only answer that completes as Success; every other number, negative ones
        // included, completes as Failure.
        if (number == 4)
        {
            SetChallengeCompleted(ChallengeResult.Success);
        }
        else
        {
            SetChallengeCompleted(ChallengeResult.Failure);
        }
    }

    /// <summary>
    /// Inserts '\n' so lines break near maxWidth, preferring a nearby space, then a nearby '.' or
    /// ','; null or empty text is returned as it is. length counts chars since the last '\n', given
    /// or inserted. The text grows with each insert and the loop reads its new length.
    /// </summary>
    string performTextFormatting(string currText, int maxWidth)
    {
        if (currText != null && currText.Length > 0)
        {
            int i = 0;
            int length = 0;
            char ch;

            while (i < currText.Length)
            {
                ch = currText[i];
                if (ch == '\n')
                {
                    // Moving to the next line
                    length = 0;
                }
                else
                {
                    // Example with maxWidth 10 and "hello world again": at i 10 ('d') length is
                    // 10; the reversed prefix "lrow olleh" has a space at 4, within 8, so '\n'
                    // goes in at 6, after the space, giving "hello \nworld again".
                    if (length >= maxWidth)
                    {
                        int lookforChars = 0;
                        int lookbackChars = 0;

                        // We split from the last space before the cursor
                        char[] chars = currText.Substring(0, i).ToCharArray();
                        Array.Reverse(chars);
                        string reverseText = new string(chars);
                        // A reverseText index k is the char at i-1-k, so inserting at i-k puts the
                        // break just after it; a fownwardText index k is the char at i+k, so a
                        // forward space starts the next line.
                        string fownwardText = currText.Substring(i, currText.Length - i);

                        // We have a space at <lookbackChars> upper in the text and within the limit
                        if ((lookbackChars = reverseText.IndexOfAny(space)) >= 0 && lookbackChars <= MAX_LOOKFOR_CHARS)
                        {
                            // We break the line there
                            currText = currText.Insert(i - lookbackChars, "\n");
                        }

                        // We have a space at <lookforChars> ahead in the text and within the limit
                        else if ((lookforChars = fownwardText.IndexOfAny(space)) >= 0 && lookforChars <= MAX_LOOKFOR_CHARS)
                        {
                            // We break the line there
                            currText = currText.Insert(i + lookforChars, "\n");
                        }

                        // If there is a natural stoppage char (dot and comma), then we apply the same rules as before
                        else if ((lookbackChars = reverseText.IndexOfAny(natural_stops)) >= 0 && lookbackChars <= MAX_LOOKFOR_CHARS)
                        {
                            // The break goes just after the stop character, so the '.' or ','
                            // stays on the ending line.
                            currText = currText.Insert(i - lookbackChars, "\n");
                        }
                        else if ((lookforChars = fownwardText.IndexOfAny(natural_stops)) >= 0 && lookforChars <= MAX_LOOKFOR_CHARS)
                        {
                            // The +1 keeps the forward '.' or ',' on the ending line.
                            currText = currText.Insert(i + lookforChars + 1, "\n");
                        }

                        // Else, we have a word stored all in one line too long,
                        // so we break the line where the cursor is, no matter where it is
                        else
                        {
                            currText = currText.Insert(i, "\n");
                        }

                        length = -1;    // We are moving to the next line
                        i--;            // Stay on the same char (the loop will add 1 later)
                    }
                }
                i++;
                length++;
            }
        }

        return currText;
    }
}
