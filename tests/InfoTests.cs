/*
 * Walks the info screens reached from the home menu: credits, the parents' guide, the instructions
 * and the gallery. Shown text is compared with strings built from the tale descriptor through
 * CyraBexUI.BuildParagraph, with newlines or all whitespace removed, because each screen wraps its
 * own lines. The gallery tests point MenuGallery.URL_DATA at a local GalleryServer and read tiles,
 * textures and opened links through Host. The wrap test calls each menu's private
 * performTextFormatting by reflection on an object made without running its constructor, so it
 * needs no scene.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class InfoTests : Fixture
{
	/// <summary>Boots, taps Info on the home menu, then a button of Choose info.</summary>
	private Player Open(string button)
	{
		Player player = Boot();
		player.Execute("tap ButtonInfo");
		player.Execute("tap " + button);
		return player;
	}

	private static string Visible(string text)
	{
		// All whitespace is removed so that comparisons ignore where a wrap placed breaks and
		// spaces.
		return Regex.Replace(text, @"\s", "");
	}

	private static List<string> Texts(string name)
	{
		List<string> texts = new List<string>();
		// Texts are collected in LiveComponents order, and the gallery test compares them as an
		// ordered list.
		foreach (Component c in Host.LiveComponents())
			if (c.name == name && c is GUIText) texts.Add(((GUIText)c).text);
		return texts;
	}

	[Fact]
	public void CreditsShowTheChosenLanguageWrappedScrollingByThemselvesAndByADragWithInertiaAndSpringBack()
	{
		Player player = Boot();
		// Switches to English through the language popup before the credits are opened.
		player.Execute("tap ButtonLanguage");
		player.Execute("wait 1");
		player.Execute("tap ItemEnglish");
		player.Execute("wait 1");
		player.Execute("tap ButtonClosePopup");
		player.Execute("wait 1");
		player.Execute("tap ButtonInfo");
		player.Execute("tap BtnCredits");

		Assert.Equal("Info", player.Level);
		Transform credits = GameObject.Find("TextCredits").transform;
		string text = credits.GetComponent<TextMesh>().text;
		string english = CyraBexUI.BuildParagraph(SCTaleManager.Instance.Descriptor.Strings.GetLocalizedCreditsString(0));
		Assert.Equal(english.Replace("\n", ""), text.Replace("\n", ""));
		// No wrapped credits line may be longer than 40 characters.
		Assert.All(text.Split('\n'), line => Assert.True(line.Length <= 40, line));
		// Each role is followed by its name, in the same place as in the other languages.
		Assert.DoesNotContain("</b>:\n<b>", text);

		// The credits scroll upwards by themselves during the two-second wait.
		float start = credits.position.y;
		player.Execute("wait 2");
		Assert.True(credits.position.y > start);
		// Still below its frame: a drag lets it go, and it springs back with its top on the frame's top.
		player.Execute("drag Screen01 640 600");
		player.Execute("wait 1");
		// After the drag is let go, the credits spring back to a y between 4 and 4.5.
		Assert.InRange(credits.position.y, 4f, 4.5f);
		player.Execute("drag Screen01 640 700");
		float released = credits.position.y;
		player.Execute("wait 1");
		// Released from a drag, the credits keep rising by more than 0.5 within a second.
		Assert.True(credits.position.y > released + 0.5f);

		player.Execute("tap ButtonClose");
		Assert.Equal("ChooseInfo", player.Level);
	}

	[Fact]
	public void ForParentsShowsTheWholeGuideAndGoesBackHome()
	{
		Player player = Open("BtnForParents");

		Assert.Equal("ForParents", player.Level);
		string guide = CyraBexUI.BuildParagraph(SCTaleManager.Instance.Descriptor.Strings.GetLocalizedForParentsString(1));
		Assert.Equal(Visible(guide), Visible(GameObject.Find("TextParentsGuide").GetComponent<TextMesh>().text));
		player.Execute("tap ButtonHome");
		Assert.Equal("ChooseInfo", player.Level);
	}

	[Fact]
	public void TheInstructionsVideoOpensOnlyAfterTheRightAnswer()
	{
		Player player = Open("BtnInstructions");

		string spanish = CyraBexUI.BuildParagraph(SCTaleManager.Instance.Descriptor.Strings.GetLocalizedHowItWorksString(1));
		Assert.Equal(spanish.Replace("\n", ""), GameObject.Find("TextHowItWorks").GetComponent<TextMesh>().text.Replace("\n", ""));
		Assert.True(GameObject.Find("TaleInstructions").GetComponent<AudioSource>().isPlaying);
		// The navigation button opens a question: a tap on answer 1 opens nothing, and only answer
		// 0 opens the video.
		player.Execute("tap ButtonNav");
		player.Execute("tap 1");
		player.Execute("wait 1");
		Assert.Empty(Host.OpenedUrls);
		player.Execute("tap ButtonNav");
		player.Execute("tap 0");
		Assert.Equal(new[] { "https://www.youtube.com/watch?v=932gxEw2ddA" }, Host.OpenedUrls);
		player.Execute("tap ButtonHome");
		Assert.Equal("ChooseInfo", player.Level);
	}

	[Fact]
	public void TheGalleryShowsATilePerTaleServedAndOpensTheStoreOfThePlatformAfterTheGate()
	{
		using (GalleryServer server = new GalleryServer())
		{
			// The server is disposed at the end of the using block, after the taps that need its
			// data.
			MenuGallery.URL_DATA = server.Address + "news/stories.php?id=";
			Player player = Boot();
			player.Execute("tap ButtonGallery");
			player.Execute("wait 2");

			Assert.Equal(new[] { "The seal who wanted \nto fly ", "A garden for the \ngiant ", "The moon goes on \nholiday ", "Ten little drums " }, Texts("CommonText(Clone)"));
			foreach (Component c in Host.LiveComponents())
				if (c.name == "CommonImage(Clone)" && c is GUITexture) Assert.Equal(3, ((GUITexture)c).texture.height);
			Assert.DoesNotContain("TxtLoading", player.Show());

			// Tapping the first tile only opens the question, and no store link opens until answer
			// 0 is tapped.
			player.Execute("tap 280 520");
			Assert.Empty(Host.OpenedUrls);
			player.Execute("tap 0");
			player.Execute("wait 2");
			// With the platform set to iPhone, the second tile opens the other store's link. The
			// platform is restored in finally.
			Application.platform = RuntimePlatform.IPhonePlayer;
			try
			{
				player.Execute("tap 630 520");
				player.Execute("tap 0");
			}
			finally
			{
				Application.platform = RuntimePlatform.LinuxPlayer;
			}
			Assert.Equal(new[] { "https://googleplay.example/tale1", "https://appstore.example/tale2" }, Host.OpenedUrls);
		}
	}

	[Fact]
	public void TheGalleryShowsTheErrorTextWhenTheServerDoesNotAnswer()
	{
		GalleryServer server = new GalleryServer();
		// The server is disposed before use, so the request gets no answer and only the error text
		// appears, with no tiles.
		server.Dispose();
		MenuGallery.URL_DATA = server.Address + "news/stories.php?id=";
		Player player = Boot();
		player.Execute("tap ButtonGallery");
		player.Execute("wait 2");

		Assert.Equal(new[] { "Hay un fallo en la conexión a internet." }, Texts("TxtLoading"));
		Assert.Empty(Texts("CommonText(Clone)"));
	}

	/// <summary>
	/// The three wraps break near the width at a space, else at a '.' or ',', else at the width,
	/// and lose no character. MenuForParents looks ahead for a space first, up to 8 characters.
	/// </summary>
	[Theory]
	[InlineData(typeof(MenuInfo), 0)]
	[InlineData(typeof(MenuInstructions), 0)]
	[InlineData(typeof(MenuForParents), 8)]
	public void WrappingKeepsEveryCharacterAndEachLineWithinItsWidth(Type menu, int lookAhead)
	{
		// The object is created without running any constructor or field initialiser, so the call
		// tests the method on its arguments alone.
		object script = RuntimeHelpers.GetUninitializedObject(menu);
		MethodInfo wrap = menu.GetMethod("performTextFormatting", BindingFlags.Instance | BindingFlags.NonPublic);
		string stop = "aaaaaaaaaaaaaaaa,bbbbbbbbbbbbbbbbbbbbbbbbbbbbbb";
		// The inputs cover a sentence with a newline, 50 characters without a break, a comma as
		// the only stop, a short text with a newline, and 21 characters, one past the width.
		foreach (string text in new[] { "the cat sat on the mat and then it ran far away from home to see a big dog\nin the park by the old mill", new string('x', 50), stop, "Dear\nparents", new string('x', 21) })
		{
			string wrapped = (string)wrap.Invoke(script, new object[] { text, 20 });
			Assert.Equal(Visible(text), Visible(wrapped));
			// A line may exceed the width of 20 only by the menu's look-ahead.
			Assert.All(wrapped.Split('\n'), line => Assert.True(line.Length <= 20 + lookAhead, line));
		}
		// With no space in the text, the wrap breaks right after the comma, giving a first line of
		// 17 characters.
		Assert.StartsWith("aaaaaaaaaaaaaaaa,\n", (string)wrap.Invoke(script, new object[] { stop, 20 }));
	}
}
