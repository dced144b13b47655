// The player's "be the star" levels: the avatar chooser, the camera photo, the track selection and
// the voice recording, and the dress-up game with its avatar chooser.
using UnityEngine;

public static partial class Levels
{
	[Level("SetAvatarMenu")]
	static void SetAvatarMenu()
	{
		MainCamera();
		MenuSelectDefaultAvatar menu = Obj("CategorySelection").AddComponent<MenuSelectDefaultAvatar>();
		Text("TextTitleBeTheStar", 100, 780);
		Text("TextSetAvatar", 100, 730);
		Gui("BtnBack", 20, 20, 80, 80);
		Text("TextRecord", 1010, 110, Gui("ButtonRecordVoice", 1000, 20, 260, 100).transform);

		string[] names = { "Girl", "Boy", "Camera" };
		menu.selections = new GameObject[3];
		menu.avatarLabels = new EasyFontTextMesh[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject category = Sprite("Category" + (i + 1), new Vector3(-4.5f + 4.5f * i, 0.5f, 0), 3.5f, 5);
			menu.selections[i] = Obj("Selection" + names[i], category.transform);
			Quad(menu.selections[i], 3.8f, 5.3f);
			menu.selections[i].transform.position = category.transform.position + new Vector3(0, 0, 0.1f);
			menu.avatarLabels[i] = WorldText("Text_" + names[i], new Vector3(-5.5f + 4.5f * i, -2.3f, 0)).gameObject.AddComponent<EasyFontTextMesh>();
		}
		// The camera's category shows the photo taken, when there is one.
		GameObject photo = Obj("CustomAvatar", GameObject.Find("Category3").transform);
		photo.transform.position = new Vector3(4.5f, 0.5f, -0.1f);
		Quad(photo, 3, 4);
		photo.AddComponent<Uni2DSprite>().size = new Vector2(3, 4);
		photo.AddComponent<CustomAvatarPhoto>();
	}

	[Level("SetAvatar")]
	static void SetAvatar()
	{
		MainCamera();
		Text("TextBeTheStar", 100, 780, Obj("ButtonBeTheStar").transform);
		Gui("BtnBack", 20, 20, 80, 80);
		WebCameraScript camera = Obj("MainScript").AddComponent<WebCameraScript>();
		camera.TextPrepareToTakePicture = Text("TextPrepareToTakePicture", 600, 420);
		camera.CameraNormal = Blank("CameraNormal");
		camera.CameraPressed = Blank("CameraPressed");
		camera.ButtonTakePicture = Gui("ButtonTakePicture", 580, 30, 120, 110);
		camera.ButtonAcceptPicture = Gui("ButtonAcceptPicture", 800, 30, 220, 110);
		camera.IconAcceptPicture = Gui("IconAcceptPicture", 1030, 55, 60, 60);
		camera.TextAcceptPicture = Text("TextAcceptPicture", 820, 120);
		camera.ButtonDiscardPicture = Gui("ButtonDiscardPicture", 260, 30, 220, 110);
		camera.IconDiscardPicture = Gui("IconDiscardPicture", 190, 55, 60, 60);
		camera.TextDiscardPicture = Text("TextDiscardPicture", 280, 120);
		GameObject mask = Obj("CameraMask");
		mask.transform.position = new Vector3(0, 0.8f, 0);
		Quad(mask, 8, 6);
		camera.CameraMask = mask.AddComponent<Uni2DSprite>();
		camera.CameraMask.size = new Vector2(8, 6);
	}

	/// <summary>Tracks to record: a row per sheet with a button per screen of its narration, as its sheet level builds it.</summary>
	[Level("TrackSelection")]
	static void TrackSelection()
	{
		Gui("ButtonHome", 20, 700, 80, 80);
		SCTrackSelection selection = Obj("MainScript").AddComponent<SCTrackSelection>();
		selection.TextTrackSelection = Text("TextTrackSelection", 540, 780);
		selection.StringUsingCustomSounds = Text("TextUsingCustomSounds", 20, 50);
		selection.StringUsingDefaultSounds = Text("TextUsingDefaultSounds", 20, 50);
		selection.SheetLabel = Prefab("TextSheet").AddComponent<GUIText>();
		GameObject track = Prefab("TrackButton");
		track.transform.localScale = Vector3.zero;
		selection.TrackButton = track.AddComponent<GUITexture>();
		selection.TrackButton.texture = Blank("TrackButton");
		selection.TrackButton.pixelInset = new Rect(0, 0, 100, 44);
		Text("TextTrack", 0, 0, track.transform);
		selection.SheetDialogs = new DialogController[10];
		selection.SheetImages = new Texture[10];
		for (int sheet = 1; sheet <= 10; sheet++)
		{
			string name = "Sheet" + sheet.ToString("00");
			selection.SheetImages[sheet - 1] = Blank(name);
			selection.SheetDialogs[sheet - 1] = SheetDialog(Prefab("Dialog_Narration"), name, NarrationScreens[sheet - 1]);
		}
	}

