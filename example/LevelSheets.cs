// The tale's sheets: what every sheet level holds (Sheet<T>), then sheets 1 to 3 with their own objects.
using System;
using System.Collections;
using UnityEngine;

public static partial class Levels
{
	/// <summary>The screens of each sheet's narration: its sheet level and the track selection build it from here.</summary>
	static readonly int[] NarrationScreens = { 3, 4, 3, 3, 3, 3, 3, 3, 3, 3 };

	/// <summary>A sheet of the tale, with its own narration.</summary>
	public static T Sheet<T>(int index) where T : SCTaleSheetController
	{
		return Sheet<T>(index, NarrationScreens[index]);
	}

	/// <summary>
	/// What every sheet level holds: the camera with the UI event camera, the dialog UI and the sheet's dialogs
	/// (the narration has the given number of screens, each with its voice), the feedback panel "pannel", the
	/// side menu "UI_SideMenu", and the controller on "SheetLogic" with its UI_Elements prefab (navigation
	/// buttons, counters, challenge avatar and frame, custom photo, balloon, score animators), its neighbours
	/// and its surprise "Surprise" (an FSM a tap finds). A sheet level calls it before adding its own objects.
	/// </summary>
	public static T Sheet<T>(int index, int narrationScreens) where T : SCTaleSheetController
	{
		MainCamera().gameObject.AddComponent<UICamera>();
		Obj("DialogUI").AddComponent<DialogUI>().guiText.pixelOffset = new Vector2(200, 790);
		string sheet = "Sheet" + (index + 1).ToString("00");
		SheetDialog(Obj("Dialog_Narration"), sheet, narrationScreens);
		foreach (string name in new[] { "Dialog_ChallengeBasicStart", "Dialog_ChallengeAdvancedStart", "Dialog_ChallengeCompleted", "Dialog_ChallengeFailed", "Dialog_SurpriseFound" })
			SheetDialog(Obj(name), sheet, 1);
		SheetPanel();
		SheetSideMenu();

		T controller = Obj("SheetLogic").AddComponent<T>();
		controller.CurrentSheet = (SCTaleSheetController.Sheet)index;
		controller.PreviousSheet = (SCTaleSheetController.Sheet)(index - 1);
		controller.NextSheet = index < 9 ? new[] { (SCTaleSheetController.Sheet)(index + 1) } : new SCTaleSheetController.Sheet[0];
		controller.UI_Elements = SheetUIElements().transform;
		controller.simpleAnims = new Uni2DSprite[0];
		controller.objsFSM = new PlayMakerFSM[0];
		controller.SurpriseFSM = SheetFsm(Sprite("Surprise", new Vector3(6, 3.5f, 0), 1, 1));
		return controller;
	}

	/// <summary>A dialog whose screens are on its object, with ids from 1 and a voice clip each.</summary>
	static DialogController SheetDialog(GameObject go, string sheet, int screens)
	{
		DialogController dialog = go.AddComponent<DialogController>();
		for (int i = 1; i <= screens; i++)
		{
			DialogScreen screen = go.AddComponent<DialogScreen>();
			screen.dialogID = i;
			screen.screen.dialogText = sheet + " " + go.name + " " + i;
			screen.screen.soundToLoad = "sounds/dialogs/" + sheet + "_" + go.name + "_" + i;
		}
		return dialog;
	}

	/// <summary>The feedback panel: above the screen until a result brings it down with its line and sparkles.</summary>
	static void SheetPanel()
	{
		GameObject go = Obj("pannel");
		PannelMessage panel = go.AddComponent<PannelMessage>();
		Set(panel, "mBg", new Texture2D(400, 200));
		Set(panel, "mInitPos", new Vector3(0, 7, -3));
		Set(panel, "mMove", new Vector3(0, -4, 0));
		Set(panel, "mSpeed", 8f);
		Set(panel, "mShowingTime", 2f);
		Set(panel, "mMessageSound", go.AddComponent<AudioSource>());
		Set(panel, "mMessageText", WorldText("PannelText", new Vector3(-1.5f, 0.5f, -0.1f), go.transform));
		foreach (string clip in new[] { "In", "Out", "Particle" })
			Set(panel, "mSound" + clip, (AudioClip)Resources.Load("sounds/fx_panel_" + clip.ToLower()));
		GameObject sparkles = Prefab("Sparkles");
		sparkles.AddComponent<ParticleEmitter>().emit = false;
		Obj("Sparkle", sparkles.transform).AddComponent<ParticleEmitter>();
		Set(panel, "mParticleEffect", sparkles.transform);
	}

	/// <summary>The side menu on the right edge, opened and closed by its tab.</summary>
	static void SheetSideMenu()
	{
		GameObject menu = Obj("UI_SideMenu");
		SCTaleSideMenuController side = menu.AddComponent<SCTaleSideMenuController>();
		side.mXOffsetHiddenInCmIpad2 = 4;
		Gui("Background", 1060, 250, 220, 400, menu.transform);
		Gui("ButtonHome", 1110, 480, 120, 100, menu.transform);
		Gui("ButtonPlay", 1110, 320, 120, 100, menu.transform);
		Faded(Gui("ButtonTabR", 1010, 400, 50, 100, menu.transform));
		Faded(Gui("ButtonTabL", 1010, 400, 50, 100, menu.transform));
		side.ColliderBox = Sprite("ColliderBox", Vector3.zero, 1, 1);
	}

