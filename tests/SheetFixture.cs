using System.Globalization;
using UnityEngine;
using Mode = SCTaleManager.ReadingMode;

/// <summary>Tests on the tale's sheets: a sheet opened as the read menu opens it, its challenge tried from the avatar.</summary>
public abstract class SheetFixture : Fixture
{
	/// <summary>Seconds that Open lets the sheet run: past its narration for the tests of challenges.</summary>
	protected float OpenFor = 0.1f;

	/// <summary>A player on a sheet (or a template's level) with the settings given.</summary>
	protected Player Open(string sheet, bool advanced = false, Mode mode = Mode.NarrationOn)
	{
		Player player = Boot();
		SCTaleManager.Instance.Difficulty = advanced ? SCTaleManager.DifficultyLevel.Advanced : SCTaleManager.DifficultyLevel.Basic;
		SCTaleManager.Instance.SetReadingMode(mode);
		SCTaleManager.Instance.LoadLevel(sheet);
		player.Execute("wait " + OpenFor.ToString(CultureInfo.InvariantCulture));
		return player;
	}

	/// <summary>Opens the challenge from the avatar, waits for its dialog, runs the commands and waits for the result: the challenge counter then.</summary>
	protected static string Attempt(Player player, params string[] commands)
	{
		player.Execute("tap UI_ButtonChallenge");
		player.Execute("wait 2");
		foreach (string command in commands) player.Execute(command);
		player.Execute("wait 5");
		return GameObject.Find("UI_CounterChallengeText").guiText.text;
	}
}
