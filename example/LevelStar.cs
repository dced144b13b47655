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
}
