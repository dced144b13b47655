// The player's menu levels: the intro settings (with the beginning's clip and begin button), the
// settings, the reading mode, the read menu, the ending, the play menu and the info chooser.
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// Age and language before reading. The beginning is a part of it: its begin button is the
	/// Next button, whose label it writes, so the music it mutes comes back as the first sheet opens.
	/// </summary>
	[Level("IntroSettings")]
	static void IntroSettings()
	{
		MainCamera();
		MenuIntroSettings menu = Obj("MainScript").AddComponent<MenuIntroSettings>();
		Text("TextTitle", 100, 780);
		Text("TextAgePopup", 100, 650);
		// Options are shown from the start, unlike the home menu's popup items, which Item creates
		// transparent until the popup appears.
		menu.AgeItems = new[] { Option("ItemAgeSmall", 100, 500, "TextAgeSmall"), Option("ItemAgeBig", 350, 500, "TextAgeBig") };
		menu.TickSelectorAge = Gui("TickSelectorAge", 0, 0, 40, 40);
		Text("TextLanguage", 700, 650);
		menu.LanguageItems = new[] { Option("ItemSpanish", 760, 520, null), Option("ItemEnglish", 760, 440, null),
			Option("ItemCatalan", 760, 360, null), Option("ItemFrench", 760, 280, null), Option("ItemLatin", 760, 200, null) };
		menu.TickSelectorLanguage = Gui("TickSelectorLanguage", 0, 0, 40, 40);
		menu.BtnNext = Gui("BtnNext", 1000, 40, 250, 100);

		MenuBeginning beginning = Obj("Beginning").AddComponent<MenuBeginning>();
		// One GUITexture serves both scripts: the settings menu keeps it as its Next button and
		// the beginning as its begin button, so the two share one screen element.
		beginning.ButtonBegin = menu.BtnNext;
		// The label is a child of the Next button's transform, and its point (1010, 120) lies
		// inside the button's rectangle, which spans 1000 to 1250 across and 40 to 140 up.
		beginning.TxtBeginButton = Text("TxtBeginButton", 1010, 120, menu.BtnNext.transform).gameObject;
		// By their paths, the clips come in the order Spanish, English, French; Sound casts each
		// loaded resource to AudioClip.
		beginning.FinalClips = new[] { Sound("sounds/beginning/beginning_es"), Sound("sounds/beginning/beginning_en"), Sound("sounds/beginning/beginning_fr") };
	}

	[Level("Settings")]
	static void Settings()
	{
		MainCamera();
		MenuSettings menu = Obj("MainScript").AddComponent<MenuSettings>();
		Gui("BtnBack", 20, 700, 80, 80);
		Text("TextSettings", 120, 780);
		menu.TextureReadingNormal = Blank("ReadingNormal");
		menu.TextureReadingPressed = Blank("ReadingPressed");
		menu.TextReadingMode = Text("TextReadingMode", 100, 700);
		menu.IconNarrationOn = Gui("IconNarrationOn", 100, 580, 60, 60);
		menu.TextNarrationOn = Text("TextReadNarrationOn", 180, 630);
		menu.IconNarrationOff = Gui("IconNarrationOff", 600, 580, 60, 60);
		menu.TextNarrationOff = Text("TextReadNarrationOff", 680, 630);
		menu.TextInteraction = Text("TextInteraction", 100, 540);
		menu.IconInteractionOn = Gui("IconInteractionOn", 100, 420, 60, 60);
		menu.TextInteractionOn = Text("TextInteractionOn", 180, 470);
		menu.IconInteractionOff = Gui("IconInteractionOff", 600, 420, 60, 60);
		menu.TextInteractionOff = Text("TextInteractionOff", 680, 470);
		menu.TextFontType = Text("TextFontType", 100, 380);
		menu.IconFont0On = Gui("IconFont0On", 100, 260, 60, 60);
		menu.TextFontType0 = Text("TextFont01On", 180, 310);
		menu.IconFont1On = Gui("IconFont1On", 600, 260, 60, 60);
		menu.TextFontType1 = Text("TextFont02On", 680, 310);
		menu.ButtonMusic = Gui("ButtonMusic", 100, 100, 60, 60);
		// The 40 by 40 mark sits inside the 60 by 60 music button, inset 10 on every side: 100 +
		// 10 = 110 on both axes.
		menu.MusicOn = Gui("MusicOn", 110, 110, 40, 40);
		menu.TextMusic = Text("TextMusic", 180, 150);

		// The two veils split the 1280 by 800 screen into halves, 0 to 640 and 640 to 1280.
		menu.BlackVeilLeft = Gui("BlackVeilLeft", 0, 0, 640, 800);
		menu.BlackVeilRight = Gui("BlackVeilRight", 640, 0, 640, 800);
		menu.PopupInteraction = Hidden(Gui("PopupInteraction", 340, 200, 600, 400));
		menu.ButtonPopupYes = Hidden(Gui("ButtonPopupYes", 400, 240, 200, 80));
		menu.ButtonPopupNo = Hidden(Gui("ButtonPopupNo", 680, 240, 200, 80));
		menu.ButtonClose = Hidden(Gui("ButtonClose", 870, 530, 60, 60));
		// The popup's buttons and texts are grouped in one array; every one starts transparent,
		// through Hidden or HiddenText.
		menu.PopupInteractionItems = new[] { menu.ButtonPopupYes.gameObject, menu.ButtonPopupNo.gameObject, menu.ButtonClose.gameObject,
			HiddenText("TextPopupInteraction", 380, 560), HiddenText("TextPopupYes", 420, 300), HiddenText("TextPopupNo", 700, 300) };
	}

	/// <summary>The three reading modes; the tick sits left of the icons (padding -200 from the labels).</summary>
	[Level("ReadingMode")]
	static void ReadingMode()
	{
		MainCamera();
		MenuReadingMode menu = Obj("MainScript").AddComponent<MenuReadingMode>();
		menu.TickSelectorExtraPadding = -200;
		menu.TextureNarrationOnNormal = Blank("NarrationOnNormal");
		menu.TextureNarrationOnPressed = Blank("NarrationOnPressed");
		menu.TextureNarrationOffNormal = Blank("NarrationOffNormal");
		menu.TextureNarrationOffPressed = Blank("NarrationOffPressed");
		menu.TextureNarrationOffWithoutNormal = Blank("NarrationOffWithoutNormal");
		menu.TextureNarrationOffWithoutPressed = Blank("NarrationOffWithoutPressed");
		menu.ButtonHome = Gui("ButtonHome", 20, 700, 80, 80);
		Text("TextReadingMode", 120, 780);
		menu.IconNarrationOn = Gui("IconNarrationOn", 100, 520, 60, 60);
		menu.TextNarrationOn = Text("TextReadNarrationOn", 200, 560);
		menu.IconNarrationOff = Gui("IconNarrationOff", 100, 370, 60, 60);
		menu.TextNarrationOff = Text("TextReadNarrationOff", 200, 410);
		Text("TextInteraction", 100, 320);
		menu.IconNarrationOffWithoutInteraction = Gui("IconNarrationOffWithoutInteraction", 100, 220, 60, 60);
		menu.TextNarrationOffWithoutInteraction = Text("TextInteractionOff", 200, 260);
		menu.TickSelector = Gui("TickSelector", 0, 0, 40, 40);
	}

	/// <summary>The pages, named as the sheet levels (and labelled), each with an FSM that a tap takes to "touched".</summary>
	[Level("ReadMenu")]
	static void ReadMenu()
	{
		MainCamera();
		Obj("MainScript").AddComponent<MenuReadMenu>();
		Gui("BtnBack", 20, 700, 80, 80);
		// SCTaleManager.Instance must not be null here; the Start level is where an SCTaleManager
		// is added.
		string[] sheets = SCTaleManager.Instance.Descriptor.LevelReadSheets;
		for (int i = 0; i < sheets.Length; i++)
		{
			// Pages fill rows of five, 3 units apart. For example, i = 7 gives column 7 % 5 = 2
			// and row 7 / 5 = 1, so x = -6 + 6 = 0 and y = 1.5 - 3 = -1.5.
			GameObject page = Sprite(sheets[i], new Vector3(-6 + 3 * (i % 5), 1.5f - 3 * (i / 5), 0), 2.5f, 2f);
			page.AddComponent<PlayMakerFSM>().StartState = "idle";
			// The label is placed at the page's own position and parented to it, so it moves with
			// the page; its text is the sheet's name.
			WorldText("Label" + sheets[i], page.transform.position, page.transform).text = sheets[i];
		}
	}

	/// <summary>The ending dialog, which the FSM on "Dialog" plays; its last screen destroys it.</summary>
	[Level("Ending")]
	static void Ending()
	{
		MainCamera();
		// pixelOffset shifts the dialog text 100 pixels right and 200 pixels up.
		Obj("DialogUI").AddComponent<DialogUI>().guiText.pixelOffset = new Vector2(100, 200);
		GameObject dialog = Obj("Dialog");
		dialog.AddComponent<DialogController>();
		for (int i = 1; i <= 2; i++)
		{
			DialogScreen screen = dialog.AddComponent<DialogScreen>();
			screen.dialogID = i;
			// With i running from 1 to 2, the screens get IDs 1 and 2, the texts "Ending 1" and
			// "Ending 2", and the sound paths "sounds/ending/ending01" and
			// "sounds/ending/ending02".
			screen.screen.dialogText = "Ending " + i;
			screen.screen.soundToLoad = "sounds/ending/ending0" + i;
			// Only the second screen has destroyAtEnd set, so the first screen leaves the dialog
			// in place for the second.
			screen.navigation.destroyAtEnd = i == 2;
		}
		PlayMakerFSM fsm = dialog.AddComponent<PlayMakerFSM>();
		fsm.StartState = "Play dialog";
		// The FSM starts in "Play dialog" and, on entering that state, sends Play to the Dialog
		// object's scripts, which starts the dialog without a tap.
		fsm.AddMessage("Play dialog", "Play");
		Obj("MainScript").AddComponent<MenuEnding>();
	}

	[Level("PlayMenu")]
	static void PlayMenu()
	{
		MainCamera();
		MenuPlay menu = Obj("MainScript").AddComponent<MenuPlay>();
		Gui("BtnBack", 20, 700, 80, 80);
		Text("TextTitle", 120, 780);
		// The four 260-wide buttons start at 60, 360, 660 and 960, which leaves 40 between each
		// pair; the last one ends at 1220.
		menu.buttonGames = new[] { Button("BtnDressLearn", 60, 300, 260, 200, "TextDressLearn"), Button("BtnPaintSmile", 360, 300, 260, 200, "TextPaintSmile"),
			Button("BtnMemoryLearn", 660, 300, 260, 200, "TextMemoryLearn"), Button("BtnArrangeSmile", 960, 300, 260, 200, "TextArrangeSmile") };
	}

	[Level("ChooseInfo")]
	static void ChooseInfo()
	{
		MainCamera();
		Obj("MainScript").AddComponent<MenuChooseInfo>();
		Gui("BtnBack", 20, 700, 80, 80);
		Text("TextTitleChooseInfo", 120, 780);
		// These buttons are not stored in any field; only their names and places set them apart.
		Button("BtnForParents", 100, 300, 300, 200, "TextForParents");
		Button("BtnInstructions", 490, 300, 300, 200, "TextInstructions");
		Button("BtnCredits", 880, 300, 300, 200, "TextCredits");
	}

	/// <summary>A shown choice of a screen, with its text.</summary>
	static GameObject Option(string name, float x, float y, string text)
	{
		GUITexture option = Gui(name, x, y, 150, 70);
		// Language options pass null and get no label. When a label is given, it goes 10 right of
		// the option's corner and 60 up, near the top of its 70-high box.
		if (text != null) Text(text, x + 10, y + 60, option.transform);
		return option.gameObject;
	}

	/// <summary>A screen text that fades, and starts out transparent.</summary>
	static GameObject HiddenText(string name, float x, float y)
	{
		GUIText text = Faded(Text(name, x, y));
		// The alpha of 0 hides the text at first, as Hidden does for textures; the SCFade that
		// Faded adds is what can bring it in.
		text.color = new Color(1, 1, 1, 0);
		return text.gameObject;
	}

	static AudioClip Sound(string path)
	{
		// The direct cast throws InvalidCastException when a resource at the path exists but is
		// not an AudioClip, while a missing resource yields null.
		return (AudioClip)Resources.Load(path);
	}
}