	/// <summary>The prefab the controller copies at Awake.</summary>
	static GameObject SheetUIElements()
	{
		Transform ui = Prefab("UI_Elements").transform;
		Faded(Gui("UI_ButtonPreviousLevel", 20, 20, 100, 100, ui));
		Faded(Gui("UI_ButtonNextLevel", 1160, 20, 100, 100, ui));
		SheetCounter("UI_CounterSurprise", 20, ui);
		SheetCounter("UI_CounterChallenge", 240, ui);

		Vector3 avatar = new Vector3(-6.5f, -2, -1);
		GameObject button = Sprite("UI_ButtonChallenge", avatar, 1.5f, 1.5f, ui);
		SheetFsm(button);
		SheetUnseen(button);
		SheetUnseen(SheetPicture("UI_ButtonChallengeFrame", avatar + new Vector3(0, 0, 0.1f), 1.7f, ui));
		GameObject photo = SheetPicture("UI_CustomAvatar", avatar, 1.5f, ui);
		photo.AddComponent<Uni2DSprite>().size = new Vector2(1.5f, 1.5f);
		photo.AddComponent<CustomAvatarPhoto>();
		SheetUnseen(photo);
		GameObject balloon = SheetUnseen(SheetPicture("UI_BgBalloonChallenge", new Vector3(-3.5f, -0.5f, -1), 3, ui));
		WorldText("Text", new Vector3(-4.9f, -0.2f, -1.1f), balloon.transform).characterSize = 0.1f;
		foreach (string name in new[] { "UI_SurpriseFound", "UI_ChallengeFound" })
		{
			GameObject found = SheetPicture(name, Vector3.zero, 1, ui);
			found.AddComponent<Uni2DSprite>().size = new Vector2(1, 1);
			found.AddComponent<SCScoreAnimator>();
		}
		return ui.gameObject;
	}

	/// <summary>A counter at the top edge: its icon, its number and its label.</summary>
	static void SheetCounter(string name, float x, Transform parent)
	{
		Gui(name + "Icon", x, -80, 60, 60, parent).transform.position = new Vector3(0, 1, 0);
		Text(name + "Text", x + 70, 770, parent).fontSize = 30;
		Text(name + "Text01", x + 110, 770, parent);
	}

