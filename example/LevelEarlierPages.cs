// The earlier page scripts (Sheet01Script, Sheet02Script, Sheet04Script, Tale2, Tale3, Tale4): no level
// of the manager names them; these levels hold what each one looks up, as its scene did. Their taps are
// touches: they answer when the player runs as a touch device (--touch).
using System;
using UnityEngine;

public static partial class Levels
{
	/// <summary>A picture with a collider and a sprite whose clips the page plays.</summary>
	static Uni2DSprite EarlySprite(string name, float x, float y, float size = 1)
	{
		Uni2DSprite sprite = Sprite(name, new Vector3(x, y, 0), size, size).AddComponent<Uni2DSprite>();
		sprite.size = new Vector2(size, size);
		return sprite;
	}

	/// <summary>Sprites for the page's fields, in a row, each object named "field" or as after "field:".</summary>
	static void EarlySprites(MonoBehaviour page, float y, params string[] fields)
	{
		for (int i = 0; i < fields.Length; i++)
		{
			string[] parts = fields[i].Split(':');
			Set(page, parts[0], EarlySprite(parts[parts.Length - 1], -7 + 1.4f * i, y));
		}
	}

	/// <summary>Plain objects for the page's GameObject fields, in a row.</summary>
	static void EarlyObjects(MonoBehaviour page, float y, params string[] fields)
	{
		for (int i = 0; i < fields.Length; i++)
		{
			string[] parts = fields[i].Split(':');
			Set(page, parts[0], Sprite(parts[parts.Length - 1], new Vector3(-7 + 1.4f * i, y, 0), 1, 1));
		}
	}

	/// <summary>A challenge's logic: a tap on its button starts it ("touched"), the page's "touch" passes it.</summary>
	static PlayMakerFSM EarlyChallenge(string button, float y, Action started, Action passed)
	{
		PlayMakerFSM fsm = SheetFsm(Sprite(button, new Vector3(7, y, 0), 1, 1));
		fsm.AddAction("touched", started);
		fsm.AddTransition("touched", "touch", "passed");
		fsm.AddAction("passed", passed);
		return fsm;
	}

	/// <summary>An FSM that the page's "touch" takes to the given state.</summary>
	static PlayMakerFSM EarlyEvent(string name, string state)
	{
		PlayMakerFSM fsm = SheetFsm(Obj(name));
		fsm.AddTransition("idle", "touch", state);
		return fsm;
	}

	/// <summary>The butterfly's flight up from its place in the row at the given height, then its idle path.</summary>
	static void EarlyButterflyPaths(float y)
	{
		SheetPath("butterfly", new Vector3(-0.5f, y + 2, 0), new Vector3(1, y + 3, 0), new Vector3(2, y + 2, 0));
		SheetPath("butterflyIdle", new Vector3(2.5f, y + 2.5f, 0), new Vector3(3, y + 2, 0));
	}

	/// <summary>The street of Sheet04Script's and Tale4's pages: its people, houses and tree.</summary>
	static void EarlyStreet(MonoBehaviour page)
	{
		EarlySprites(page, 4, "woman", "manPhone", "manDoor", "blacKid:blackBoy", "blackCat", "door", "nest");
		EarlyObjects(page, 2.5f, "window", "houseGreen", "housePurple");
		Set(page, "tree", EarlySprite("tree", -5, -1, 2));
	}

