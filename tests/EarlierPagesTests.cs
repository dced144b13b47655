/*
 * Drives page and tale levels through a touch-mode Player and reads the result straight from the
 * scene: PlayMakerFSM state names, object positions and scales, and the GUI lines Host records.
 * Open loads a level and waits before any input, and the tale levels get longer intro waits before
 * their GUI buttons respond. Each test taps a wrong target first, checks that nothing was counted,
 * and then plays the right sequence. Disposal puts Application.platform back to LinuxPlayer and
 * then runs the shared Fixture checks.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The earlier page scripts, on their levels, tapped with touches: the player runs as a touch device.</summary>
public class EarlierPagesTests : Fixture, IDisposable
{
	// The GUI buttons of Tale2 to Tale4: basic above, advanced below, at the right edge.
	private const string BasicButton = "tap 1273 725";
	private const string AdvancedButton = "tap 1273 655";

	/// <summary>
	/// Because IDisposable is re-implemented explicitly, interface calls land here instead of on
	/// the base method. The platform is therefore reset before Fixture.Dispose checks for errors
	/// and deletes the data folder.
	/// </summary>
	void IDisposable.Dispose()
	{
		Application.platform = RuntimePlatform.LinuxPlayer;
		Dispose();
	}

	/// <summary>
	/// The intro wait lets the level's start-up scripts run before the first command. The default
	/// is a tenth of a second, and the tale levels pass several seconds.
	/// </summary>
	private Player Open(string page, float intro = 0.1f)
	{
		Player player = new Player(DataFolder, true);
		Host.LoadLevelNow(page);
		player.Execute("wait " + intro);
		return player;
	}

	private static string State(string name)
	{
		// If no object has this name, or it has no FSM, this line throws and the test fails
		// instead of comparing against a null state.
		return GameObject.Find(name).GetComponent<PlayMakerFSM>().ActiveStateName;
	}

	private static bool Passed()
	{
		// The search is repeated on every call, so an assertion made after a wait shows whether
		// the success label is still drawn.
		return Host.GuiShown.Exists(line => line.StartsWith("label") && line.EndsWith("RETO SUPERADO"));
	}

	private static Vector3 Position(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	[Fact]
	public void Sheet01ScriptTheRobotIsTheSurpriseAndTheBirdTheBasicChallenge()
	{
		Player player = Open("Page01");
		// Tapping the bird before the basic challenge is started must leave that challenge's FSM
		// idle.
		player.Execute("tap bird");
		Assert.Equal("idle", State("ButtonBasic"));
		player.Execute("tap robot");
		Assert.Equal("found", State("LogicSurprise"));
		player.Execute("tap ButtonBasic");
		player.Execute("tap bird");
		Assert.Equal("passed", State("ButtonBasic"));
	}

	[Fact]
	public void Sheet02ScriptTheLettersStandOnACircleAndAreTappedInOrder()
	{
		Player player = Open("Page02");
		player.Execute("tap ButtonAdvanced");
		foreach (char letter in "ABCDE")
		{
			Vector3 position = Position("letter" + letter);
			// Each letter must lie 3 units from the origin in the x–y plane, to three decimals,
			// with z fixed at -1.
			Assert.Equal(3f, new Vector3(position.x, position.y, 0).magnitude, 3);
			Assert.Equal(-1f, position.z);
		}
		// B before A breaks the order, so the failure FSM fails and B is not taken away.
		player.Execute("tap letterB");
		Assert.Equal("failed", State("ChallengeFailure"));
		Assert.NotNull(GameObject.Find("letterB"));
		foreach (char letter in "ABCDE") player.Execute("tap letter" + letter);
		Assert.Equal("passed", State("ButtonAdvanced"));
		// Once the whole sequence passes, the letters are destroyed, so Find returns null.
		Assert.Null(GameObject.Find("letterA"));
	}

	[Fact]
	public void Sheet04ScriptThePearGoesToTheKidAndTheOrangeToTheGirl()
	{
		Player player = Open("Page04");
		player.Execute("tap ButtonHard");
		player.Execute("wait 1");
		Vector3 pear = Position("fruit_pear"), apple = Position("fruit_apple");
		// A drop away from any child sends the pear back exactly to where it started.
		player.Execute("drag fruit_pear 640 400");
		Assert.Equal(pear, Position("fruit_pear"));
		// The apple dropped where the pear belongs puts the failure FSM in failed and sends the
		// apple back.
		player.Execute("drag fruit_apple 800 160");
		Assert.Equal("failed", State("ChallengeFailed"));
		Assert.Equal(apple, Position("fruit_apple"));
		player.Execute("wait 1");
		player.Execute("drag fruit_pear 800 160");
		player.Execute("drag fruit_orange 1040 160");
		Assert.Equal("passed", State("ButtonHard"));
	}

	[Fact]
	public void Tale2TheFlowersOrTheLettersAToEInOrderAndAWrongLetterStartsAgain()
	{
		Player player = Open("Tale2", 10.5f);
		// Exactly two button lines are drawn: the basic and the advanced challenge.
		Assert.Equal(2, Host.GuiShown.FindAll(line => line.StartsWith("button")).Count);
		player.Execute(BasicButton);
		player.Execute("tap flowers");
		Assert.True(Passed());
		// After 3.5 seconds the success label is gone, and the next challenge can be judged on its
		// own.
		player.Execute("wait 3.5");
		Assert.False(Passed());

		player.Execute(AdvancedButton);
		player.Execute("tap letterA");
		// C after A is wrong, yet A stays in the scene, so the full A to E sequence has to be
		// tapped again from the start.
		player.Execute("tap letterC");
		Assert.NotNull(GameObject.Find("letterA"));
		foreach (char letter in "ABCDE") player.Execute("tap letter" + letter);
		Assert.True(Passed());
	}

	[Fact]
	public void Tale3TheUmbrellaMouseOrThePoolShrunkByTouches()
	{
		Player player = Open("Tale3", 6.5f);
		// The camera must start centred at x 0, because the taps below use fixed screen points.
		Assert.Equal(0f, Camera.main.transform.position.x, 3);
		player.Execute(BasicButton);
		player.Execute("tap mouseUmbrella");
		Assert.True(Passed());
		player.Execute("wait 3.5");

		player.Execute(AdvancedButton);
		// The pool is at 880 px: a touch left of it does not count.
		player.Execute("tap 100 400");
		Assert.Equal(2f, GameObject.Find("Sprite_pool").transform.localScale.x, 3);
		// Six taps in three bursts bring the pool's x scale from 2 down to 0.5. A seventh tap sets
		// it exactly to 0 and passes the challenge.
		for (int i = 0; i < 3; i++)
		{
			player.Execute("tap 960 400");
			player.Execute("tap 960 400");
			player.Execute("wait 0.5");
		}
		Assert.Equal(0.5f, GameObject.Find("Sprite_pool").transform.localScale.x, 3);
		player.Execute("tap 960 400");
		Assert.Equal(0f, GameObject.Find("Sprite_pool").transform.localScale.x);
		Assert.True(Passed());
	}

	[Fact]
	public void Tale4TheNestOrTheFruitsGivenToTheChildrenAndAMissedOneGoesBack()
	{
		Player player = Open("Tale4", 8.5f);
		player.Execute(BasicButton);
		player.Execute("tap nest");
		Assert.True(Passed());
		player.Execute("wait 3.5");

		player.Execute(AdvancedButton);
		Vector3 pear = Position("fruit_pear"), apple = Position("fruit_apple");
		// The apple dropped on the kid is refused and goes back, and so does the pear dropped away
		// from both children.
		player.Execute("drag fruit_apple 800 160");
		Assert.Equal(apple, Position("fruit_apple"));
		player.Execute("drag fruit_pear 240 320");
		Assert.Equal(pear, Position("fruit_pear"));
		player.Execute("drag fruit_pear 800 160");
		player.Execute("drag fruit_orange 1040 160");
		Assert.True(Passed());
	}
}
