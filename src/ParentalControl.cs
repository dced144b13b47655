/*
 * Builds a parental gate: Show picks a localized prompt from the tale manager's language, then
 * Roll makes an addition of answerNumber random numbers. Roll passes SelectTextEngine the prompt,
 * the sum as the first answer, and two wrong answers.
 */
using UnityEngine;

public class ParentalControl : MonoBehaviour {

	public int answerNumber;
	
    // Const values
    private static readonly string QUESTION_ES = "Pregunta a tus padres =";
    private static readonly string QUESTION_EN = "Ask your parents =";
    private static readonly string QUESTION_FR = "Demandez à vos parents =";
    private static readonly string QUESTION_CA = "Pregunta als teus pares =";

    private string localizedStr;

	// Use this for initialization
	void Start () {
	}

    // Add the correct language for the text
    private void SetLanguage()
    {
        // English by default
        localizedStr = QUESTION_EN;

        switch (SCTaleManager.Instance.GetLanguage())
        {
            case SCTaleManager.Language.Spanish:
                localizedStr = QUESTION_ES;
                break;
            case SCTaleManager.Language.French:
                localizedStr = QUESTION_FR;
                break;
            case SCTaleManager.Language.Catalan:
                localizedStr = QUESTION_CA;
                break;
            // Chinese reuses the Spanish prompt.
            case SCTaleManager.Language.Chinese:
                localizedStr = QUESTION_ES;
                break;
        }
    }

    private void Roll()
    {
        // Rolling the dices for creating a mathematical operation
        int result = 0;
        int[] values = new int[answerNumber];

        string operation = "\n";

        for (int i = 0; i < answerNumber; i++)
        {
            // The integer Random.Range excludes 20, so each term is 10 to 19.
            values[i] = Random.Range(10, 20);

            result += values[i];

            operation += values[i];
            // Adds no separator after the last term; values 12 and 15 give "\n12 + 15" with result
            // 27.
            if (i < (values.Length - 1))
                operation += " + ";
        }

        // Wrong answers are the sum scaled by 0.5–0.9 and 1.1–1.5, then truncated; 27 × 0.7 = 18.9
        // gives "18".
        gameObject.GetComponent<SelectTextEngine>().Init(localizedStr + operation, null, null, new string[] { result.ToString(), ((int)(result * Random.Range(0.5f,0.9f))).ToString(), ((int)(result * Random.Range(1.1f, 1.5f))).ToString() });
    }

    public void Show()
    {
        // Set correct language
        SetLanguage();
        // Initialize the parent controll
        Roll();
	}
	

}
