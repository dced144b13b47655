/*
 * Drives the menus through a booted Player with text commands such as tap, wait and open, then
 * checks the level reached, the texts Show lists and the settings stored. The theory maps a
 * starting level and a button to the level that button loads. The facts follow longer paths:
 * continuing reading, the age and language popups, the parental gate before sharing, the intro,
 * the settings and the reading-mode screens. Choices are checked on SCTaleManager.Instance and in
 * PlayerPrefs, and some again after a second Boot to show they outlive a restart.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenusTests : Fixture
{
	/// <summary>The player at a level, opened by name.</summary>
	private Player Open(string level)
	{
		// Asserting the level here makes a failed open fail at once rather than later, at a tap
		// that would land on the wrong level.
		Player player = Boot();
		player.Execute("open " + level);
		Assert.Equal(level, player.Level);
		return player;
	}

	[Theory]
	[InlineData("HomeMenu", "ButtonReadStart", "IntroSettings")]
	[InlineData("HomeMenu", "ButtonReadContinue", "IntroSettings")]
	[InlineData("HomeMenu", "ButtonReadSelect", "ReadMenu")]
	[InlineData("HomeMenu", "ButtonPlay", "GameMenu")]
	[InlineData("HomeMenu", "ButtonBeTheStar", "SetAvatarMenu")]
	[InlineData("HomeMenu", "ButtonInfo", "ChooseInfo")]
	[InlineData("HomeMenu", "ButtonGallery", "Gallery")]
	[InlineData("ChooseInfo", "BtnForParents", "ForParents")]
	[InlineData("ChooseInfo", "BtnInstructions", "Instructions")]
	[InlineData("ChooseInfo", "BtnCredits", "Info")]
	[InlineData("PlayMenu", "BtnDressLearn", "PlayDressMenu")]
	[InlineData("PlayMenu", "BtnPaintSmile", "PlayDrawMenu")]
	[InlineData("PlayMenu", "BtnMemoryLearn", "PlayMemory")]
	[InlineData("ReadMenu", "BtnBack", "HomeMenu")]
	public void EachButtonOpensItsLevel(string from, string button, string level)
	{
		// The other tests treat the booted level as the home menu, so HomeMenu rows use Boot as is
		// and every other start goes through Open.
		Player player = from == "HomeMenu" ? Boot() : Open(from);

		player.Execute("tap " + button);

		Assert.Equal(level, player.Level);
	}

	[Fact]
	public void ThePlayMenuShowsItsLabels()
	{
		Assert.Contains("text TextDressLearn: Dress & Learn", Open("PlayMenu").Show());
	}

	[Fact]
	public void ContinueOpensTheLastSheetReadAndExitQuits()
	{
		Player player = Boot();
		player.Execute("tap ButtonReadSelect");
		player.Execute("tap Sheet01");
		// The five-second wait lets Sheet01 run before UI_ButtonNextLevel is tapped, so the last
		// sheet reached is Sheet02.
		player.Execute("wait 5");
		player.Execute("tap UI_ButtonNextLevel");
		// ButtonHome sits in the side menu, which the tab slides in over about a second
		// (SheetTests checks its x moving to 1110). Hence the wait before tapping it.
		player.Execute("tap ButtonTabL");
		player.Execute("wait 1");
		player.Execute("tap ButtonHome");
		Assert.Equal("HomeMenu", player.Level);

		player.Execute("tap ButtonReadContinue");
		// Continue resumes at Sheet02, the last sheet opened, not at Sheet01 where reading began.
		Assert.Equal("Sheet02", player.Level);

		player = Boot();
		// On a fresh boot the test expects Execute to report false for the exit tap.
		Assert.False(player.Execute("tap ButtonExit"));
	}

	[Fact]
	public void AgeAndLanguagePopupsStoreTheChoiceMoveTheTicksAndRelocalize()
	{
		Player player = Boot();
		SCTaleManager manager = SCTaleManager.Instance;

		player.Execute("tap ButtonAge");
		// With the age popup open, this tap must not leave the home menu. Elsewhere ButtonSettings
		// does open another level.
		player.Execute("tap ButtonSettings");
		Assert.Equal("HomeMenu", player.Level);
		player.Execute("tap ItemAgeBig");
		Assert.Equal(SCTaleManager.DifficultyLevel.Advanced, manager.Difficulty);
		// The tick is moved onto the centre of the item chosen.
		Assert.Equal(Centre("ItemAgeBig"), Centre("TickSelectorAge"));
		player.Execute("tap ButtonClosePopup");

		player.Execute("tap ButtonLanguage");
		player.Execute("wait 1");
		player.Execute("tap ItemEnglish");
		Assert.Equal(SCTaleManager.Language.English, manager.GetLanguage());
		// The language is stored as the integer of the enum under LANGUAGE.
		Assert.Equal((int)SCTaleManager.Language.English, PlayerPrefs.GetInt("LANGUAGE"));
		// Only y is compared for the language tick: it is checked to line up with the chosen row.
		Assert.Equal(Centre("ItemEnglish").y, Centre("TickSelectorLanguage").y);
		// The popup's texts switch to English at once, without reloading the level.
		Assert.Contains("text TextSettings: Settings", player.Show());
		player.Execute("tap ButtonClosePopup");
		player.Execute("wait 1");
		// After close and a one-second wait, the language items are no longer shown.
		Assert.DoesNotContain("button ItemEnglish", player.Show());

		player = Boot();
		// After a restart, the Advanced choice made above reads back as 1 under DIFFICULTY, and
		// the title comes up in English.
		Assert.Equal(1, PlayerPrefs.GetInt("DIFFICULTY"));
		Assert.Contains("text TextTitle: The Return Home", player.Show());
	}

	private static Vector2 Centre(string name)
	{
		return Player.Centre(name);
	}

	[Fact]
	public void SharingOpensItsAddressOnlyAfterTheGateAndAFailureOrCloseDropsIt()
	{
		Player player = Boot();

		// Answer "1" is wrong, so the gate hides, nothing opens and the menu stays put.
		player.Execute("tap ButtonShareEmail");
		Answer(player, "1");
		Assert.Equal("HomeMenu", player.Level);
		player.Execute("tap ButtonShareEmail");
		player.Execute("wait 1");
		// Closing the gate without an answer opens nothing either. Both paths are covered by the
		// empty check below.
		player.Execute("tap ButtonCloseParental(Clone)");
		player.Execute("wait 1");
		Assert.Empty(Host.OpenedUrls);

		player.Execute("tap ButtonShareReview");
		Answer(player, "0");
		// Only the right answer "0" lets the share button open its address, recorded in
		// Host.OpenedUrls.
		Assert.Equal(new[] { "itms-apps://itunes.apple.com/app/id000000000" }, Host.OpenedUrls);

		player.Execute("tap ButtonShareEmail");
		Answer(player, "0");
		// The email address comes second, at index 1, after the review address from the earlier
		// share.
		Assert.Equal(2, Host.OpenedUrls.Count);
		Assert.StartsWith("mailto:?body=Me%20he%20acordado", Host.OpenedUrls[1]);
	}

	/// <summary>Taps an answer of the gate once it shows (answer "0" is the sum), then lets it hide.</summary>
	internal static void Answer(Player player, string answer)
	{
		// The first wait lets the gate appear before the tap. The second lets it hide, which the
		// child count of popup_parental confirms.
		player.Execute("wait 1.5");
		player.Execute("tap " + answer);
		player.Execute("wait 1.5");
		Assert.Equal(0, GameObject.Find("popup_parental").transform.childCount);
	}

	[Fact]
	public void TheGalleryButtonFadesInAndOutOnItsFadeEvents()
	{
		Boot();
		// Listeners are attached after Boot, so only fades that complete from then on are
		// recorded.
		SCFade fade = GameObject.Find("ButtonGalleryOn").GetComponent<SCFade>();
		List<string> events = new List<string>();
		fade.addEventListener(SCFade.COMPLETE_FADE_IN, () => events.Add("in"));
		fade.addEventListener(SCFade.COMPLETE_FADE_OUT, () => events.Add("out"));

		Wait(6f);

		// Over six seconds the button completes exactly three fades, alternating and starting with
		// a fade in.
		Assert.Equal(new[] { "in", "out", "in" }, events);
	}

	[Fact]
	public void IntroSettingsStoreAgeAndLanguageAndNextOpensTheFirstSheet()
	{
		Player player = Boot();
		player.Execute("tap ButtonReadStart");

		player.Execute("tap ItemAgeBig");
		// Choosing French stores it and relocalizes the intro's own texts at once, as the French
		// age label shows.
		player.Execute("tap ItemFrench");

		Assert.Equal(SCTaleManager.DifficultyLevel.Advanced, SCTaleManager.Instance.Difficulty);
		Assert.Equal((int)SCTaleManager.Language.French, PlayerPrefs.GetInt("LANGUAGE"));
		Assert.Equal(Centre("ItemAgeBig"), Centre("TickSelectorAge"));
		Assert.Contains("text TextAgeBig: 6 et 8 ans", player.Show());
		player.Execute("tap BtnNext");
		Assert.Equal("Sheet01", player.Level);
	}

	[Fact]
	public void TheBeginningPlaysTheClipOfTheLanguageAndBringsTheMusicBackAtTheFirstSheet()
	{
		Player player = Boot();
		// The language is set before ButtonReadStart so that the Beginning picks its clip by that
		// language: French gives beginning_fr.
		SCTaleManager.Instance.SetLanguage(SCTaleManager.Language.French);
		AudioSource music = GameObject.Find("UI_TaleMusic").GetComponent<AudioSource>();

		player.Execute("tap ButtonReadStart");

		AudioSource clip = GameObject.Find("Beginning").GetComponent<AudioSource>();
		Assert.Equal("beginning_fr", clip.clip.name);
		Assert.True(clip.isPlaying);
		// The tale music is silenced while the Beginning's clip plays.
		Assert.Equal(0f, music.volume);
		Assert.Contains("text TxtBeginButton: Histoire commence", player.Show());

		player.Execute("tap BtnNext");
		Assert.Equal("Sheet01", player.Level);
		Assert.Equal(SCTaleManager.MusicMode.MusicOn, SCTaleManager.Instance.Music);
		// On Sheet01 the music is back on, at the volume SLTaleMusic sets for sheets.
		Assert.Equal(music.GetComponent<SLTaleMusic>().sheetVolume, music.volume);
	}

	[Fact]
	public void AfterTheEndingDialogTheMenuOpens()
	{
		Player player = Open("Ending");
		Assert.Contains("text DialogUI: Ending 1", player.Show());

		// The ending dialog moves to its second line after 1.5 s and opens HomeMenu a second
		// later.
		player.Execute("wait 1.5");
		Assert.Contains("text DialogUI: Ending 2", player.Show());

		player.Execute("wait 1");
		Assert.Equal("HomeMenu", player.Level);
	}

	[Fact]
	public void SettingsStoreNarrationInteractionFontAndMusic()
	{
		Player player = Boot();
		SCTaleManager manager = SCTaleManager.Instance;
		player.Execute("tap ButtonSettings");
		Assert.Contains("text TextMusic: Escuchar música del cuento", player.Show());

		player.Execute("tap IconNarrationOff");
		// Switching interaction off needs a confirmation: the mode stays NarrationOff until
		// ButtonPopupYes is tapped after the popup shows.
		player.Execute("tap TextInteractionOff");
		Assert.Equal(SCTaleManager.ReadingMode.NarrationOff, manager.GetReadingMode());
		player.Execute("wait 1");
		player.Execute("tap ButtonPopupYes");
		Assert.Equal(SCTaleManager.ReadingMode.NarrationOffWithoutInteraction, manager.GetReadingMode());
		// The pressed texture marks the interaction-off icon as the one chosen.
		Assert.Equal("ReadingPressed", GameObject.Find("IconInteractionOff").guiTexture.texture.name);
		player.Execute("tap IconNarrationOn");
		// Narration and interaction are kept apart: turning narration on keeps interaction off.
		Assert.Equal(SCTaleManager.ReadingMode.NarrationOnWithoutInteraction, manager.GetReadingMode());
		player.Execute("tap IconInteractionOn");
		// Turning interaction on needs no popup. The combined mode NarrationOn is stored under
		// READING_MODE.
		Assert.Equal((int)SCTaleManager.ReadingMode.NarrationOn, PlayerPrefs.GetInt("READING_MODE"));

		player.Execute("tap TextFont02On");
		// Tapping the second font's label selects FontType.Type1.
		Assert.Equal(SCTaleManager.FontType.Type1, SCTaleManager.font);
		player.Execute("tap ButtonMusic");
		Assert.Equal(SCTaleManager.MusicMode.MusicOff, manager.Music);
		// Music off drops the volume of UI_TaleMusic to zero.
		Assert.Equal(0f, GameObject.Find("UI_TaleMusic").GetComponent<AudioSource>().volume);

		player.Execute("tap BtnBack");
		Assert.Equal("HomeMenu", player.Level);
		// font is static on SCTaleManager, so the test puts Type0 back itself instead of leaving
		// Type1 behind.
		SCTaleManager.font = SCTaleManager.FontType.Type0;
	}

	[Fact]
	public void TheInteractionPopupsNoKeepsTheMode()
	{
		Player player = Boot();
		player.Execute("tap ButtonSettings");

		player.Execute("tap IconInteractionOff");
		player.Execute("wait 1");
		// This tap comes while the confirmation popup is up. Together with No, it must leave the
		// mode unchanged at NarrationOn.
		player.Execute("tap IconNarrationOff");
		player.Execute("tap ButtonPopupNo");

		Assert.Equal(SCTaleManager.ReadingMode.NarrationOn, SCTaleManager.Instance.GetReadingMode());
		player.Execute("wait 1");
		// After No and a second's wait, the popup is gone.
		Assert.DoesNotContain("button ButtonPopupYes", player.Show());
	}

	[Fact]
	public void ReadingModeTicksTheChosenModeAndGoesHome()
	{
		Player player = Open("ReadingMode");
		Assert.Contains("text TextReadNarrationOn: Leer y escuchar las locuciones", player.Show());

		// Unlike the settings screen, this screen sets the mode without a confirmation popup.
		player.Execute("tap TextInteractionOff");
		Assert.Equal(SCTaleManager.ReadingMode.NarrationOffWithoutInteraction, SCTaleManager.Instance.GetReadingMode());
		// The tick's y follows the pixel offset of the text tapped.
		Assert.Equal(GameObject.Find("TextInteractionOff").guiText.pixelOffset.y, Centre("TickSelector").y);
		player.Execute("tap IconNarrationOff");
		Assert.Equal(GameObject.Find("TextReadNarrationOff").guiText.pixelOffset.y, Centre("TickSelector").y);

		player.Execute("tap ButtonHome");
		Assert.Equal("HomeMenu", player.Level);
	}

	[Fact]
	public void ATappedPageOfTheReadMenuOpensItsSheet()
	{
		Player player = Boot();
		player.Execute("tap ButtonReadSelect");

		// A tap on the bare screen point 640, 780 must not leave the read menu. Only the named
		// page below opens its sheet.
		player.Execute("tap 640 780");
		Assert.Equal("ReadMenu", player.Level);
		player.Execute("tap Sheet03");

		Assert.Equal("Sheet03", player.Level);
	}
}
