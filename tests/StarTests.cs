/*
 * Covers the avatar screens: choosing and remembering the avatar, taking a photo with the camera,
 * dressing the avatar and recording a voice for each narrated screen. Each helper returns a player
 * on one screen: AvatarMenu, TrackSelection after it, and TakePhoto on the shot just taken. Static
 * switches on Microphone and WebCamTexture are changed for single tests and set back. Recordings
 * are followed from save through playback on a sheet to deletion, and to the label that switches
 * back to the default voices.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StarTests : Fixture
{
	// The recording level's OnGUI buttons, at screen points (origin bottom left).
	const string Record = "tap 400 360", Play = "tap 560 360", Save = "tap 720 360", Delete = "tap 880 360";

	Player AvatarMenu()
	{
		Player player = Boot();
		player.Execute("tap ButtonBeTheStar");
		Assert.Equal("SetAvatarMenu", player.Level);
		return player;
	}

	/// <summary>The photo screen after the countdown, with the shot on the mask.</summary>
	Texture2D TakePhoto(Player player)
	{
		// Category3 opens the camera level. After a second the picture is taken, and 4.5 s later
		// the mask holds the shot as a Texture2D.
		player.Execute("tap Category3");
		Assert.Equal("SetAvatar", player.Level);
		Wait(1);
		player.Execute("tap ButtonTakePicture");
		Wait(4.5f);
		return (Texture2D)GameObject.Find("CameraMask").renderer.material.mainTexture;
	}

	Player TrackSelection()
	{
		Player player = AvatarMenu();
		player.Execute("tap ButtonRecordVoice");
		Assert.Equal("TrackSelection", player.Level);
		return player;
	}

	/// <summary>The play menu (another level) opens these levels.</summary>
	static void Open(string level)
	{
		// Loads the level directly and lets it run 0.2 s.
		SCTaleManager.Instance.LoadLevel(level);
		Wait(0.2f);
	}

	[Fact]
	public void TheAvatarChosenIsShownAgainAfterARestart()
	{
		Player player = AvatarMenu();
		Assert.Contains("button ButtonRecordVoice", player.Show());
		player.Execute("tap Category2");
		// Category2 stores gender 0. After a restart, the boy is shown as selected and the gender
		// reads Male.
		Assert.Equal(0, PlayerPrefs.GetInt("AVATAR_GENDER"));

		player = AvatarMenu();
		Assert.NotNull(GameObject.Find("SelectionBoy"));
		Assert.Null(GameObject.Find("SelectionGirl"));
		Assert.Equal(SCTaleManager.Gender.Male, SCTaleManager.Instance.GetAvatarGender());
		player.Execute("tap BtnBack");
		Assert.Equal("HomeMenu", player.Level);
	}

	[Fact]
	public void WithoutAMicrophoneTheVoiceButtonIsHidden()
	{
		Microphone.Present = false;
		try
		{
			string shown = AvatarMenu().Show();
			Assert.DoesNotContain("ButtonRecordVoice", shown);
			Assert.DoesNotContain("TextRecord", shown);
		}
		finally
		{
			// Microphone.Present is static, so it is restored even if an assertion fails.
			Microphone.Present = true;
		}
	}

	[Fact]
	public void AnAcceptedPhotoIsSavedAndShownOnTheAvatar()
	{
		Player player = AvatarMenu();
		// The camera delivers another size than the 640 x 480 asked for.
		WebCamTexture.DeliveredWidth = 1280;
		WebCamTexture.DeliveredHeight = 720;
		Texture2D shot;
		try
		{
			shot = TakePhoto(player);
		}
		finally
		{
			// Reset even if taking the photo throws, so the delivered size does not carry into
			// other tests.
			WebCamTexture.DeliveredWidth = WebCamTexture.DeliveredHeight = 0;
		}
		player.Execute("tap ButtonAcceptPicture");
		Wait(1);

		Assert.Equal("SetAvatarMenu", player.Level);
		Assert.True(File.Exists(SCTaleManager.Instance.GetFilePath("customAvatar.png")));
		Assert.NotNull(GameObject.Find("SelectionCamera"));
		Texture2D photo = (Texture2D)GameObject.Find("CustomAvatar").renderer.material.mainTexture;
		// The saved photo keeps the delivered width of 1280 and the very pixels of the shot.
		Assert.Equal(1280, photo.width);
		Assert.Equal(shot.GetPixels(), photo.GetPixels());
	}

	[Fact]
	public void ADiscardedPhotoSavesNothing()
	{
		Player player = AvatarMenu();
		TakePhoto(player);
		player.Execute("tap ButtonDiscardPicture");
		// Discarding puts the live WebCamTexture back on the mask and offers the shot again.
		Assert.IsType<WebCamTexture>(GameObject.Find("CameraMask").renderer.material.mainTexture);
		Assert.Contains("button ButtonTakePicture", player.Show());

		player.Execute("tap BtnBack");
		Wait(1);
		Assert.Equal("SetAvatarMenu", player.Level);
		// Going back after a discard leaves no file and no custom avatar.
		Assert.False(File.Exists(SCTaleManager.Instance.GetFilePath("customAvatar.png")));
		Assert.Null(GameObject.Find("CustomAvatar"));
	}

	[Fact]
	public void ClothesAreWornAndRemovedOnTheirLayer()
	{
		Player player = Boot();
		Open(SCTaleManager.Instance.Descriptor.LevelPlayDressMenu);
		player.Execute("tap AvatarBlacky");
		Assert.Equal("PlayDress", player.Level);
		// Picking this avatar in the dress menu sets the gender to Male.
		Assert.Equal(SCTaleManager.Gender.Male, SCTaleManager.Instance.GetAvatarGender());

		// The pop-up keeps taps from the wardrobe until it is closed.
		player.Execute("tap ItemHatRed");
		Assert.Null(GameObject.Find("HatRed(Clone)"));
		player.Execute("tap ButtonClosePopUp");
		Assert.Null(GameObject.Find("PopUpHowToPlay"));

		player.Execute("tap ItemHatRed");
		player.Execute("tap ItemShirtGreen");
		player.Execute("tap ItemHatBlue");
		// A second hat replaces the first on PivotHat. The shirt on its own layer stays.
		Assert.Null(GameObject.Find("HatRed(Clone)"));
		Assert.Equal("PivotHat", GameObject.Find("HatBlue(Clone)").transform.parent.name);
		player.Execute("tap ButtonRemoveHat");
		Assert.Null(GameObject.Find("HatBlue(Clone)"));
		Assert.NotNull(GameObject.Find("ShirtGreen(Clone)"));
		player.Execute("tap ButtonResetAvatar");
		// Reset removes every piece worn, including the shirt.
		Assert.Null(GameObject.Find("ShirtGreen(Clone)"));
	}

	[Fact]
	public void TheMaskFadesAndTheIPadPlaysItsDialog()
	{
		Player player = Boot();
		Open(SCTaleManager.Instance.Descriptor.LevelPlayDress);
		Uni2DSprite mask = GameObject.Find("Mask").GetComponent<Uni2DSprite>();
		Wait(0.5f);
		// Half a second in, the mask is mid-fade. After the tap and 1.1 s more, it is all but
		// clear.
		Assert.InRange(mask.VertexColor.a, 0.4f, 0.9f);
		Wait(0.6f);
		player.Execute("tap Mask");
		Wait(1.1f);
		Assert.InRange(mask.VertexColor.a, 0f, 0.05f);

		player.Execute("tap IPad");
		Assert.Contains("text DialogUI: How to play", player.Show());
	}

	[Fact]
	public void ATrackOpensTheRecordingOfItsSheetAndScreen()
	{
		Player player = TrackSelection();
		Assert.Contains("text TextUsingDefaultSounds", player.Show());
		// A track per screen that its sheet narrates: four on sheet 2, three on sheet 1.
		Assert.Null(GameObject.Find("Track01_04"));
		player.Execute("tap Track02_04");

		Assert.Equal("RecordAudio", player.Level);
		string shown = player.Show();
		Assert.Contains("text TextSceneNumber: Escena 02", shown);
		Assert.Contains("text TextDialogNumber: Diálogo 04", shown);
		// The screen shows the sheet's own image and its scene and dialog numbers.
		Assert.Equal("Sheet02", GameObject.Find("ImageSheet").guiTexture.texture.name);
	}

	[Fact]
	public void ARecordingIsSavedFoundPlayedAndDeleted()
	{
		Player player = TrackSelection();
		player.Execute("tap Track02_03");
		SCTaleManager manager = SCTaleManager.Instance;
		manager.SetReadingMode(SCTaleManager.ReadingMode.NarrationOnWithoutInteraction);

		player.Execute(Record);
		// Recording switches narration off so the sheet's voice does not play, and stopping brings
		// back the mode set before.
		Assert.Equal(SCTaleManager.ReadingMode.NarrationOff, manager.GetReadingMode());
		Assert.Contains("text DialogUI: Sheet02 Dialog_Narration 3", player.Show());
		Wait(0.5f);
		player.Execute(Record);
		Assert.Equal(SCTaleManager.ReadingMode.NarrationOnWithoutInteraction, manager.GetReadingMode());
		player.Execute(Save);
		// The saved file is found by sheet 2, dialog 3, custom.
		string file = manager.GetDialogAudioFilename(2, 3, true);
		Assert.True(File.Exists(file));
		// Saving turns custom voices on, and the selection screen then says so.
		Assert.True(manager.PlayCustomAudio);

		player.Execute("tap ButtonHome");
		Assert.Contains("text TextUsingCustomSounds", player.Show());
		player.Execute("tap Track02_03");
		AudioSource voice = GameObject.Find("RecordAudio").audio;
		// About half a second was recorded, so the clip's length falls between 0.5 s and 0.9 s.
		Assert.InRange(voice.clip.length, 0.5f, 0.9f);

		// Stopped and played again, the voice plays past the end of the first playback.
		player.Execute(Play);
		Wait(0.1f);
		player.Execute(Play);
		Assert.False(voice.isPlaying);
		player.Execute(Play);
		Wait(0.4f);
		Assert.True(voice.isPlaying);

		// After the playback ends, deleting removes the file and clears the clip.
		Wait(1);
		player.Execute(Delete);
		Assert.False(File.Exists(file));
		Assert.Null(voice.clip);
	}

	[Fact]
	public void ARecordingStopsWhenTheDialogMovesOnAndIsTheVoiceOfItsSheet()
	{
		Player player = TrackSelection();
		player.Execute("tap Track01_01");
		player.Execute(Record);
		Wait(0.5f);
		// A tap that moves the dialog on ends the recording.
		player.Execute("tap 400 200");
		Assert.False(Microphone.IsRecording(null));
		player.Execute(Save);

		SCTaleManager.Instance.LoadLevel("Sheet01");
		Wait(0.2f);
		Assert.Equal("Sheet01 Dialog_Narration 1", DialogUI.dui.guiText.text);
		AudioClip voice = DialogUI.dui.audio.clip;
		float[] samples = new float[voice.samples];
		voice.GetData(samples, 0);
		// Sheet01's first line now plays the saved recording, which has at least one sample other
		// than zero.
		Assert.Contains(samples, sample => sample != 0);
	}

	[Fact]
	public void TheVoicesLabelSwitchesBackToTheDefaultVoices()
	{
		Player player = TrackSelection();
		player.Execute("tap Track01_01");
		player.Execute(Record);
		Wait(0.5f);
		player.Execute(Record);
		player.Execute(Save);
		player.Execute("tap ButtonHome");

		// With the microphone unplugged, the saved recording's screen still opens.
		Microphone.Present = false;
		// The microphone is switched off only for this tap. A track with a saved recording still
		// opens its screen, with its clip loaded.
		player.Execute("tap Track01_01");
		Microphone.Present = true;
		Assert.Equal("RecordAudio", player.Level);
		Assert.NotNull(GameObject.Find("RecordAudio").audio.clip);
		player.Execute("tap ButtonHome");

		// Tapping the custom label turns custom voices off and shows the default label in its
		// place.
		player.Execute("tap TextUsingCustomSounds");
		Assert.False(SCTaleManager.Instance.PlayCustomAudio);
		string shown = player.Show();
		Assert.Contains("text TextUsingDefaultSounds", shown);
		Assert.DoesNotContain("text TextUsingCustomSounds", shown);

		SCTaleManager.Instance.LoadLevel("Sheet01");
		Wait(0.2f);
		AudioClip voice = DialogUI.dui.audio.clip;
		float[] samples = new float[voice.samples];
		voice.GetData(samples, 0);
		// The voice is told apart by its samples: the recording had a non-zero sample, and the
		// clip loaded now has none.
		Assert.DoesNotContain(samples, sample => sample != 0);
	}
}
