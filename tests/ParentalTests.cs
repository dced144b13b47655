/*
 * Checks the parental gate's SelectTextEngine on the home menu, noting each SUCCESS, FAILURE and
 * CLOSED event it fires in order. The gate is shown directly through ParentalControl, optionally
 * with a hint object swapped in by Levels.Set. The tests cover the right answer, the close button
 * and a wrong answer with a hint, and check that extra taps during hiding fire no further events.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The parental gate's engine, on the home menu's gate.</summary>
public class ParentalTests : Fixture
{
	private Player player;
	private SelectTextEngine engine;
	private readonly List<string> events = new List<string>();

	/// <summary>The home menu with its gate shown, every event of the gate noted.</summary>
	private void ShowGate(GameObject hint = null)
	{
		player = Boot();
		engine = GameObject.Find("popup_parental").GetComponent<SelectTextEngine>();
		// With a hint set, a wrong answer shows the hint before failing.
		if (hint != null) Levels.Set(engine, "imageCorrectOnFailure", hint);
		foreach (string e in new[] { EngineCommon.SUCCESS, EngineCommon.FAILURE, EngineCommon.CLOSED })
		{
			// Each listener records its own event name.
			string name = e;
			engine.addEventListener(name, () => events.Add(name));
		}
		// The gate needs 1.5 s to appear before its answers can be tapped.
		engine.GetComponent<ParentalControl>().Show();
		player.Execute("wait 1.5");
	}

	[Fact]
	public void TheRightAnswerIsTheSumAndASecondTapDuringTheHideDoesNotAnswerAgain()
	{
		ShowGate();
		string question = GameObject.Find("TextQuestion(Clone)").GetComponent<TextMesh>().text;
		int sum = 0;
		// The question's second line holds the terms: "3+4" after the first newline sums to 7,
		// which must be the text of answer "0".
		foreach (string term in question.Substring(question.IndexOf('\n') + 1).Split('+')) sum += int.Parse(term);
		Assert.Equal(sum.ToString(), GameObject.Find("0").GetComponent<TextMesh>().text);

		player.Execute("tap 0");
		// The second tap lands while the gate hides and must not fire a second success.
		player.Execute("tap 0");
		player.Execute("wait 1.5");

		Assert.Equal(new[] { "success" }, events);
		Assert.Equal(0, engine.transform.childCount);
	}

	[Fact]
	public void TheCloseButtonClosesTheGateWithoutAnAnswer()
	{
		ShowGate();

		player.Execute("tap ButtonCloseParental(Clone)");
		// An answer tapped after closing must not be taken.
		player.Execute("tap 0");
		player.Execute("wait 1");

		Assert.Equal(new[] { "closed" }, events);
	}

	[Fact]
	public void AWrongAnswerWithAHintFailsAfterTheHint()
	{
		ShowGate(Levels.PrefabSprite("Hint", 1, 1));

		player.Execute("tap 2");
		player.Execute("tap 0");
		// Right after a wrong tap, the hint shows and no event has fired yet.
		Assert.Empty(events);
		Assert.NotNull(engine.transform.Find("Hint(Clone)"));

		player.Execute("wait 2");
		// FAILURE fires only once the hint's two seconds are over.
		Assert.Equal(new[] { "failure" }, events);
	}
}
