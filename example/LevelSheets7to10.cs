// The tale's sheets 7 to 10: their own objects on top of what every sheet holds (Levels.Sheet<T>).
using System;
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// A picture of free play: a tap takes its FSM to "touched", which plays the sprite's animation.
	/// Listed, its FSM and sprite are among the sheet's objsFSM and simpleAnims, switched by the sheet.
	/// </summary>
	static GameObject LateProp(SCTaleSheetController sheet, string name, float x, float y, float width, float height, bool listed = true)
	{
		GameObject go = Sprite(name, new Vector3(x, y, 0), width, height);
		Uni2DSprite sprite = go.AddComponent<Uni2DSprite>();
		sprite.size = new Vector2(width, height);
		sprite.spriteAnimation.AddClip(name + "_idle", 4);
		sprite.spriteAnimation.AddClip(name + "_touched", 8);
		PlayMakerFSM fsm = SheetFsm(go);
		fsm.AddAction("touched", () => sprite.spriteAnimation.Play(name + "_touched"));
		if (!listed) return go;
		Array.Resize(ref sheet.objsFSM, sheet.objsFSM.Length + 1);
		sheet.objsFSM[sheet.objsFSM.Length - 1] = fsm;
		Array.Resize(ref sheet.simpleAnims, sheet.simpleAnims.Length + 1);
		sheet.simpleAnims[sheet.simpleAnims.Length - 1] = sprite;
		return go;
	}

	/// <summary>A toy of a drag challenge: an unlisted prop that follows a drag while the sheet allows it.</summary>
	static GameObject[] LateToys(SCTaleSheetController sheet, string[] names, float[] xs, float y)
	{
		GameObject[] toys = new GameObject[names.Length];
		for (int i = 0; i < toys.Length; i++)
		{
			toys[i] = LateProp(sheet, names[i], xs[i], y, 0.8f, 0.8f, false);
			toys[i].AddComponent<TBDragToMove>();
		}
		return toys;
	}

	/// <summary>Sheet 7: the boy's room; the toys go onto the shelf, or the boy's ears.</summary>
	[Level("Sheet07")]
	static void Sheet07()
	{
		Tale01Sheet07 sheet = Sheet<Tale01Sheet07>(6);
		// The last sheet of the ending that sheet 4's picker opens with its first answer.
		sheet.NextSheet = new SCTaleSheetController.Sheet[0];
		sheet.Boy = LateProp(sheet, "Boy", -4, 0, 1, 2.5f);
		sheet.PictureRocket = LateProp(sheet, "PictureRocket", -2, 3.5f, 1.5f, 1);
		sheet.Drawings = LateProp(sheet, "Drawings", 0.5f, 3.5f, 2, 1);
		sheet.Lamp = LateProp(sheet, "Lamp", 6, -0.5f, 1, 2);
		sheet.HorseRocker = LateProp(sheet, "HorseRocker", 4.5f, -3.5f, 2, 1.5f);
		sheet.TeddyBear = LateProp(sheet, "TeddyBear", -2, -1, 1, 1);
		sheet.ears = LateProp(sheet, "ears", -4, 1.6f, 0.8f, 0.4f, false);
		sheet.Shelf = Sprite("Shelf", new Vector3(3, 2, 0), 4, 1.2f);
		sheet.Toys = LateToys(sheet, new[] { "ToyBall", "ToyCar", "ToyDuck" }, new[] { -3f, -1f, 1f }, -3.5f);
		sheet.toysPos = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			sheet.toysPos[i] = Obj("ToyPos" + i, sheet.Shelf.transform).transform;
			sheet.toysPos[i].position = new Vector3(1.8f + 1.2f * i, 2.2f, 0);
		}
	}

	/// <summary>Sheet 8: the street with Mrs. Elvira; the letters E, A, E on the banner, or how she feels.</summary>
	[Level("Sheet08")]
	static void Sheet08()
	{
		Tale01Sheet08 sheet = Sheet<Tale01Sheet08>(7);
		// The first sheet of the ending that sheet 4's picker opens with its second answer.
		sheet.PreviousSheet = SCTaleSheetController.Sheet.Sheet04;
		sheet.DoorCollider = LateProp(sheet, "DoorCollider", -5, 0, 1.2f, 2);
		sheet.Carrito = LateProp(sheet, "Carrito", 3, -3, 2, 1.2f);
		sheet.Banner = LateProp(sheet, "Banner", 0, 3, 5, 1.2f, false);
		sheet.Banner.GetComponent<PlayMakerFSM>().AddTransition("idle", "challenge", "challenge");
		sheet.Banner.GetComponent<PlayMakerFSM>().AddTransition("touched", "challenge", "challenge");
		GameObject[] letters = new GameObject[3];
		string[] names = { "LetterE1", "LetterA", "LetterE2" };
		for (int i = 0; i < 3; i++)
			letters[i] = SheetUnseen(SheetFsm(Sprite(names[i], new Vector3(-1.2f + 1.2f * i, 3, -0.5f), 0.8f, 0.8f)).gameObject);
		sheet.LetterE1 = letters[0];
		sheet.LetterA = letters[1];
		sheet.LetterE2 = letters[2];
		sheet.Rat = SheetUnseen(SheetPicture("Rat", new Vector3(5, -3.5f, 0), 1, null));
		sheet.Rat.AddComponent<Animation>();

		// The chef boy walks off along the street at the narration's second screen.
		GameObject chef = Sprite("ChefBoy", new Vector3(-2, -2, 0), 1, 2);
		sheet.chefBoyFSM = SheetFsm(chef);
		sheet.chefBoyFSM.AddTransition("idle", "startMove", "move");
		sheet.chefBoyFSM.AddAction("move", () => iTween.MoveTo(chef, iTween.Hash("x", 1f, "time", 2f, "easetype", iTween.EaseType.linear)));

		SelectImageEngine engine = Obj("SelectImageEngineBasic").AddComponent<SelectImageEngine>();
		Set(sheet, "selectImageEngineBasic", engine);
		Set(engine, "bgPopup", PrefabSprite("BgQuestion", 12, 7));
		Set(engine, "bgCloseButton", PrefabSprite("ButtonCloseQuestion", 1, 1));
		Set(engine, "textMeshQuestion", PrefabText("TextQuestion").GetComponent<TextMesh>());
		string[] faces = { "FaceSad", "FaceHappy", "FaceAngry" };
		GameObject[] options = new GameObject[faces.Length];
		for (int i = 0; i < options.Length; i++)
		{
			options[i] = Sprite(faces[i], Vector3.zero, 2.5f, 2, null, true);
			options[i].AddComponent<SCFade>();
			options[i].renderer.enabled = options[i].collider.enabled = false;
		}
		Set(engine, "optionsImage", options);
	}

	/// <summary>Sheet 9: the apples go into the happy, sad and quiet baskets, or the blue brick.</summary>
	[Level("Sheet09")]
	static void Sheet09()
	{
		Tale01Sheet09 sheet = Sheet<Tale01Sheet09>(8);
		sheet.DogMsElvira = LateProp(sheet, "DogMsElvira", -5, -1, 1.5f, 1);
		sheet.Balloon = LateProp(sheet, "Balloon", 4, 1, 1, 1.5f);
		GameObject[] bricks = new GameObject[3];
		string[] colours = { "BlueBrick", "RedBrick", "YellowBrick" };
		for (int i = 0; i < 3; i++)
			bricks[i] = SheetUnseen(SheetFsm(Sprite(colours[i], new Vector3(-1 + 1.5f * i, -1, 0), 1, 0.6f)).gameObject);
		sheet.BlueBrick = bricks[0];
		sheet.RedBrick = bricks[1];
		sheet.YellowBrick = bricks[2];

		// Apples before baskets: one dropped on a basket is still the one a new drag picks.
		GameObject[] apples = LateToys(sheet, new[] { "AppleHappy0", "AppleHappy1", "AppleSad0", "AppleQuiq0" }, new[] { -4f, -2.5f, -1f, 0.5f }, 2.5f);
		foreach (GameObject apple in apples) apple.AddComponent<SCFade>();
		sheet.ApplesHappy = new[] { apples[0], apples[1] };
		sheet.ApplesSad = new[] { apples[2] };
		sheet.ApplesQuiq = new[] { apples[3] };
		sheet.BasketHappy = LateBasket("BasketHappy", -4);
		sheet.BasketSad = LateBasket("BasketSad", -0.5f);
		sheet.BasketQuiq = LateBasket("BasketQuiq", 3);
	}

	static GameObject LateBasket(string name, float x)
	{
		return SheetUnseen(Sprite(name, new Vector3(x, -3.5f, -7), 2, 1.2f));
	}

	/// <summary>Sheet 10: bedtime; the toys go into the basket, or the pyjama. Next opens the ending.</summary>
	[Level("Sheet10")]
	static void Sheet10()
	{
		Tale01Sheet10 sheet = Sheet<Tale01Sheet10>(9);
		sheet.Balloon = LateProp(sheet, "Balloon", -5, 3, 1, 1.5f);
		sheet.PictureRocket = LateProp(sheet, "PictureRocket", -2, 3.5f, 1.5f, 1);
		sheet.Drawings = LateProp(sheet, "Drawings", 0.5f, 3.5f, 2, 1);
		sheet.Lamp = LateProp(sheet, "Lamp", 6, -0.5f, 1, 2);
		sheet.TeddyBear = LateProp(sheet, "TeddyBear", -2, -1, 1, 1);
		sheet.HorseRocker = LateProp(sheet, "HorseRocker", -5, -1, 2, 1.5f);
		sheet.PijamaCollider = LateProp(sheet, "PijamaCollider", 2, 0.5f, 1.5f, 1, false);
		sheet.Basket = Sprite("Basket", new Vector3(4, -3.5f, -8), 2.5f, 1.5f);
		sheet.Toys = LateToys(sheet, new[] { "ToyBall", "ToyCar", "ToyDuck" }, new[] { -3f, -1f, 1f }, -3.5f);
	}
}