	static T EarlyPage<T>(GameObject go) where T : MonoBehaviour
	{
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	/// <summary>Sheet01Script's page: the cats, the flies, the buckets and the robot; the bird is the basic challenge.</summary>
	[Level("Page01")]
	static void Page01()
	{
		MainCamera();
		Sheet01Script page = EarlyPage<Sheet01Script>(Obj("Sheet01"));
		page.stateSheet = Sheet01Script.SHEET1_STATE_INTERACTIVE;
		EarlySprites(page, 3, "catMother", "catBlue", "catBlack", "catOrange", "catRed", "catWhite", "catPink", "catYellow", "letter:lettler", "tulipa");
		EarlyObjects(page, 0, "catBlackObj:catBlackWalk", "birdObj:bird", "chefObj:chef", "flyObj_1:fly1", "flyObj_2:fly2", "flyObj_3:fly3", "coverL", "coverR", "rainBow", "garbage");
		Sprite("bucketRight", new Vector3(-3, -3, 0), 1, 1);
		Sprite("bucketLeft", new Vector3(-1, -3, 0), 1, 1);
		Sprite("robot", new Vector3(2, -3, 0), 1, 1);
		SheetPath("fly_idle", new Vector3(-2.6f, 0.3f, 0), new Vector3(-2.8f, 0.6f, 0));
		SheetPath("fly_idle_2", new Vector3(-1.2f, 0.3f, 0), new Vector3(-1.4f, 0.6f, 0));
		SheetPath("fly_idle_3", new Vector3(0.2f, 0.3f, 0), new Vector3(0, 0.6f, 0));
		SheetPath("fly_1", new Vector3(-2, 2, 0), new Vector3(0, 3, 0), new Vector3(-2.8f, 0, 0));
		SheetPath("fly_2", new Vector3(-0.5f, 2.5f, 0), new Vector3(1, 3.5f, 0), new Vector3(-1.4f, 0, 0));
		SheetPath("fly_3", new Vector3(1, 2, 0), new Vector3(2, 3, 0), new Vector3(0, 0, 0));
		SheetPath("rainBow", new Vector3(3.3f, 0.8f, 0), new Vector3(3.8f, 0, 0));
		SheetPath("rainbow_2", new Vector3(4.2f, 1, 0), new Vector3(4.2f, 2, 0));
		page.LogicSurprise = EarlyEvent("LogicSurprise", "found");
		page.LogicBasic = EarlyChallenge("ButtonBasic", 4.5f, () => page.stateSheet = Sheet01Script.SHEET1_STATE_BASIC, () => page.stateSheet = Sheet01Script.SHEET1_STATE_INTERACTIVE);
		page.LogicAdvanced = EarlyChallenge("ButtonAdvanced", -4.5f, () => page.stateSheet = Sheet01Script.SHEET1_STATE_HARD, () => page.stateSheet = Sheet01Script.SHEET1_STATE_INTERACTIVE);
	}

	/// <summary>Sheet02Script's page: the street; the flowers, or the letters A to E on a circle in order.</summary>
	[Level("Page02")]
	static void Page02()
	{
		MainCamera();
		Sheet02Script page = EarlyPage<Sheet02Script>(Obj("Sheet02"));
		page.stateSheet = Sheet02Script.SHEET2_STATE_INTERACTIVE;
		EarlySprites(page, 4, "motherCat", "catBlack", "catBlue", "catOrange", "catPink", "catWhite", "girl", "door", "man", "bird");
		EarlyObjects(page, -4, "waterObj:water", "flowersLampObj:flowersLamp", "catBlackObj:catBlackWalk", "curtain", "butterflyObj:butterfly");
		EarlyButterflyPaths(-4);
		SheetFsm(page.waterObj);
		Sprite("flowers", new Vector3(5, -2, 0), 1, 1);
		page.magazines = new GameObject[0];
		page.letters = new GameObject[5];
		for (int i = 0; i < 5; i++)
			(page.letters[i] = Sprite("letter" + "ABCDE"[i], new Vector3(0, 0, -1), 0.8f, 0.8f)).SetActive(false);
		GameObject area = Sprite("LetterGeneratorArea", Vector3.zero, 1, 1);
		area.transform.localScale = new Vector3(6, 6, 1);
		area.collider.enabled = false;
		page.challengeBasic = EarlyChallenge("ButtonBasic", 2.5f, () => page.stateSheet = Sheet02Script.SHEET2_STATE_BASIC, () => page.stateSheet = Sheet02Script.SHEET2_STATE_INTERACTIVE);
		page.challengeAdvancedSuccess = EarlyChallenge("ButtonAdvanced", 1, () =>
		{
			page.stateSheet = Sheet02Script.SHEET2_STATE_HARD;
			page.OrderLetters();
		}, () =>
		{
			page.ResetLetters();
			page.stateSheet = Sheet02Script.SHEET2_STATE_INTERACTIVE;
		});
		page.challengeAdvancedFailure = EarlyEvent("ChallengeFailure", "failed");
		page.surpriseFound = EarlyEvent("SurpriseFound", "found");
	}

	/// <summary>Sheet04Script's page: the street with the tree; the pear goes to the kid, the orange to the girl.</summary>
	[Level("Page04")]
	static void Page04()
	{
		MainCamera();
		Sheet04Script page = EarlyPage<Sheet04Script>(Obj("Sheet04"));
		EarlyStreet(page);
		page.fruits = EarlyFruits(-6, -1);
		foreach (GameObject fruit in page.fruits) SheetUnseen(fruit);
		page.kid = EarlySprite("kid", 2, -3, 1.5f);
		page.girl = EarlySprite("girl", 5, -3, 1.5f);
		// The children stand in front and behind: the fruits come forward to be dragged.
		page.kid.GetComponent<BoxCollider>().size = page.girl.GetComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 20);
		page.ChallengeSuccess = EarlyChallenge("ButtonHard", -4.5f, () => page.stateSheet = Sheet04Script.SHEET4_STATE_HARD, () => page.stateSheet = Sheet04Script.SHEET4_STATE_SUPERADO);
		page.ChallengeFailed = EarlyEvent("ChallengeFailed", "failed");
		page.audioAnimals = new AudioClip[0];
	}

