/*
 * Plays sheets seven to ten, each opened for 4.5 s, trying the advanced challenge by drags or
 * ordered taps and the basic one by a single tap. Drags go to raw screen points rather than object
 * centres. Results are read from the challenge counter, and Sheet10's next button is checked to
 * open the ending.
 */
using UnityEngine;
using Xunit;

public class Sheets7to10Tests : SheetFixture
{
	public Sheets7to10Tests()
	{
		// Each Open here lets the sheet run 4.5 s.
		OpenFor = 4.5f;
	}

	private static string Challenges()
	{
		return GameObject.Find("UI_CounterChallengeText").guiText.text;
	}

	[Fact]
	public void Sheet07TheToysGoOntoTheShelfOrTheEarsAreTapped()
	{
		Player player = Open("Sheet07", true);
		player.Execute("tap Lamp");
		Assert.Equal("Lamp_touched", GameObject.Find("Lamp").GetComponent<Uni2DSprite>().spriteAnimation.Name);
		// A toy dropped off the shelf fails and falls back to y = -3.75.
		Assert.Equal("0", Attempt(player, "drag ToyBall 400 100"));
		Assert.Equal(-3.75f, GameObject.Find("ToyBall").transform.position.y, 3);
		foreach (string toy in new[] { "ToyBall", "ToyCar", "ToyDuck" }) player.Execute("drag " + toy + " 880 560");
		player.Execute("wait 5");
		Assert.Equal("1", Challenges());
		// Once shelved, the duck rests at (4.2, 2.2, 0).
		Assert.Equal(new Vector3(4.2f, 2.2f, 0), GameObject.Find("ToyDuck").transform.position);

		player = Open("Sheet07", false);
		Assert.Equal("1", Attempt(player, "tap ears"));
	}

	[Fact]
	public void Sheet08TheLettersAreTappedInTheirOrderOrTheImageQuestionIsAnswered()
	{
		Player player = Open("Sheet08", true);
		Assert.Equal(1f, GameObject.Find("ChefBoy").transform.position.x, 3);
		player.Execute("tap Surprise");
		player.Execute("wait 3.5");
		Assert.True(GameObject.Find("Rat").animation.isPlaying);
		// The letters must go E1, A, E2. Starting with A fails.
		Assert.Equal("0", Attempt(player, "tap LetterA", "tap LetterE1", "tap LetterE2"));
		Assert.Equal("1", Attempt(player, "tap LetterE1", "tap LetterA", "tap LetterE2"));

		player = Open("Sheet08", false);
		player.Execute("tap UI_ButtonChallenge");
		player.Execute("wait 1");
		Assert.Contains("text TextQuestion(Clone): La señora Elvira ha perdido a Puppy.", player.Show());
		player.Execute("tap 0");
		player.Execute("wait 5");
		Assert.Equal("1", Challenges());
	}

	[Fact]
	public void Sheet09TheApplesGoIntoTheirBasketsOrTheBlueBrickIsTapped()
	{
		// Baskets at x -4 (happy), -0.5 (sad), 3 (quiet), 1.2 units high at y -3.5: screen 80 px a unit from the centre.
		Player player = Open("Sheet09", true);
		// Basket x of -0.5 gives 640 - 40 = 600, the sad basket, which is wrong for a happy apple.
		Assert.Equal("0", Attempt(player, "drag AppleHappy0 600 120"));
		// The wrongly placed apple keeps its collider, so it can still be dragged again.
		Assert.True(GameObject.Find("AppleHappy0").collider.enabled);
		// x = -4 gives 640 - 320 = 320, and y = -3.5 gives 400 - 280 = 120. The quiet basket at x
		// = 3 gives 880.
		foreach (string drag in new[] { "AppleHappy0 320 120", "AppleHappy1 320 120", "AppleSad0 600 120", "AppleQuiq0 880 120" })
			player.Execute("drag " + drag);
		player.Execute("wait 5");
		Assert.Equal("1", Challenges());

		player = Open("Sheet09", false);
		Assert.Equal("1", Attempt(player, "tap BlueBrick"));
	}

	[Fact]
	public void Sheet10TheToysGoIntoTheBasketOrThePyjamaIsTappedAndNextOpensTheEnding()
	{
		Player player = Open("Sheet10", true);
		Assert.Equal("0", Attempt(player, "drag ToyBall 640 200"));
		// Toys dropped at 640, 200 fail. At 960, 120 they land in the basket.
		foreach (string toy in new[] { "ToyBall", "ToyCar", "ToyDuck" }) player.Execute("drag " + toy + " 960 120");
		player.Execute("wait 5");
		Assert.Equal("1", Challenges());

		player = Open("Sheet10", false);
		Assert.Equal("1", Attempt(player, "tap PijamaCollider"));
		player.Execute("tap UI_ButtonNextLevel");
		// Next on Sheet10 opens the Ending level.
		Assert.Equal("Ending", player.Level);
	}
}
