// Sheets 4 to 6 and the sheet templates (levels no descriptor names: a new sheet starts from one).
using UnityEngine;

public static partial class Levels
{
	/// <summary>A sprite with its frame animation and clips (four frames each), the first clip current.</summary>
	static Uni2DSprite Animated(string name, Vector3 position, float width, float height, params string[] clips)
	{
		Uni2DSprite sprite = Sprite(name, position, width, height).AddComponent<Uni2DSprite>();
		sprite.size = new Vector2(width, height);
		foreach (string clip in clips) sprite.spriteAnimation.AddClip(clip, 4);
		return sprite;
	}

	/// <summary>The page's own script, on its object with an audio source.</summary>
	static T Page<T>() where T : MonoBehaviour
	{
		GameObject go = Obj("Page");
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	/// <summary>The sheet's surprise FSM as the named object of the page, which the page's "touch" finds: a tap alone does not.</summary>
	static PlayMakerFSM Surprise(SCTaleSheetController sheet, string name, Vector3 position)
	{
		sheet.SurpriseFSM.AnswersTap = false;
		sheet.SurpriseFSM.name = name;
		sheet.SurpriseFSM.transform.position = position;
		sheet.SurpriseFSM.AddTransition("idle", "touch", "touched");
		return sheet.SurpriseFSM;
	}

	/// <summary>A question with picture answers, the first one right (the engine names them 0, 1...).</summary>
	static SelectImageEngine SheetImageEngine(string name, bool closable, params string[] images)
	{
		SelectImageEngine engine = Obj(name).AddComponent<SelectImageEngine>();
		Set(engine, "bgPopup", PrefabSprite("BgQuestion", 12, 7));
		if (closable) Set(engine, "bgCloseButton", PrefabSprite("ButtonCloseQuestion", 1, 1));
		Set(engine, "textMeshQuestion", PrefabText("TextQuestion").GetComponent<TextMesh>());
		GameObject[] options = new GameObject[images.Length];
		for (int i = 0; i < options.Length; i++)
		{
			options[i] = Sprite(images[i], Vector3.zero, 2.5f, 2, null, true);
			options[i].AddComponent<SCFade>();
			options[i].renderer.enabled = options[i].collider.enabled = false;
		}
		Set(engine, "optionsImage", options);
		return engine;
	}

	static void SheetPath(string name, params Vector3[] nodes)
	{
		iTweenPath path = Obj("Path " + name).AddComponent<iTweenPath>();
		path.pathName = name;
		path.nodes.AddRange(nodes);
	}

	/// <summary>
	/// Sheet 4: the child walks to the door with a flower; cats, flowers with a bird, butterflies and a bee;
	/// the vowels in order or the image question; Next asks which ending, the old woman's (sheet 5) or
	/// the dog's (sheet 8).
	/// </summary>
	[Level("Sheet04")]
	static void Sheet04()
	{
		Tale01Sheet04Controller sheet = Sheet<Tale01Sheet04Controller>(3);
		sheet.NextSheet = new[] { SCTaleSheetController.Sheet.Sheet05, SCTaleSheetController.Sheet.Sheet08 };
		Set(sheet, "selectImageEngine", SheetImageEngine("SelectImageEngine", true, "ImageRight", "ImageWrong1", "ImageWrong2"));
		SheetImageEngine("selectEnding", false, "EndingOldWoman", "EndingDog");

		Tale01Sheet04 page = sheet.Script = Page<Tale01Sheet04>();
		page.catAudio = Sound("sounds/fx_cat");
		page.bellAudio = Sound("sounds/fx_bell");
		page.butterflyAudio = Sound("sounds/fx_butterfly");
		page.SurpriseNumberTwo = Surprise(sheet, "numberTwo", new Vector3(5, 3, 0));
		page.child = Animated("child", new Vector3(-7, -2, 0), 1, 2, "AnimationClip_childWalk", "AnimationClip_childBell0", "AnimationClip_childGive0", "AnimationClip_childIdle");
		page.chilObj = page.child.gameObject;
		page.girl = Animated("girl", new Vector3(3, -2, 0.5f), 1, 2, "AnimationClip_girldIdle", "AnimationClip_girldIdleFlower");
		page.girlObj = page.girl.gameObject;
		page.door = Animated("door", new Vector3(3, -1.5f, 1), 1.4f, 3, "AnimationClip_doorOpen");
		page.catBigObj = Sprite("bigCat", new Vector3(6, -3.3f, 0), 1.2f, 0.8f);
		page.catSmallObj = Sprite("smallCat", new Vector3(7, -3.5f, 0), 0.8f, 0.5f);
		string[] flowers = { "FlowerPink", "FlowerYellow_0", "FlowerYellow_1", "redFlower0", "redFlower1", "redFlower2", "redFlower3" };
		for (int i = 0; i < flowers.Length; i++)
			Sprite(flowers[i], new Vector3(-4 + 1.2f * i, -4.5f, 0), 0.6f, 0.6f);
		page.birdObj = Sprite("bird", new Vector3(-4, -3.5f, 0), 0.6f, 0.4f);
		page.birdObj.AddComponent<AudioSource>();
		page.butterflyObj = Sprite("butterfly", new Vector3(-3, -4, 0), 0.4f, 0.4f);
		page.butterfly2Obj = Sprite("butterfly_2", new Vector3(-1.8f, -4, 0), 0.5f, 0.5f);
		page.butterfly3Obj = Sprite("butterfly_3", new Vector3(-4, -4, 0), 0.5f, 0.5f);
		page.beeObj = Sprite("bee_0", new Vector3(3, -4, 0), 0.3f, 0.3f);
		page.beeObj.AddComponent<AudioSource>();
		SheetPath("buttlefly", new Vector3(-3, -2, 0), new Vector3(-1, 0, 0), new Vector3(1, -1, 0));
		SheetPath("buttlefly_1", new Vector3(-2, -1, 0), new Vector3(0, 1, 0), new Vector3(-4, 2, 0));
		SheetPath("buttlefly_2", new Vector3(-4, -1, 0), new Vector3(-6, 1, 0), new Vector3(-2, 3, 0));
		SheetPath("bee", new Vector3(3, -3, 0), new Vector3(4.5f, -2, 0), new Vector3(5, -4, 0));

		GameObject area = Obj("VowelGeneratorArea");
		area.transform.position = new Vector3(0, 1.5f, 0);
		area.transform.localScale = new Vector3(4, 4, 1);
		area.AddComponent<BoxCollider>();
		GameObject[] vowels = new GameObject[5];
		for (int i = 0; i < 5; i++)
			vowels[i] = Sprite("vowel_" + "AEIOU"[i], new Vector3(-2 + i, 1.5f, -1), 0.8f, 0.8f);
		page.vowelA = vowels[0];
		page.vowelE = vowels[1];
		page.vowelI = vowels[2];
		page.vowelO = vowels[3];
		page.vowelU = vowels[4];
	}

	/// <summary>Sheet 5: the bakery; the madeleines dragged into the boxes of their colour, or the image question.</summary>
	[Level("Sheet05")]
	static void Sheet05()
	{
		Tale01Sheet05Controller sheet = Sheet<Tale01Sheet05Controller>(4);
		Set(sheet, "selectImageEngine", SheetImageEngine("SelectImageEngine", true, "ImageRight", "ImageWrong1", "ImageWrong2"));

		Tale01Sheet05 page = sheet.Script = Page<Tale01Sheet05>();
		page.Surprise = Surprise(sheet, "Sprite_ElementBG_4", new Vector3(6, 3.5f, 0));
		page.child = Animated("child", new Vector3(-9, -2, 0), 1, 2.5f, "AnimationClip_childWalk", "AnimationClip_childTake0", "AnimationClip_childBlink", "AnimationClip_childIdle");
		page.childGO = page.child.gameObject;
		page.chef = Animated("chef", new Vector3(5, -1, 1), 1.5f, 3, "AnimationClip_chef", "AnimationClip_chefEye1");
		page.chefGO = page.chef.gameObject;
		page.dove = Animated("dove", new Vector3(-6, 4, 0), 0.6f, 0.4f, "AnimationClip_doveIdle", "AnimationClip_dove");
		page.doveGO = page.dove.gameObject;
		page.smoke = Animated("smoke", new Vector3(-3, 4, 0), 1, 1.5f, "AnimationClip_smokeIdle", "AnimationClip_smoke");
		page.smokeGO = page.smoke.gameObject;
		page.sign = Animated("sign", new Vector3(0, 4, 0), 2, 0.8f, "AnimationClip_cartelNormal", "AnimationClip_signLight", "AnimationClip_signMedeleine");
		page.sign.gameObject.AddComponent<AudioSource>();

		// The boxes rise into view for the challenge, in front of the madeleines dropped in them.
		page.boxRed = Sprite("BoxRed", new Vector3(-5, -5, -1), 1.8f, 1.2f);
		page.boxOrange = Sprite("BoxOrange", new Vector3(-2.5f, -5, -1), 1.8f, 1.2f);
		page.boxBlack = Sprite("BoxBlack", new Vector3(0, -5, -1), 1.8f, 1.2f);
		// The tray's madeleines are drawn at the scale of the tray; their copies go to the shop.
		Transform shop = Obj("Shop").transform;
		page.magdalenaNormal = Obj("magdalenaNormal", shop);
		page.magdalenaNormal.transform.localScale = new Vector3(0.07f, 0.07f, 1);
		string[] colours = { "Red", "Orange", "Black" };
		GameObject[][] madeleines = new GameObject[3][];
		for (int i = 0; i < 3; i++)
		{
			GameObject madeleine = Sprite("madeleine" + colours[i], new Vector3(1.5f + 1.2f * i, 0.5f, -0.5f), 0.8f, 0.6f, page.magdalenaNormal.transform);
			madeleine.transform.localScale = new Vector3(1 / 0.07f, 1 / 0.07f, 1);
			madeleine.AddComponent<TBDragToMove>().enabled = false;
			madeleines[i] = new[] { madeleine };
		}
		page.madelainRedArray = madeleines[0];
		page.madelainOrangeArray = madeleines[1];
		page.madelainBlackArray = madeleines[2];
		page.madeleineRed = Blank("madeleineRed");
		page.madeleineOrange = Blank("madeleineOrange");
		page.madeleineBlack = Blank("madeleineBlack");
	}

	/// <summary>Sheet 6: the child goes up to the old woman; birds, the dog; the man, or the apples from 7 to 0.</summary>
	[Level("Sheet06")]
	static void Sheet06()
	{
		Tale01Sheet06Controller sheet = Sheet<Tale01Sheet06Controller>(5);
		Tale01Sheet06 page = sheet.Script = Page<Tale01Sheet06>();
		page.BirdsAudio = Sound("sounds/fx_birds");
		page.Surprise = Surprise(sheet, "dog", new Vector3(-2, -3.5f, 0));
		page.dog = page.Surprise.gameObject.AddComponent<Uni2DSprite>();
		page.dog.spriteAnimation.AddClip("AnimationClip_dog", 4);
		page.dog.spriteAnimation.AddClip("AnimationClip_dogBlink", 4);
		page.dogObj = page.dog.gameObject;
		page.child = Animated("child", new Vector3(-7, -2, 0), 1, 2.5f, "child6Walk", "child6Stop", "AnimationClip6_childHand");
		page.childObj = page.child.gameObject;
		page.oldWoman = Animated("oldWoman", new Vector3(0, -2, 0.5f), 1.2f, 2.5f, "AnimationClip_oldWomanIdle", "AnimationClip_oldWoman");
		page.oldWomanObj = page.oldWoman.gameObject;
		page.childIce = Animated("childIce", new Vector3(-4, -2.5f, 0.5f), 1, 2, "AnimationClip_childIce", "AnimationClip_childIceBlink");
		page.chilIceObj = page.childIce.gameObject;
		page.man = Animated("man", new Vector3(2.5f, -1.5f, 0.5f), 1.2f, 3, "AnimationClip_quiq", "AnimationClip_quiq_blink");
		page.manObj = page.man.gameObject;
		page.bird = Animated("birds_0", new Vector3(-5, 3.5f, 0), 1, 0.5f, "AnimationClip_birds", "AnimationClip_birdBlink", "AnimationClip_birdsDance");
		page.birdObj = page.bird.gameObject;
		Sprite("birds_1", new Vector3(-3.8f, 3.5f, 0), 0.8f, 0.5f);

		// The apple tree: each apple shows its number, or its face once tapped.
		Uni2DSprite[] apples = new Uni2DSprite[8];
		for (int i = 0; i < 8; i++)
			apples[i] = Animated("Sprite_appleFace" + i, new Vector3(1 + (i % 4) * 1.1f, 1.5f + (i / 4) * 1.2f, 0), 0.8f, 0.8f, "AnimationClip_AppleNumber" + i, "AnimationClip_appleFace" + i);
		page.apple0 = apples[0];
		page.apple1 = apples[1];
		page.apple2 = apples[2];
		page.apple3 = apples[3];
		page.apple4 = apples[4];
		page.apple5 = apples[5];
		page.apple6 = apples[6];
		page.apple7 = apples[7];
	}

	/// <summary>The default template: the basic challenge is an object whose FSM a tap touches.</summary>
	[Level("TaleTemplateDefault")]
	static void TemplateDefault()
	{
		TaleTemplateDefault sheet = Sheet<TaleTemplateDefault>(0, 1);
		sheet.ChallengeBasicFSM = SheetFsm(Sprite("ChallengeBasic", new Vector3(2, -1, 0), 1.5f, 1.5f));
		sheet.ChallengeAdvancedSuccessPosition = Obj("ChallengeAdvancedSuccessPosition");
	}

	/// <summary>
	/// The drag template: the kitchen tools start on their spots and are dragged onto the labels that
	/// name them (in another order); the basic challenge is an object a tap touches.
	/// </summary>
	[Level("TaleTemplateDrag")]
	static void TemplateDrag()
	{
		TaleTemplateDrag sheet = Sheet<TaleTemplateDrag>(0, 1);
		sheet.ChallengeBasicFSM = SheetFsm(Sprite("ChallengeBasic", new Vector3(5, 3, 0), 1.5f, 1.5f));
		sheet.ChallengeAdvancedSuccessPosition = Obj("ChallengeAdvancedSuccessPosition");
		string[] tools = { "RollingPin", "Mixer", "Spatula" };
		float[] answerX = { 3, -3, 0 };
		sheet.ChallengeAdvancedObjects = new GameObject[3];
		sheet.ChallengeAdvancedQuestions = new GameObject[3];
		sheet.ChallengeAdvancedAnswers = new GameObject[3];
		sheet.ChallengeAdvancedTextObjects = new TextMesh[3];
		for (int i = 0; i < 3; i++)
		{
			sheet.ChallengeAdvancedQuestions[i] = Sprite("Spot" + i, new Vector3(-3 + 3 * i, 2, 0.5f), 1.6f, 1.6f);
			sheet.ChallengeAdvancedObjects[i] = Sprite(tools[i], new Vector3(-3 + 3 * i, 2, 0), 1.4f, 0.5f);
			sheet.ChallengeAdvancedObjects[i].AddComponent<TBDragToMove>();
			GameObject answer = sheet.ChallengeAdvancedAnswers[i] = Sprite("Answer" + i, new Vector3(answerX[i], -2, 0), 2.4f, 2);
			sheet.ChallengeAdvancedTextObjects[i] = WorldText("Text", new Vector3(answerX[i] - 1, -2.6f, -0.1f), answer.transform);
			foreach (GameObject go in new[] { sheet.ChallengeAdvancedQuestions[i], sheet.ChallengeAdvancedObjects[i], answer })
				go.AddComponent<SCFade>();
		}
	}

	/// <summary>The FSM template: the surprise and the challenges are FSMs (here touched by a tap).</summary>
	[Level("Tale03SheetTemplate")]
	static void Tale03Template()
	{
		Tale03SheetTemplate sheet = Sheet<Tale03SheetTemplate>(0, 1);
		sheet.SurpriseFound = sheet.SurpriseFSM;
		sheet.ChallengeBasic = SheetFsm(Sprite("ChallengeBasic", new Vector3(-2, 1, 0), 1.5f, 1.5f));
		sheet.ChallengeAdvancedSuccess = SheetFsm(Sprite("ChallengeAdvancedSuccess", new Vector3(0, 1, 0), 1.5f, 1.5f));
		sheet.ChallengeAdvancedFailure = SheetFsm(Sprite("ChallengeAdvancedFailure", new Vector3(2, 1, 0), 1.5f, 1.5f));
	}
}