	/// <summary>The pear, the orange and the apple in the tree, in front of it.</summary>
	static GameObject[] EarlyFruits(float x, float y)
	{
		string[] names = { "fruit_pear", "fruit_orange", "fruit_apple" };
		GameObject[] fruits = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			fruits[i] = EarlySprite(names[i], x + 1.2f * i, y, 0.6f).gameObject;
			fruits[i].transform.position += new Vector3(0, 0, -0.5f);
		}
		return fruits;
	}

	/// <summary>Tale2's page: as Sheet02Script's, with the mailbox's letters; its challenges are on its GUI buttons.</summary>
	[Level("Tale2")]
	static void Tale2Page()
	{
		MainCamera();
		Tale2 page = EarlyPage<Tale2>(Obj("Tale2"));
		EarlySprites(page, 4, "motherCat", "catBlack", "catBlue", "catOrange", "catPink", "catWhite", "girl", "door", "man", "bird", "letter_1:mail1", "letter_2:mail2");
		EarlyObjects(page, -4.5f, "waterObj:water", "flowersLampObj:flowersLamp", "catBlackObj:catBlackWalk", "curtain", "butterflyObj:butterfly");
		EarlyButterflyPaths(-4.5f);
		Sprite("flowers", new Vector3(5, -2, 0), 1, 1);
		page.magazines = new GameObject[0];
		page.letters = new GameObject[5];
		for (int i = 0; i < 5; i++)
			(page.letters[i] = Sprite("letter" + "ABCDE"[i], new Vector3(0, 0, -6), 0.8f, 0.8f)).SetActive(false);
	}

	/// <summary>Tale3's page: the camera follows the cat in; the umbrella mouse, or the pool to shrink by touches.</summary>
	[Level("Tale3")]
	static void Tale3Page()
	{
		Tale3 page = EarlyPage<Tale3>(MainCamera().gameObject);
		Set(page, "cat", EarlySprite("cat", 0, -1));
		EarlySprites(page, 3, "rayAnimation:ray", "mouseUmbrella");
		EarlyObjects(page, 4.5f, "mouseObj:mouse", "mousePoolObj:mousePool", "flowerObj:flower");
		page.poolObj = Sprite("Sprite_pool", new Vector3(3, -3, 0), 1, 1);
		page.poolObj.transform.localScale = new Vector3(2, 1, 1);
		page.reductionPool = 0.5f;
	}

	/// <summary>Tale4's page: as Sheet04Script's; the nest, or the fruits dropped on the children, from its GUI buttons.</summary>
	[Level("Tale4")]
	static void Tale4Page()
	{
		MainCamera();
		Tale4 page = EarlyPage<Tale4>(Obj("Tale4"));
		EarlyStreet(page);
		page.fruits = EarlyFruits(-6, -1);
		page.kid = EarlySprite("child", 2, -3, 1.5f);
		page.girl = EarlySprite("girl", 5, -3, 1.5f);
	}
}
