/*
 * Plays the games menu, the memory and quiz games and an older OnGUI memory level through Player
 * commands, starting from a booted home menu. ToGameMenu taps Play and waits for the menu to
 * settle. The tests then tap objects by name, or tap cards at the screen points where they are
 * drawn. Results are read from level names, panel positions, TextMesh and GUIText contents, live
 * SLMemoryCard components and the recorded GUI lines. The static difficulty of QuizGame and
 * SLMemoryGame is preset in one test to show that the menu's choice overrides it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GamesTests : Fixture
{
	private static void Tap(Player player, Vector2 point)
	{
		// The invariant culture keeps the decimal point a dot on any machine, since projected card
		// centres are fractional.
		player.Execute(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", point.x, point.y));
	}

	private Player ToGameMenu()
	{
		Player player = Boot();
		player.Execute("tap ButtonPlay");
		player.Execute("wait 1");
		return player;
	}

	[Fact]
	public void TheMenuSlidesToTheDifficultyWhichSetsBothGamesAndOpensTheMemory()
	{
		// Both games start at Advanced, so tapping Difficulty1 can be seen to switch both to
		// Basic.
		QuizGame.SetDifficulty(QuizGame.Level.Advanced);
		SLMemoryGame.SetDifficulty(SLMemoryGame.Level.Advanced);
		Player player = ToGameMenu();
		Assert.Equal("GameMenu", player.Level);
		// An x of 0 marks the panel in view: Game1 slides DifficultySelection there, and BtnBack
		// slides GameSelection back without leaving GameMenu.
		Assert.Equal(0f, GameObject.Find("GameSelection").transform.position.x, 3);

		player.Execute("tap Game1");
		player.Execute("wait 1");
		Assert.Equal(0f, GameObject.Find("DifficultySelection").transform.position.x, 3);
		player.Execute("tap BtnBack");
		player.Execute("wait 1");
		Assert.Equal(0f, GameObject.Find("GameSelection").transform.position.x, 3);
		Assert.Equal("GameMenu", player.Level);

		player.Execute("tap Game1");
		player.Execute("wait 1");
		player.Execute("tap Difficulty1");
		player.Execute("wait 1");
		Assert.Equal("PlayMemory", player.Level);
		Assert.Equal(SLMemoryGame.Level.Basic, SLMemoryGame.GetLevel());
		Assert.Equal(QuizGame.Level.Basic, QuizGame.GetDifficulty());

		player.Execute("tap BtnBack");
		player.Execute("wait 1");
		player.Execute("tap Game2");
		player.Execute("wait 1");
		Assert.Equal("PlayQuiz", player.Level);
		player.Execute("tap BtnBack");
		player.Execute("wait 1");
		player.Execute("wait 1");
		// The first back leaves the quiz and the second leaves the games menu, ending on HomeMenu.
		player.Execute("tap BtnBack");
		player.Execute("wait 1");
		Assert.Equal("HomeMenu", player.Level);
	}

	/// <summary>The cards of the board still to be found, through their FSM's taps.</summary>
	private static List<SLMemoryCard> Cards()
	{
		// A matched card has its collider turned off, so only cards still to be found are
		// returned.
		return Host.LiveComponents().OfType<SLMemoryCard>().Where(card => card.collider.enabled).ToList();
	}

	private static void Flip(Player player, SLMemoryCard a, SLMemoryCard b)
	{
		// The Vector3 returned by WorldToScreenPoint converts to a Vector2, which drops z and
		// keeps the screen x and y.
		Tap(player, Camera.main.WorldToScreenPoint(a.transform.position));
		Tap(player, Camera.main.WorldToScreenPoint(b.transform.position));
	}

	private static string Score()
	{
		return GameObject.Find("CurrentScore").GetComponent<TextMesh>().text;
	}

	[Fact]
	public void MemoryPairsScoreThirtyWrongOnesCostTenNeverBelowZeroUntilTheFinalScore()
	{
		Player player = ToGameMenu();
		player.Execute("tap Game1");
		player.Execute("wait 1");
		player.Execute("tap Difficulty1");
		player.Execute("wait 2");
		Assert.Equal("PlayMemory", player.Level);

		List<SLMemoryCard> cards = Cards();
		Assert.Equal(4, cards.Count);
		SLMemoryCard first = cards[0], other = cards.First(c => c.GetIndex() != first.GetIndex());
		// A mismatch at a score of 0 leaves 0000, so wrong pairs never take the score negative.
		Flip(player, first, other);
		Assert.Equal("0000", Score());
		Flip(player, first, other);
		Assert.Equal("0000", Score());
		// Same index, different card is the matching pair, worth 30.
		SLMemoryCard mate = cards.First(c => c != first && c.GetIndex() == first.GetIndex());
		Flip(player, first, mate);
		Assert.Equal("0030", Score());
		Assert.Contains("text TextCard(Clone): " + first.GetText(), player.Show());
		Flip(player, other, cards.First(c => c != other && c.GetIndex() == other.GetIndex()));
		Assert.Equal("0060", Score());
		Assert.NotEqual("", GameObject.Find("CongratsText").GetComponent<TextMesh>().text);

		// Each later board costs 10 for one deliberate mismatch and then gains 30 per pair. For
		// example, the 2-pair board takes 60 to 50 and then to 110, and after all seven boards the
		// score is 830.
		int score = 60;
		foreach (int pairs in new[] { 2, 3, 3, 4, 4, 6, 6 })
		{
			// Five seconds let the next, larger board be dealt before its cards are collected.
			player.Execute("wait 5");
			cards = Cards();
			Assert.Equal(pairs * 2, cards.Count);
			Flip(player, cards[0], cards.First(c => c.GetIndex() != cards[0].GetIndex()));
			Assert.Equal((score -= 10).ToString("0000"), Score());
			for (int i = 0; i < pairs; i++)
			{
				// Cards is queried again on each pass because matched cards drop out of it.
				SLMemoryCard card = Cards()[0];
				Flip(player, card, Cards().First(c => c != card && c.GetIndex() == card.GetIndex()));
			}
			Assert.Equal((score += 30 * pairs).ToString("0000"), Score());
		}
		// After the last board the game moves to FinalScore, which shows the running score.
		player.Execute("wait 8");
		Assert.Equal("FinalScore", player.Level);
		Assert.Contains("text StringFinalScore: Puntuación: " + score, player.Show());
	}

	/// <summary>Waits for the question, then taps its right (first) answer or a wrong one.</summary>
	private static void Answer(Player player, bool right)
	{
		player.Execute("wait 2.5");
		player.Execute("tap " + (right ? "0" : "1"));
	}

	private static string Counter()
	{
		return GameObject.Find("CounterText").GetComponent<GUIText>().text;
	}

	private Player PlayQuiz(Player player, params bool[] answers)
	{
		player.Execute("tap Game2");
		player.Execute("wait 1");
		Assert.Equal("PlayQuiz", player.Level);
		// Each answer waits for its question, and the closing wait of 7 seconds reaches
		// FinalScore.
		foreach (bool right in answers) Answer(player, right);
		player.Execute("wait 7");
		return player;
	}

	[Fact]
	public void TheQuizCountsRightAnswersOfFiveQuestionsThenGivesTheFinalScore()
	{
		Player player = ToGameMenu();
		player.Execute("tap Game2");
		player.Execute("wait 1");
		Answer(player, true);
		// The counter reads right answers over questions asked, so a wrong answer raises only the
		// second number.
		Assert.Equal("1/1", Counter());
		Answer(player, false);
		Assert.Equal("1/2", Counter());
		Answer(player, true);
		Answer(player, true);
		Answer(player, false);
		Assert.Equal("3/5", Counter());
		player.Execute("wait 7");
		Assert.Equal("FinalScore", player.Level);
		Assert.Contains("text StringFinalScore: Puntuación: 3/5", player.Show());
	}

	[Fact]
	public void AQuestionOfAnotherTypeIsSkippedAndTheQuizStillEnds()
	{
		Player player = ToGameMenu();
		// Both difficulties get the same two questions. Only the text one can be answered, so a
		// single right tap ends the quiz at 1/1.
		string set = "[{\"type\":\"image\",\"question\":\"A\"},{\"type\":\"text\",\"question\":\"B\",\"texts\":[\"b\",\"c\",\"d\"]}]";
		string folder = Host.ResourcesFolder;
		// The redirected folder lies inside DataFolder, which Fixture deletes. The old value is
		// restored in finally even if the quiz fails.
		Host.ResourcesFolder = Path.Combine(DataFolder, "Resources");
		try
		{
			Directory.CreateDirectory(Path.Combine(Host.ResourcesFolder, "archives"));
			File.WriteAllText(Path.Combine(Host.ResourcesFolder, "archives", "quiz_es.json"), "{\"basic\":" + set + ",\"advanced\":" + set + "}");
			PlayQuiz(player, true);
		}
		finally
		{
			Host.ResourcesFolder = folder;
		}
		Assert.Equal("FinalScore", player.Level);
		Assert.Contains("text StringFinalScore: Puntuación: 1/1", player.Show());
	}

	[Fact]
	public void AQuestionAnsweredTwiceByTwoTapsCountsOnce()
	{
		Player player = ToGameMenu();
		player.Execute("tap Game2");
		Answer(player, true);
		// A second tap on the same question must not count again, so the counter stays at 1/1.
		player.Execute("tap 0");
		player.Execute("wait 1");
		Assert.Equal("1/1", Counter());
	}

	[Fact]
	public void TheFinalScorePlaysAgainInTheGamesMenuOrQuitsHome()
	{
		Player player = PlayQuiz(ToGameMenu(), true, true, true, true, true);
		Assert.Equal("FinalScore", player.Level);
		Assert.Contains("text StringFinalScore: Puntuación: 5/5", player.Show());
		// Five right answers also spawn a confetti object.
		Assert.NotNull(GameObject.Find("Confetti(Clone)"));
		player.Execute("tap BtnPlayAgain");
		player.Execute("wait 1");
		Assert.Equal("GameMenu", player.Level);

		// Play again returns to the games menu, so a second quiz can start there directly.
		PlayQuiz(player, false, false, false, false, false);
		Assert.Contains("text StringFinalScore: Puntuación: 0/5", player.Show());
		player.Execute("tap BtnQuit");
		player.Execute("wait 1");
		Assert.Equal("HomeMenu", player.Level);
	}

	/// <summary>The faces of the older game's OnGUI cards, row by row, with their screen centres.</summary>
	private static List<KeyValuePair<string, Vector2>> GuiCards()
	{
		List<KeyValuePair<string, Vector2>> cards = new List<KeyValuePair<string, Vector2>>();
		foreach (string line in Host.GuiShown)
		{
			// Every recorded GUI line must be a button of this form here. On a line that does not
			// match, the empty group makes float.Parse throw.
			Match m = Regex.Match(line, @"^button \(x:(\S+), y:(\S+), width:(\S+), height:(\S+)\) (\S+)$");
			float[] r = Enumerable.Range(1, 4).Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
			// GUI rectangles measure y from the top and screen points from the bottom, so y is
			// flipped. For example, y 100 and height 50 on a screen 720 high give 720 - 100 - 25 =
			// 595.
			cards.Add(new KeyValuePair<string, Vector2>(m.Groups[5].Value, new Vector2(r[0] + r[2] / 2, Screen.height - r[1] - r[3] / 2)));
		}
		return cards;
	}

	[Fact]
	public void TheOlderMemoryKeepsPairsTurnsOthersBackAndGoesUpALevel()
	{
		Player player = Boot();
		Host.LoadLevelNow("PlayMemoryClassic");
		player.Execute("wait 0.1");
		EasyFontTextMesh level = GameObject.Find("CurrentLevel").GetComponent<EasyFontTextMesh>();
		bool wrong = false, right = false;
		while (level.Text != "Nivel 3")
		{
			string at = level.Text;
			List<KeyValuePair<string, Vector2>> cards = GuiCards();
			Assert.Equal(4, cards.Count);
			// Cards showing the wrench face are the ones turned down, and i is the first of them.
			int i = cards.FindIndex(c => c.Key == "wrench");
			// j scans from the last card down towards i, skipping turned-up cards. It stops when
			// the level changes or card i stays up as part of a pair.
			for (int j = 3; j > i && level.Text == at && GuiCards()[i].Key == "wrench"; j--)
			{
				if (GuiCards()[j].Key != "wrench") continue;
				Tap(player, cards[i].Value);
				Tap(player, cards[j].Value);
				string a = GuiCards()[i].Key, b = GuiCards()[j].Key;
				Assert.DoesNotContain("wrench", a + b);
				// The wait gives a mismatched pair time to turn back.
				player.Execute("wait 1.1");
				if (level.Text != at) break;
				// Two faces match when one is the other's name followed by "_pair".
				bool pair = a + "_pair" == b || b + "_pair" == a;
				Assert.Equal(pair ? new[] { a, b } : new[] { "wrench", "wrench" }, new[] { GuiCards()[i].Key, GuiCards()[j].Key });
				wrong |= !pair;
				right |= pair;
			}
		}
		// Both a kept pair and a turned-back mismatch must have occurred.
		Assert.True(wrong && right);
		// The third level deals six cards, all turned down.
		Assert.Equal(Enumerable.Repeat("wrench", 6), GuiCards().Select(c => c.Key));
	}
}