	/// <summary>Records the voice of the screen the track selection chose; the buttons are drawn by OnGUI.</summary>
	[Level("RecordAudio")]
	static void RecordAudio()
	{
		Gui("ButtonHome", 20, 700, 80, 80);
		Obj("DialogUI").AddComponent<DialogUI>().guiText.pixelOffset = new Vector2(340, 200);
		SingleMicrophoneCapture capture = Obj("RecordAudio").AddComponent<SingleMicrophoneCapture>();
		capture.BgCommon = Prefab("BgCommon").transform;
		capture.imageSheet = Gui("ImageSheet", 560, 432, 160, 160);
		capture.textSceneNumber = Text("TextSceneNumber", 540, 784);
		capture.textDialogNumber = Text("TextDialogNumber", 540, 688);
	}

	[Level("PlayDressMenu")]
	static void PlayDressMenu()
	{
		MainCamera();
		Gui("ButtonHome", 20, 700, 80, 80);
		MenuSelectDressAvatar menu = Obj("MainScript").AddComponent<MenuSelectDressAvatar>();
		menu.selections = new[] { Sprite("AvatarOrange", new Vector3(-3, 0.5f, 0), 4, 6), Sprite("AvatarBlacky", new Vector3(3, 0.5f, 0), 4, 6) };
		menu.avatarLabels = new[] {
			WorldText("TextOrange", new Vector3(-4, -3, 0)).gameObject.AddComponent<EasyFontTextMesh>(),
			WorldText("TextBlacky", new Vector3(2, -3, 0)).gameObject.AddComponent<EasyFontTextMesh>() };
	}

	/// <summary>
	/// The dress-up: the avatar with a pivot point per layer of clothes, the wardrobe's clothes, a
	/// remove button per layer, the reset button and the how-to-play pop-up over the wardrobe, open
	/// at the start, that keeps taps from what lies under it. An iPad plays the game's narration and a mask on
	/// the avatar appears, then fades when tapped: PlayMaker's FSMs send them their messages.
	/// </summary>
	[Level("PlayDress")]
	static void PlayDress()
	{
		MainCamera().gameObject.AddComponent<UICamera>();
		GameObject avatar = Sprite("Avatar", new Vector3(-3, 0, 1), 3, 7);
		DressUpWardrobe wardrobe = Obj("DressUpWardrobe").AddComponent<DressUpWardrobe>();
		string[] layers = { "Hat", "Shirt", "Trousers" };
		string[][] clothes = { new[] { "HatRed", "HatBlue" }, new[] { "ShirtGreen", "ShirtYellow" }, new[] { "TrousersBlue", "TrousersBrown" } };
		for (int layer = 0; layer < layers.Length; layer++)
		{
			float y = 2.8f - 2.4f * layer;
			GameObject pivot = Obj("Pivot" + layers[layer], avatar.transform);
			pivot.transform.position = new Vector3(-3, y, 1);
			for (int i = 0; i < 2; i++)
			{
				ClothSelected item = Sprite("Item" + clothes[layer][i], new Vector3(1 + 2.5f * i, y, 0), 2, 1.6f).AddComponent<ClothSelected>();
				item.selectedCloth = Prefab(clothes[layer][i]);
				Quad(item.selectedCloth, 2.5f, 2);
				item.clothPivotPoint = pivot;
				item.clothLayer = layer;
			}
			Sprite("ButtonRemove" + layers[layer], new Vector3(6.5f, y, 0), 1, 1).AddComponent<RemoveCloth>().clothLayer = layer;
		}
		Sprite("ButtonResetAvatar", new Vector3(6.5f, -4, 0), 1.5f, 1).AddComponent<ResetAvatar>();
		GameObject popUp = Sprite("PopUpHowToPlay", new Vector3(4, 0, -1), 7.5f, 8);
		Sprite("ButtonClosePopUp", new Vector3(7, 3.5f, -1.2f), 1, 1, popUp.transform).AddComponent<CloseActiveWindow>();
		wardrobe.popUps = new[] { popUp };

		Obj("DialogUI").AddComponent<DialogUI>().guiText.pixelOffset = new Vector2(340, 120);
		GameObject ipad = Sprite("IPad", new Vector3(-7, -4, 0), 1.5f, 1);
		DialogScreen howToPlay = Obj("DialogHowToPlay").AddComponent<DialogScreen>();
		howToPlay.dialogID = 1;
		howToPlay.screen.dialogText = "How to play";
		howToPlay.screen.soundToLoad = "sounds/dress_how_to_play";
		ipad.AddComponent<IPadBehaviour>().associatedDialog = howToPlay.gameObject.AddComponent<DialogController>();
		SendOnTap(ipad, null, "LaunchDialog");
		GameObject mask = Sprite("Mask", new Vector3(-3, 1.6f, 0.5f), 1.5f, 0.8f, avatar.transform);
		mask.AddComponent<Uni2DSprite>();
		mask.AddComponent<Masks>();
		SendOnTap(mask, "StartAppear", "StartFade");
	}

	/// <summary>A PlayMaker FSM that sends a message when it starts and another when its object is tapped.</summary>
	static void SendOnTap(GameObject go, string onStart, string onTap)
	{
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.StartState = "start";
		if (onStart != null) fsm.AddMessage("start", onStart);
		fsm.AddMessage("touched", onTap);
	}
}
