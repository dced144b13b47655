/*
 * Builds per-language tables of praise and retry messages, each pairing a text with a voice clip
 * loaded from Resources, and hands out the whole table for a language index. Awake fills both
 * lists through Init, and the order of those calls fixes the index: 0 Spanish, 1 English, 2
 * Catalan, 3 French. The getters only read, so they must be called after Awake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs one line of feedback text with its spoken clip; Audio is null when the clip could not be
/// loaded as an AudioClip.
/// </summary>
public class FeedbackItem{
	
	public string Text;
	public AudioClip Audio;
	
	public FeedbackItem(string text, AudioClip audio) {
		this.Text = text;
		this.Audio = audio;
	}
}

public class FeedbackMessage : MonoBehaviour {

	List<FeedbackItem[]> congratsMessage;
	List<FeedbackItem[]> wrongMessage;

	void Awake () {

		congratsMessage = new List<FeedbackItem[]>();
		wrongMessage = new List<FeedbackItem[]>();

		Init(spanishCongratsTexts, spanishCongratsSounds, true);
		Init(englishCongratsTexts, englishCongratsSounds, true);
		Init(catalanCongratsTexts, catalanCongratsSounds, true);
		Init(frenchCongratsTexts, frenchCongratsSounds, true);

		Init(spanishWrongTexts, spanishWrongSounds, false);
		Init(englishWrongTexts, englishWrongSounds, false);
		Init(catalanWrongTexts, catalanWrongSounds, false);
		Init(frenchWrongTexts, frenchWrongSounds, false);
		}

	static string[] englishCongratsTexts = {
		"Excellent!",
		"Well done!",
		"Wonderful!"
	};

	static string[] englishCongratsSounds = {
		"en/g01",
		"en/g02",
		"en/g03"
	};

	static string[] spanishCongratsTexts = {
		"¡Excelente!",
		"¡Bien hecho!",
		"¡Maravilloso!"
	};
	
	static string[] spanishCongratsSounds = {
		"es/g01",
		"es/g02",
		"es/g03"
	};

	static string[] catalanCongratsTexts = {
		"Excelent!",
		"Ben fet!",
		"Maravellos!"
	};
	
	static string[] catalanCongratsSounds = {
		"ct/g01",
		"ct/g02",
		"ct/g03"
	};	

	static string[] frenchCongratsTexts = {
		"Excellent !",
		"C'est bien !",
		"Merveilleux !",
	};
	
	static string[] frenchCongratsSounds = {
		"fr/g01",
		"fr/g02",
		"fr/g03"
	};

	static string[] englishWrongTexts = {
		"Come on! \n One more time!",
		"Try again!",
		"You can do it!"
	};

	static string[] englishWrongSounds = {
		"en/b01",
		"en/b02",
		"en/b03"
	};

	static string[] spanishWrongTexts = {
		"¡Vamos inténtalo\n de nuevo!",
		"¡Prueba otra\nvez!",
		"¡Puedes\nhacerlo!"
	};
	
	static string[] spanishWrongSounds = {
		"es/b01",
		"es/b02",
		"es/b03"
	};

	static string[] catalanWrongTexts = {
		"Som-hi intenta-\nho de nou!",
		"prova un\n altre cop!",
		"pots fer-ho!"
	};
	
	static string[] catalanWrongSounds = {
		"ct/b01",
		"ct/b02",
		"ct/b03"
	};

	static string[] frenchWrongTexts = {
		"Allez !\nEssaye encore !",
		"Essaye encore\nune fois !",
		"Tu peux\nle faire !",
	};
	
	static string[] frenchWrongSounds = {
		"fr/b01",
		"fr/b02",
		"fr/b03"
	};

	void Init(string[] text, string[] sound, bool isCongrats) {
		// The array size comes from text, so sound must hold at least as many entries; text and
		// clip path share an index, e.g. englishCongratsTexts[1] "Well done!" pairs with
		// "sounds/feedback/en/g02".
		FeedbackItem[] items = new FeedbackItem[text.Length];
		for (var i = 0; i < text.Length; i++) {
			AudioClip clip = Resources.Load("sounds/feedback/" + sound[i]) as AudioClip;
			items[i] = new FeedbackItem(text[i], clip);
		}

		if (isCongrats) {
			congratsMessage.Add(items);
		} else {
			wrongMessage.Add(items);
		}
	}

	/// <summary>
	/// A lang outside 0 to 3 makes the List indexer throw ArgumentOutOfRangeException; the default
	/// 0 gives the Spanish table.
	/// </summary>
	public FeedbackItem[] MessagesSuccessFeedback(int lang = 0) {
		return congratsMessage[lang];
	}

	public FeedbackItem[] MessagesFailedFeedback(int lang = 0) {
		return wrongMessage[lang];
	}
}