	/// <summary>A picture without a collider.</summary>
	static GameObject SheetPicture(string name, Vector3 position, float size, Transform parent)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = position;
		Quad(go, size, size);
		return go;
	}

	/// <summary>A picture that fades and starts out transparent.</summary>
	static GameObject SheetUnseen(GameObject go)
	{
		go.AddComponent<SCFade>();
		go.renderer.material.color = new Color(1, 1, 1, 0);
		return go;
	}

	/// <summary>An FSM's wait: the action once the seconds have passed.</summary>
	static IEnumerator After(float seconds, Action action)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}

	static PlayMakerFSM SheetFsm(GameObject go)
	{
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.StartState = "idle";
		return fsm;
	}

	/// <summary>A wrong answer of a basic challenge: a tap on it fails the challenge in progress.</summary>
	static GameObject SheetWrongAnswer(GameObject go, SCTaleSheetController controller)
	{
		SCAnswerSelected answer = go.AddComponent<SCAnswerSelected>();
		answer.controller = controller;
		answer.result = SCTaleSheetController.ChallengeResult.Failure;
		return go;
	}

	/// <summary>A question with text answers on pictures, as the parental gate's.</summary>
	static SelectTextEngine SheetTextEngine(string name, params string[] answers)
	{
		SelectTextEngine engine = Obj(name).AddComponent<SelectTextEngine>();
		Set(engine, "bgPopup", PrefabSprite("BgQuestion", 12, 7));
		Set(engine, "bgCloseButton", PrefabSprite("ButtonCloseQuestion", 1, 1));
		Set(engine, "textMeshQuestion", PrefabText("TextQuestion").GetComponent<TextMesh>());
		Set(engine, "bgImage", PrefabSprite("BgAnswer", 2, 1.2f));
		GameObject answer = PrefabText("TextAnswer");
		answer.AddComponent<BoxCollider>();
		Set(engine, "textMeshAnswer", answer.GetComponent<TextMesh>());
		Set(engine, "optionsText", answers);
		return engine;
	}

	/// <summary>Sheet 1: the paintings, the cat, the rocking horse and the boy; the image question.</summary>
	[Level("Sheet01")]
	static void Sheet01()
	{
		Tale01Sheet01 sheet = Sheet<Tale01Sheet01>(0);
		sheet.Painting = Sprite("Painting", new Vector3(-3, 0, 0), 2, 2);
		sheet.Cat = Sprite("Cat", new Vector3(3, -3, 0), 1.5f, 1);
		sheet.HorseRocker = Sprite("HorseRocker", new Vector3(0, -3, 0), 2, 1.5f);
		sheet.Boy = Sprite("Boy", new Vector3(4, -2, 0), 1, 2.5f);
		sheet.Paintings = new[] { SheetPainting("PaintingSmall", -5, 1), SheetPainting("PaintingLarge", 0, 2.5f), SheetPainting("PaintingMiddle", 3.5f, 1.8f) };

		SelectImageEngine engine = Obj("SelectImageEngine").AddComponent<SelectImageEngine>();
		Set(sheet, "selectImageEngine", engine);
		Set(engine, "bgPopup", PrefabSprite("BgQuestion", 12, 7));
		Set(engine, "bgCloseButton", PrefabSprite("ButtonCloseQuestion", 1, 1));
		Set(engine, "textMeshQuestion", PrefabText("TextQuestion").GetComponent<TextMesh>());
		GameObject[] options = new GameObject[3];
		for (int i = 0; i < options.Length; i++)
		{
			options[i] = Sprite(i == 0 ? "ImageRight" : "ImageWrong" + i, Vector3.zero, 2.5f, 2, null, true);
			options[i].AddComponent<SCFade>();
			options[i].renderer.enabled = options[i].collider.enabled = false;
		}
		Set(engine, "optionsImage", options);
	}

	/// <summary>A painting on the wall, square, with its frames and its FSM.</summary>
	static GameObject SheetPainting(string name, float x, float size)
	{
		GameObject go = Sprite(name, new Vector3(x, 3, 0), size, size);
		go.AddComponent<Uni2DSprite>().size = new Vector2(size, size);
		SheetFsm(go);
		return go;
	}

	/// <summary>Sheet 2: the street the boy walks down as the camera pans; the dog; the counting question.</summary>
	[Level("Sheet02")]
	static void Sheet02()
	{
		Tale01Sheet02 sheet = Sheet<Tale01Sheet02>(1);
		// The dog's touched reaction lasts a second, then its FSM is idle again.
		PlayMakerFSM dog = SheetFsm(Sprite("Dog", new Vector3(3, -3, 0), 1.5f, 1));
		dog.AddAction("touched", () => dog.StartCoroutine(After(1, () => dog.SendEvent("reset"))));
		sheet.Dog = dog.gameObject;
		sheet.Chef = SheetWrongAnswer(Sprite("Chef", new Vector3(-3, 2, 0), 1, 2), sheet);
		sheet.Grandma = SheetWrongAnswer(Sprite("Grandma", new Vector3(0, 2, 0), 1, 2), sheet);
		sheet.Teacher = Sprite("Teacher", new Vector3(-4, -2, 0), 1, 2);
		sheet.DoorBell = Sprite("DoorBell", new Vector3(4, 1, 0), 0.5f, 0.5f);
		sheet.BoyOther = Sprite("BoyOther", new Vector3(-1, -3, 0), 1, 1.5f);
		sheet.GirlWindow = Sprite("GirlWindow", new Vector3(2, 4, 0), 1, 1);
		sheet.CameraPrePanningDownDuration = sheet.CameraPrePanningUpDuration = 0.5f;
		sheet.CameraPanningDownDuration = sheet.CameraPanningUpDuration = 1.5f;

		// The boy's FSM moves him on at each "nextPos"; with walk2school he walks off to school.
		GameObject boy = Sprite("BoyMain", new Vector3(-6, 0, 0), 1, 2);
		boy.AddComponent<Animation>();
		PlayMakerFSM walk = SheetFsm(boy);
		for (int i = 1; i <= 4; i++)
		{
			float x = -6 + 2.5f * i;
			walk.AddTransition(i == 1 ? "idle" : "pos" + (i - 1), "nextPos", "pos" + i);
			walk.AddAction("pos" + i, () => iTween.MoveTo(boy, iTween.Hash("x", walk.FsmVariables.GetFsmBool("walk2school").Value ? 9f : x, "time", 1f, "easetype", iTween.EaseType.linear)));
		}
		Set(sheet, "selectTextEngineAdvanced", SheetTextEngine("SelectTextEngineAdvanced"));
	}

	/// <summary>Sheet 3: the girl, the monkey, the bicycle and the flowers; how many balls.</summary>
	[Level("Sheet03")]
	static void Sheet03()
	{
		Tale01Sheet03 sheet = Sheet<Tale01Sheet03>(2);
		sheet.Girl = SheetFsm(Sprite("Girl", new Vector3(2, -2, 0), 1, 2)).gameObject;
		sheet.Monkey = SheetWrongAnswer(Sprite("Monkey", new Vector3(-3, 2, 0), 1.5f, 1.5f), sheet);
		sheet.Bicycle = SheetWrongAnswer(Sprite("Bicycle", new Vector3(-2, -3, 0), 2, 1.2f), sheet);
		sheet.Flowers = SheetWrongAnswer(Sprite("Flowers", new Vector3(4.5f, -3, 0), 1.5f, 1), sheet);
		Set(sheet, "selectImageEngineAdvanced", SheetTextEngine("SelectTextEngineAdvanced", "4", "3", "5"));
	}
}
