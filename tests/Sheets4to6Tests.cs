/*
 * Plays sheets four to six and two templates, each opened for five seconds, through
 * SheetFixture.Attempt. Wrong attempts are also checked through the feedback panel. The challenges
 * are ordered taps, drags onto named targets and answers to questions. Sheet04 is also checked for
 * its free play and for which sheet each ending answer opens.
 */
using UnityEngine;
using Xunit;

public class Sheets4to6Tests : SheetFixture
{
	public Sheets4to6Tests()
	{
		// Each Open here lets the sheet run five seconds.
		OpenFor = 5;
	}

	/// <summary>Whether the feedback panel told of a failure.</summary>
	private static bool Failed()
	{
		string line = GameObject.Find("PannelText").GetComponent<TextMesh>().text;
		// Failure means the panel's current line is one of the failure messages at index 0.
		return System.Array.Exists(SCTaleManager.Feedback.MessagesFailedFeedback(0), item => item.Text == line);
	}

	private static string Drag(string piece, string target)
	{
		Vector2 to = Player.Centre(target);
		// Aims the drag at the target's screen centre: a centre of (640, 400) gives "drag piece
		// 640 400".
		return "drag " + piece + " " + to.x + " " + to.y;
	}

	[Fact]
	public void Sheet04TheChildBringsTheFlowerAndTheVowelsGoInOrder()
	{
		Player player = Open("Sheet04", advanced: true);
		// On opening, the child stands at x = 1.
		Assert.Equal(1f, GameObject.Find("child").transform.position.x, 2);
		player.Execute("tap FlowerYellow_0");
		GameObject butterfly = GameObject.Find("butterfly");
		Vector3 start = butterfly.transform.position;
		player.Execute("wait 1");
		Assert.NotEqual(start, butterfly.transform.position);
		player.Execute("wait 15");
		// After the flower is tapped, the butterfly moves at once and is switched off within
		// sixteen seconds.
		Assert.False(butterfly.activeSelf);

		// Skipping vowels fails. Only A, E, I, O, U in order succeeds.
		Assert.Equal("0", Attempt(player, "tap vowel_A", "tap vowel_I"));
		Assert.True(Failed());
		Assert.Equal("1", Attempt(player, "tap vowel_A", "tap vowel_E", "tap vowel_I", "tap vowel_O", "tap vowel_U"));

		player = Open("Sheet04");
		Assert.Equal("1", Attempt(player, "tap 0"));
	}

	[Fact]
	public void Sheet04NextAsksWhichEndingAndEachAnswerOpensItsSheet()
	{
		foreach (string answer in new[] { "0", "1" })
		{
			Player player = Open("Sheet04");
			player.Execute("tap UI_ButtonNextLevel");
			player.Execute("wait 1");
			Assert.Contains("text TextQuestion(Clone): Elige un final.\nBusca a:", player.Show());
			player.Execute("tap " + answer);
			player.Execute("wait 1");
			// Answer "0" opens Sheet05 and answer "1" opens Sheet08.
			Assert.Equal(answer == "0" ? "Sheet05" : "Sheet08", player.Level);
		}
	}

	[Fact]
	public void Sheet05TheMadeleinesGoIntoTheBoxesOfTheirColour()
	{
		Player player = Open("Sheet05", advanced: true);
		player.Execute("tap UI_ButtonChallenge");
		player.Execute("wait 5");
		Transform red = GameObject.Find("madeleineRed0").transform;
		Vector3 place = red.position;
		player.Execute(Drag("madeleineRed0", "BoxBlack"));
		// A drop on the wrong box, or on an empty point, puts the madeleine back where it was.
		Assert.Equal(place, red.position);
		player.Execute("drag madeleineRed0 640 400");
		Assert.Equal(place, red.position);
		player.Execute(Drag("madeleineRed0", "BoxRed"));
		player.Execute(Drag("madeleineOrange0", "BoxOrange"));
		player.Execute("wait 5");
		// Two madeleines in their boxes are not enough: the counter stays 0 until the black one is
		// placed too.
		Assert.Equal("0", GameObject.Find("UI_CounterChallengeText").guiText.text);
		player.Execute(Drag("madeleineBlack0", "BoxBlack"));
		player.Execute("wait 5");
		Assert.Equal("1", GameObject.Find("UI_CounterChallengeText").guiText.text);
		// Success also swaps in the shop's normal madeleine.
		Assert.True(GameObject.Find("Shop/magdalenaNormal") != null);

		player = Open("Sheet05");
		Assert.Equal("0", Attempt(player, "tap 1"));
		Assert.True(Failed());
		Assert.Equal("1", Attempt(player, "tap 0"));
	}

