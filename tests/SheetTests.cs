/*
 * Plays the tale's sheets through SheetFixture.Open and Attempt, checking the challenge and
 * surprise counters, the feedback panel's line and the avatar. The facts cover moving between
 * sheets, reading modes, the avatar's picture, photo and balloon, and the challenges of sheets one
 * to three. They also cover the side menu and an ending choice built at run time. Feedback is
 * matched against SCTaleManager.Feedback's message lists at index 0.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Mode = SCTaleManager.ReadingMode;

public class SheetTests : SheetFixture
{
	private static string Text(string name)
	{
		return GameObject.Find(name).guiText.text;
	}

	private static string PanelLine()
	{
		return GameObject.Find("PannelText").GetComponent<TextMesh>().text;
	}

	/// <summary>
	/// Reduces feedback items to their texts, so the panel's line can be looked up among them.
	/// </summary>
	private static string[] Lines(FeedbackItem[] items)
	{
		return Array.ConvertAll(items, item => item.Text);
	}

	[Fact]
	public void ASheetIsReadThroughItsSurpriseCountedOnceAndItsChallengeRetriedAfterAFailure()
	{
		Player player = Open("Sheet01");
		Assert.Contains("text DialogUI: Sheet01 Dialog_Narration 1", player.Show());
		player.Execute("wait 4");

		player.Execute("tap Surprise");
		player.Execute("wait 3.5");
		// A tapped surprise counts once after 3.5 s.
		Assert.Equal("1", Text("UI_CounterSurpriseText"));

		Attempt(player, "tap 1");
		Assert.Contains(PanelLine(), Lines(SCTaleManager.Feedback.MessagesFailedFeedback(0)));
		// A failed challenge leaves the counter at 0 and can be tried again.
		Assert.Equal("0", Text("UI_CounterChallengeText"));
		Attempt(player, "tap 0");
		Assert.Contains(PanelLine(), Lines(SCTaleManager.Feedback.MessagesSuccessFeedback(0)));
		Assert.Equal("1", Text("UI_CounterChallengeText"));

		player.Execute("tap UI_ButtonNextLevel");
		Assert.Equal("Sheet02", player.Level);
		player.Execute("wait 5");
		player.Execute("tap UI_ButtonPreviousLevel");
		Assert.Equal("Sheet01", player.Level);
		// After going to Sheet02 and back, the challenge already won still counts 1.
		Assert.Equal("1", Text("UI_CounterChallengeText"));
		player.Execute("wait 4");
		player.Execute("tap Surprise");
		player.Execute("wait 3.5");
		// Tapping the surprise again on the revisit does not raise its counter.
		Assert.Equal("1", Text("UI_CounterSurpriseText"));
		player.Execute("tap UI_ButtonPreviousLevel");
		// Previous on the first sheet leads back to the read menu.
		Assert.Equal("ReadMenu", player.Level);
	}

	[Fact]
	public void WithoutNarrationTheVoiceIsSkippedAndWithoutInteractionNothingIsOffered()
	{
		Player player = Open("Sheet01", mode: Mode.NarrationOff);
		player.Execute("wait 3");
		// Without narration, the voice is silent yet the dialog's first line still shows.
		Assert.False(DialogUI.dui.audio.isPlaying);
		Assert.Equal("Sheet01 Dialog_Narration 1", DialogUI.dui.guiText.text);
		// A tap on the screen moves the dialog to its next line.
		player.Execute("tap 640 400");
		Assert.Equal("Sheet01 Dialog_Narration 2", DialogUI.dui.guiText.text);

		player = Open("Sheet01", mode: Mode.NarrationOnWithoutInteraction);
		Assert.True(DialogUI.dui.audio.isPlaying);
		player.Execute("wait 4");
		player.Execute("tap Surprise");
		player.Execute("wait 3.5");
		// Without interaction, the surprise is not counted.
		Assert.Equal("0", Text("UI_CounterSurpriseText"));
		// The challenge avatar stays fully transparent, so no challenge is offered.
		Assert.Equal(0f, GameObject.Find("UI_ButtonChallenge").renderer.material.color.a);
	}

	[Fact]
	public void TheAvatarShowsTheChosenPictureOrThePhotoAndItsBalloonReminds()
	{
		Boot();
		SCTaleManager.Instance.SetAvatarGender(SCTaleManager.Gender.Male);
		Player player = Open("Sheet01");
		player.Execute("wait 4");
		GameObject avatar = GameObject.Find("UI_ButtonChallenge");
		// The male avatar shows the texture Avatar02, at full alpha.
		Assert.Equal("Avatar02", avatar.renderer.material.mainTexture.name);
		Assert.Equal(1f, avatar.renderer.material.color.a);
		Renderer balloon = GameObject.Find("UI_BgBalloonChallenge/Text").renderer;
		player.Execute("wait 10");
		// The balloon's text shows after about fourteen seconds on the sheet and hides four
		// seconds later.
		Assert.True(balloon.enabled);
		Assert.Contains("text Text: ¿Te atreves con un reto?", player.Show());
		player.Execute("wait 4");
		Assert.False(balloon.enabled);

		// An 8 by 6 PNG at the custom avatar path, together with CustomAvatarPhoto, makes the
		// sheet show that photo instead of the avatar button.
		File.WriteAllBytes(SCTaleManager.Instance.GetFilePath("customAvatar.png"), new Texture2D(8, 6).EncodeToPNG());
		SCTaleManager.Instance.CustomAvatarPhoto = true;
		player = Open("Sheet01");
		player.Execute("wait 4");
		Renderer photo = GameObject.Find("UI_CustomAvatar").renderer;
		Assert.Equal(8, photo.material.mainTexture.width);
		Assert.Equal(1f, photo.material.color.a);
		Assert.False(GameObject.Find("UI_ButtonChallenge").renderer.enabled);
	}

	[Fact]
	public void Sheet01AdvancedWantsThePaintingsFromLargestToSmallest()
	{
		Player player = Open("Sheet01", advanced: true);
		player.Execute("wait 4");
		Assert.Equal("0", Attempt(player, "tap PaintingLarge", "tap PaintingSmall"));
		// A wrong or incomplete order fails. Only large, middle, then small succeeds.
		Assert.Equal("1", Attempt(player, "tap PaintingLarge", "tap PaintingMiddle", "tap PaintingSmall"));
	}

	[Fact]
	public void Sheet02TheBoyWalksAsTheCameraPansAndTheDogOrTheCountIsTheChallenge()
	{
		Player player = Open("Sheet02");
		Transform boy = GameObject.Find("BoyMain").transform;
		float x = boy.position.x, lowest = 1;
		// Forty-five steps of 0.1 s follow the camera for 4.5 s. lowest starts at 1 and keeps the
		// least y seen.
		for (int i = 0; i < 45; i++)
		{
			player.Execute("wait 0.1");
			lowest = Mathf.Min(lowest, Camera.main.transform.position.y);
		}
		Assert.True(boy.position.x > x);
		// The camera dips to y = -2 and ends back at y = 1 while the boy walks right.
		Assert.Equal(-2f, lowest, 2);
		Assert.Equal(1f, Camera.main.transform.position.y, 2);
		// The Dog tapped in free play does not answer the challenge opened after it.
		player.Execute("tap Dog");
		player.Execute("wait 1.5");
		Assert.Equal("0", Attempt(player, "tap Chef"));
		Assert.Equal("1", Attempt(player, "tap Dog"));

		player = Open("Sheet02", advanced: true);
		player.Execute("wait 5");
		// In the advanced mode the challenge is a question whose right answer is "0".
		Assert.Equal("0", Attempt(player, "tap 1"));
		Assert.Equal("1", Attempt(player, "tap 0"));
	}

	[Fact]
	public void Sheet03TheGirlOrHowManyBallsIsTheChallenge()
	{
		Player player = Open("Sheet03");
		player.Execute("wait 4");
		Assert.Equal("0", Attempt(player, "tap Monkey"));
		Assert.Equal("1", Attempt(player, "tap Girl"));

		player = Open("Sheet03", advanced: true);
		player.Execute("wait 4");
		// The question is read after one second, so the wrong answer "1" is tapped by hand and its
		// result checked after five.
		player.Execute("tap UI_ButtonChallenge");
		player.Execute("wait 1");
		Assert.Contains("text TextQuestion(Clone): ¿Cuántas pelotas hay en el dibujo?", player.Show());
		player.Execute("tap 1");
		player.Execute("wait 5");
		Assert.Equal("0", Text("UI_CounterChallengeText"));
		Assert.Equal("1", Attempt(player, "tap 0"));
	}

	[Fact]
	public void TheSideMenuTabOpensItAndHomeLoadsTheHomeMenu()
	{
		Player player = Open("Sheet01");
		GUITexture home = GameObject.Find("UI_SideMenu/ButtonHome").guiTexture;
		// Before the tab is tapped, ButtonHome lies right of x = 1280, off the screen.
		Assert.True(home.pixelInset.x > 1280);
		player.Execute("tap ButtonTabL");
		player.Execute("wait 1");
		Assert.Equal(1110f, home.pixelInset.x);
		player.Execute("tap ButtonHome");
		Assert.Equal("HomeMenu", player.Level);
	}

	[Fact]
	public void AnEndingChoiceLoadsItsSheetOnATap()
	{
		Player player = Open("Sheet04");
		// The ending choice is built at run time: a sprite carrying SCLoadEnding, pointed at the
		// sheet's logic and at Sheet08.
		SCLoadEnding choice = Levels.Sprite("EndingChoice", new Vector3(0, -3, -5), 2, 1).AddComponent<SCLoadEnding>();
		choice.sheetLogic = GameObject.Find("SheetLogic");
		choice.levelToLoad = SCTaleSheetController.Sheet.Sheet08;

		player.Execute("tap EndingChoice");

		Assert.Equal("Sheet08", player.Level);
	}
}
