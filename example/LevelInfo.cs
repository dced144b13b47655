// The player's info levels: the credits (Info), how it works (Instructions), for parents
// (ForParents), the gallery of other tales (Gallery) and the Choose info level that leads to the
// first three.
using UnityEngine;

public static partial class Levels
{
	[Level("Info")]
	static void Info()
	{
		TextMesh text;
		GameObject screen = InfoPage("TextCredits", out text);
		MenuInfo menu = Obj("TaleMenuInfo").AddComponent<MenuInfo>();
		menu.Screens = new[] { screen };
		menu.TextCredits = text;
		menu.Background = Obj("Background");
		menu.BackgroundOccluders = new GameObject[0];
		menu.ButtonClose = Gui("ButtonClose", 1180, 700, 80, 80);
		Text("Title", 100, 780, screen.transform);
	}

	[Level("Instructions")]
	static void Instructions()
	{
		TextMesh text;
		GameObject screen = InfoPage("TextHowItWorks", out text);
		MenuInstructions menu = Obj("TaleInstructions").AddComponent<MenuInstructions>();
		menu.Screens = new[] { screen };
		menu.TextInstructions = text;
		menu.Background = Obj("Background");
		menu.BackgroundOccluders = new GameObject[0];
		menu.ButtonHome = Gui("ButtonHome", 1180, 700, 80, 80);
		menu.ButtonNav = Gui("ButtonNav", 1080, 40, 180, 80);
		menu.TextVideo = Text("TextInstructionsVideo", 1090, 110);
		menu.TextBack = Text("TextInstructionsBack", 1090, 690);
		menu.FinalClips = new[] { Silence(), Silence(), Silence() };
		WorldText("Title", new Vector3(-3.5f, 4.9f, 0), screen.transform).characterSize = 0.3f;
		Text("TextInstructions", 100, 780);
		ParentalPopup();
	}

	[Level("ForParents")]
	static void ForParents()
	{
		TextMesh text;
		GameObject screen = InfoPage("TextParentsGuide", out text);
		MenuForParents menu = Obj("TaleForParents").AddComponent<MenuForParents>();
		menu.Screens = new[] { screen };
		menu.TextForParents = text;
		menu.TextForParentsParagraphWidthInChars = 55;
		menu.Background = Obj("Background");
		menu.BackgroundOccluders = new GameObject[0];
		menu.ButtonHome = Gui("ButtonHome", 1180, 700, 80, 80);
		Text("TextForParents", 100, 780);
	}

	/// <summary>
	/// What the three text levels share: the camera, the drag recognizer and the page "Screen01",
	/// whose collider takes the drags (before the texts, behind the parental gate), whose "ScrollBounds" is the frame the text springs back into
	/// (8 units high, centred), and whose text hangs from a column at the left of its lines.
	/// </summary>
	static GameObject InfoPage(string textName, out TextMesh text)
	{
		MainCamera();
		Obj("FingerGestures").AddComponent<DragRecognizer>();
		GameObject screen = Obj("Screen01");
		BoxCollider page = screen.AddComponent<BoxCollider>();
		page.center = new Vector3(0, 0, -1.5f);
		page.size = new Vector3(16, 10, 0.1f);
		Obj("ScrollBounds", screen.transform).AddComponent<BoxCollider>().size = new Vector3(6, 8, 0.1f);
		GameObject column = Obj("Column", screen.transform);
		column.transform.position = new Vector3(-3.5f, 0, 0);
		text = WorldText(textName, new Vector3(-3.5f, -7, 0), column.transform);
		text.characterSize = 0.2f;
		return screen;
	}

	static AudioClip Silence()
	{
		return AudioClip.Create("Silence", 44100, 1, 44100, false);
	}

	/// <summary>
	/// The gallery: the tile's parts are prefabs the script copies once per tale, a loading text
	/// and a spinner show until the images are in, and "popup_parental" guards the store links.
	/// </summary>
	[Level("Gallery")]
	static void Gallery()
	{
		MainCamera();
		MenuGallery menu = Obj("MainScript").AddComponent<MenuGallery>();
		menu.CommonBg = TilePart("CommonBg", true);
		menu.CommonImage = TilePart("CommonImage", true);
		menu.CommonText = TilePart("CommonText", false);
		GUIText loading = Faded(Text("TxtLoading", 480, 440));
		loading.text = "Loading...";
		loading.color = new Color(1, 1, 1, 0);
		menu.TxtLoading = loading.gameObject;
		GUITexture spinner = Faded(Gui("LoadingSpinner", 610, 300, 60, 60));
		spinner.gameObject.AddComponent<PlayMakerFSM>();
		menu.LoadingItems = new[] { spinner.gameObject };
		Gui("BtnBack", 20, 700, 80, 80);
		Text("TextTitleGallery", 500, 780);
		ParentalPopup();
	}

	/// <summary>A prefab of a tile's part: a picture or a text at the screen's centre, transparent until shown.</summary>
	static GameObject TilePart(string name, bool picture)
	{
		GameObject part = Prefab(name);
		part.transform.position = new Vector3(0.5f, 0.5f, 0);
		part.transform.localScale = Vector3.zero;
		if (picture)
		{
			GUITexture texture = part.AddComponent<GUITexture>();
			texture.texture = Blank(name);
			texture.color = new Color(0.5f, 0.5f, 0.5f, 0);
		}
		else
		{
			part.AddComponent<GUIText>().color = new Color(1, 1, 1, 0);
		}
		part.AddComponent<SCFade>();
		return part;
	}
}