	[Fact]
	public void Sheet06TheBirdsDanceAndTheApplesGoFromSevenDownToZero()
	{
		Player player = Open("Sheet06", advanced: true);
		player.Execute("tap birds_1");
		// Tapping one bird starts the dance animation on birds_0 as well.
		Assert.Equal("AnimationClip_birdsDance", GameObject.Find("birds_0").GetComponent<Uni2DSprite>().spriteAnimation.Name);
		player.Execute("tap dog");
		player.Execute("wait 3.5");
		Assert.Equal("1", GameObject.Find("UI_CounterSurpriseText").guiText.text);

		Assert.Equal("0", Attempt(player, "tap Sprite_appleFace7", "tap Sprite_appleFace5"));
		Assert.True(Failed());
		string[] taps = new string[8];
		// i = 0 gives appleFace7 and i = 7 gives appleFace0, so the apples run from seven down to
		// zero.
		for (int i = 0; i < 8; i++) taps[i] = "tap Sprite_appleFace" + (7 - i);
		Assert.Equal("1", Attempt(player, taps));

		player = Open("Sheet06");
		Assert.Equal("1", Attempt(player, "tap man"));
	}

	[Fact]
	public void TheDefaultTemplatesBasicChallengeIsATouchedObject()
	{
		Player player = Open("TaleTemplateDefault");
		Assert.Equal("1", Attempt(player, "tap ChallengeBasic"));
	}

	[Fact]
	public void TheDragTemplateWantsEachToolOnTheLabelThatNamesIt()
	{
		Player player = Open("TaleTemplateDrag", advanced: true);
		Assert.Equal("Batidor", GameObject.Find("Answer1/Text").GetComponent<TextMesh>().text);
		// Answer1's label reads Batidor, so the RollingPin dropped there is wrong.
		Assert.Equal("0", Attempt(player, Drag("RollingPin", "Answer1"), Drag("Mixer", "Answer0"), Drag("Spatula", "Answer2")));
		Assert.True(Failed());
		// After a failure, a tool goes back to its start at (-3, 2, 0).
		Assert.Equal(new Vector3(-3, 2, 0), GameObject.Find("RollingPin").transform.position);
		Assert.Equal("1", Attempt(player, Drag("RollingPin", "Answer0"), Drag("Mixer", "Answer1"), Drag("Spatula", "Answer2")));
	}

	[Fact]
	public void TheFsmTemplateFindsTheSurpriseAndTheChallengesInItsFsms()
	{
		// The surprise and both advanced challenges of this template are named objects, tapped
		// like those of the other sheets.
		Player player = Open("Tale03SheetTemplate", advanced: true);
		player.Execute("tap Surprise");
		player.Execute("wait 3.5");
		Assert.Equal("1", GameObject.Find("UI_CounterSurpriseText").guiText.text);
		Assert.Equal("0", Attempt(player, "tap ChallengeAdvancedFailure"));
		Assert.True(Failed());
		Assert.Equal("1", Attempt(player, "tap ChallengeAdvancedSuccess"));

		player = Open("Tale03SheetTemplate");
		Assert.Equal("1", Attempt(player, "tap ChallengeBasic"));
	}
}
