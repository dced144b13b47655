/*
 * Tests the startup flow: booting to a localized home menu, opening settings by way of a loading
 * level, keeping manager settings across a second boot, and fades raising their completion events.
 * The Print hook collects log lines so the level sequence can be checked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests : Fixture
{
	[Fact]
	public void BootShowsTheLocalizedHomeMenuAndSettingsOpensThroughTheLoadingLevel()
	{
		List<string> printed = new List<string>();
		Host.Print = printed.Add;
		Player player = Boot();

		Assert.Equal("HomeMenu", player.Level);
		string shown = player.Show();
		Assert.Contains("text TextSettings: Ajustes", shown);
		Assert.Contains("text TextPlay: JUEGOS", shown);

		// Cleared so that only lines printed by the tap are compared, not those from boot.
		printed.Clear();
		player.Execute("tap ButtonSettings");

		Assert.Equal("Settings", player.Level);
		// Only the "[level]" lines are compared, so Settings must be reached through Loading, in
		// that order.
		Assert.Equal(new[] { "[level] Loading", "[level] Settings" }, printed.FindAll(line => line.StartsWith("[level]")));
	}

	[Fact]
	public void SettingsSurviveARestart()
	{
		Boot();
		SCTaleManager manager = SCTaleManager.Instance;
		manager.SetLanguage(SCTaleManager.Language.French);
		manager.Difficulty = SCTaleManager.DifficultyLevel.Advanced;
		manager.SetReadingMode(SCTaleManager.ReadingMode.NarrationOffWithoutInteraction);
		manager.Music = SCTaleManager.MusicMode.MusicOff;
		manager.CustomAvatarPhoto = true;
		manager.SetPlayCustomAudio(true);
		// Written straight to PlayerPrefs; the check at the end expects 0 to read back as Male
		// after the second boot.
		PlayerPrefs.SetInt("AVATAR_GENDER", 0);

		Player player = Boot();

		// Read again so the checks see the state loaded by the second Boot, not the reference
		// taken before it.
		manager = SCTaleManager.Instance;
		Assert.Equal(SCTaleManager.Language.French, manager.GetLanguage());
		Assert.Equal(SCTaleManager.DifficultyLevel.Advanced, manager.Difficulty);
		Assert.Equal(SCTaleManager.ReadingMode.NarrationOffWithoutInteraction, manager.GetReadingMode());
		Assert.Equal(SCTaleManager.MusicMode.MusicOff, manager.Music);
		Assert.Equal(0f, GameObject.Find("UI_TaleMusic").GetComponent<AudioSource>().volume);
		Assert.True(manager.CustomAvatarPhoto);
		Assert.True(manager.PlayCustomAudio);
		Assert.Equal(SCTaleManager.Gender.Male, manager.GetAvatarGender());
		Assert.Contains("text TextSettings: Paramètres", player.Show());
	}

	[Fact]
	public void FadesTellWhenTheyEndAlsoWithoutDuration()
	{
		GameObject button = new GameObject("Button");
		button.AddComponent<GUITexture>();
		SCFade fade = button.AddComponent<SCFade>();
		List<string> events = new List<string>();
		fade.addEventListener(SCFade.COMPLETE_FADE_IN, () => events.Add("in"));
		fade.addEventListener(SCFade.COMPLETE_FADE_OUT, () => events.Add("out"));

		// A zero duration must still raise the event, after a single frame step.
		fade.StartFadeOut(0);
		Host.Step(Player.Frame);
		Assert.Equal(new[] { "out" }, events);
		Assert.False(fade.isVisible());

		// A 0.5 s delay plus a 0.5 s fade ends at 1.0 s, so at 0.9 s the fade is visible with no
		// event yet, and by 1.1 s "in" has fired.
		fade.StartDelayFadeIn(0.5f, 0.5f);
		Wait(0.9f);
		Assert.Equal(new[] { "out" }, events);
		Assert.True(fade.isVisible());
		Wait(0.2f);
		Assert.Equal(new[] { "out", "in" }, events);
	}
}
