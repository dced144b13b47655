/*
 * Tests helper code directly, with no Player: PlayerPrefsCustom values surviving Host.Reset, the
 * Utilities shuffle, the delayed Invoke extension that passes an argument, and StringUtilities'
 * GUIText wrapping. Receiver records each delivered value, so the test can check both the order
 * and the timing of calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelpersTests : Fixture
{
	/// <summary>A script of a scene that ExtensionMethods.Invoke calls back.</summary>
	public class Receiver : MonoBehaviour
	{
		public List<object> Received = new List<object>();

		public void Receive(object value)
		{
			Received.Add(value);
		}
	}

	[Fact]
	public void PlayerPrefsCustomValuesSurviveARestart()
	{
		PlayerPrefsCustom.SetBoolArray("bools", true, false, true);
		PlayerPrefsCustom.SetIntArray("ints", 3, -1, 7);
		PlayerPrefsCustom.SetFloatArray("floats", 0.5f, -2.25f);
		PlayerPrefsCustom.SetStringArray("strings", "a", "b c");
		PlayerPrefsCustom.SetVector3("vector", new Vector3(1.5f, -2f, 3f));

		// Resetting the host between writing and reading acts as a restart, so every value must
		// come back from storage.
		Host.Reset();

		Assert.Equal(new[] { true, false, true }, PlayerPrefsCustom.GetBoolArray("bools"));
		Assert.Equal(new[] { 3, -1, 7 }, PlayerPrefsCustom.GetIntArray("ints"));
		Assert.Equal(new[] { 0.5f, -2.25f }, PlayerPrefsCustom.GetFloatArray("floats"));
		Assert.Equal(new[] { "a", "b c" }, PlayerPrefsCustom.GetStringArray("strings"));
		Assert.Equal(new Vector3(1.5f, -2f, 3f), PlayerPrefsCustom.GetVector3("vector"));
		// A missing key returns the given default, 9, repeated for the given count, 2.
		Assert.Equal(new[] { 9, 9 }, PlayerPrefsCustom.GetIntArray("missing", 9, 2));
	}

	[Fact]
	public void ShuffleKeepsEveryItemOnce()
	{
		List<int> numbers = Utilities.GetNumberListRandom(20);

		// With Random.seed fixed to 1 by Fixture, the shuffled order is the same on every run.
		Assert.NotEqual(Enumerable(20), numbers);
		numbers.Sort();
		Assert.Equal(Enumerable(20), numbers);
	}

	private static List<int> Enumerable(int count)
	{
		List<int> list = new List<int>();
		for (int i = 0; i < count; i++) list.Add(i);
		return list;
	}

	[Fact]
	public void InvokeWithAnArgumentCallsAfterTheDelay()
	{
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();

		// A delay of 0 delivers at once, before any frame runs.
		receiver.Invoke("Receive", "now", 0f);
		receiver.Invoke("Receive", "later", 1f);
		Assert.Equal(new object[] { "now" }, receiver.Received);

		// The one-second call is still pending at 0.9 seconds and has arrived by 1.1.
		Wait(0.9f);
		Assert.Equal(new object[] { "now" }, receiver.Received);
		Wait(0.2f);
		Assert.Equal(new object[] { "now", "later" }, receiver.Received);
	}

	[Fact]
	public void WrappingGuiTextBreaksALongTextWithinItsWidth()
	{
		GUIText text = new GameObject("Text").AddComponent<GUIText>();
		text.fontSize = 20;
		string words = "one two three four five six seven eight nine ten eleven twelve";
		text.text = words;

		StringUtilities.WrappingGuiText(text, 200);

		string[] lines = text.text.Split('\n');
		Assert.True(lines.Length > 1);
		// Joining the lines gives the words plus a trailing space, so wrapping only breaks between
		// words and loses none.
		Assert.Equal(words + " ", string.Join("", lines));
		foreach (string line in lines)
		{
			// Each line is measured by making it the text and reading the screen rectangle.
			text.text = line;
			Assert.True(text.GetScreenRect().width <= 200, line);
		}
	}
}
