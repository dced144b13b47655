// The player's first levels: the splash (Start), the loading level and the home menu with its
// popups and the parental gate.
using UnityEngine;

public static partial class Levels
{
	/// <summary>The manager, the tale's music and the splash, which the player tells to Run.</summary>
	[Level(First)]
	static void Start()
	{
		Obj("SCTaleManager").AddComponent<SCTaleManager>();
		GameObject music = Obj("UI_TaleMusic");
		music.AddComponent<AudioSource>();
		music.AddComponent<SLTaleMusic>();
		Obj("SCStartScreen").AddComponent<SCStartScreen>();
	}

	[Level("Loading")]
	static void Loading()
	{
		MainCamera();
		Obj("MenuLoadingScreen").AddComponent<MenuLoadingScreen>();
	}

	[Level("HomeMenu")]
	static void HomeMenu()
	{
		MainCamera();
		TaleHomeMenu menu = Obj("MainScript").AddComponent<TaleHomeMenu>();
		menu.Avatar01 = Blank("Avatar01");
		menu.Avatar02 = Blank("Avatar02");
		menu.Avatar03 = Blank("Avatar03");
		Text("TextTitle", 100, 780);
		Text("TextByFenreVik", 100, 730);

		menu.ButtonReadStart = Button("ButtonReadStart", 100, 500, 300, 150, "TextAnd", "TextRead", "TextSmile");
		menu.ButtonReadContinue = Button("ButtonReadContinue", 450, 500, 300, 150, "TextContinue");
		menu.ButtonReadSelect = Button("ButtonReadSelect", 800, 500, 300, 150, "TextSelectPage1", "TextSelectPage2");
		menu.ButtonPlay = Button("ButtonPlay", 100, 300, 300, 150, "TextAnd", "TextLearn", "TextPlay");
		menu.ButtonBeTheStar = Button("ButtonBeTheStar", 450, 300, 300, 150, "TextBeTheStar");
		menu.ButtonSettings = Button("ButtonSettings", 800, 300, 150, 100, "TextSettings");
		menu.ButtonLanguage = Button("ButtonLanguage", 100, 150, 150, 100, "TextLanguage");
		menu.ButtonAge = Button("ButtonAge", 300, 150, 150, 100, "TextAge");
		menu.ButtonInfo = Gui("ButtonInfo", 500, 150, 100, 100);
		menu.ButtonGallery = Gui("ButtonGallery", 650, 150, 150, 100);
		menu.ButtonGalleryOn = Faded(Gui("ButtonGalleryOn", 650, 150, 150, 100));
		menu.TextGallery = Text("TextGallery", 650, 140);
		menu.BgSocial = Gui("BgSocial", 850, 20, 400, 150);
		Gui("ButtonShareEmail", 870, 45, 100, 100);
		Gui("ButtonShareReview", 1000, 45, 100, 100);
		menu.ButtonExit = Gui("ButtonExit", 1180, 700, 80, 80);

		menu.BlackVeilLeft = Gui("BlackVeilLeft", 0, 0, 640, 800);
		menu.BlackVeilRight = Gui("BlackVeilRight", 640, 0, 640, 800);
		menu.PopupAge = Hidden(Gui("PopupAge", 340, 150, 600, 500));
		menu.PopupLanguage = Hidden(Gui("PopupLanguage", 340, 150, 600, 500));
		menu.ButtonClosePopup = Gui("ButtonClosePopup", 880, 590, 60, 60);
		Text("TextAgePopup", 360, 630);
		menu.AgeItems = new[] { Item("ItemAgeSmall", 440, 350, "TextAgeSmall"), Item("ItemAgeBig", 690, 350, "TextAgeBig") };
		menu.TickSelectorAge = Gui("TickSelectorAge", 0, 0, 40, 40);
		menu.LanguageItems = new[] { Item("ItemSpanish", 560, 520, null), Item("ItemEnglish", 560, 440, null),
			Item("ItemCatalan", 560, 360, null), Item("ItemFrench", 560, 280, null), Item("ItemLatin", 560, 200, null) };
		menu.TickSelectorLanguage = Gui("TickSelectorLanguage", 0, 0, 40, 40);

		ParentalPopup();
	}

	/// <summary>A button with the texts CyraBexUI writes as its children.</summary>
	static GUITexture Button(string name, float x, float y, float width, float height, params string[] texts)
	{
		GUITexture button = Gui(name, x, y, width, height);
		for (int i = 0; i < texts.Length; i++)
		{
			Text(texts[i], x + 10, y + height - 10 - 30 * i, button.transform);
		}
		return button;
	}

	/// <summary>An item of a popup: hidden until the popup shows it, with its text.</summary>
	static GameObject Item(string name, float x, float y, string text)
	{
		GameObject item = Hidden(Gui(name, x, y, 150, 70)).gameObject;
		if (text != null)
		{
			Faded(Text(text, x + 10, y + 60, item.transform));
		}
		return item;
	}

	static T Faded<T>(T element) where T : Component
	{
		element.gameObject.AddComponent<SCFade>();
		return element;
	}

	/// <summary>A screen texture that fades, and starts out transparent.</summary>
	static GUITexture Hidden(GUITexture texture)
	{
		Faded(texture).color = new Color(0.5f, 0.5f, 0.5f, 0);
		return texture;
	}

	/// <summary>
	/// The parental gate, "popup_parental": ParentalControl asks a sum through SelectTextEngine,
	/// whose popup, question, answers and close button are prefabs copied under it.
	/// </summary>
	public static GameObject ParentalPopup()
	{
		GameObject gate = Obj("popup_parental");
		gate.AddComponent<ParentalControl>().answerNumber = 3;
		SelectTextEngine engine = gate.AddComponent<SelectTextEngine>();
		Set(engine, "bgPopup", PrefabSprite("BgParental", 10, 8));
		Set(engine, "bgCloseButton", PrefabSprite("ButtonCloseParental", 1, 1));
		Set(engine, "textMeshQuestion", PrefabText("TextQuestion").GetComponent<TextMesh>());
		Set(engine, "bgImage", PrefabSprite("BgAnswer", 2, 1.2f));
		GameObject answer = PrefabText("TextAnswer");
		answer.AddComponent<BoxCollider>();
		Set(engine, "textMeshAnswer", answer.GetComponent<TextMesh>());
		return gate;
	}

	/// <summary>A prefab of a fading picture with a collider, hanging from its upper left corner.</summary>
	public static GameObject PrefabSprite(string name, float width, float height)
	{
		GameObject sprite = Prefab(name);
		Quad(sprite, width, height, true);
		sprite.AddComponent<BoxCollider>();
		sprite.AddComponent<SCFade>();
		return sprite;
	}

	/// <summary>A prefab of a fading world text.</summary>
	public static GameObject PrefabText(string name)
	{
		GameObject text = Prefab(name);
		text.AddComponent<MeshRenderer>();
		text.AddComponent<TextMesh>().characterSize = 0.1f;
		text.AddComponent<SCFade>();
		return text;
	}
}
