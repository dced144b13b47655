using UnityEngine;
using System.IO;

/// <summary>
/// The tale's manager: one instance for the whole run, kept across levels. It names the levels,
/// loads them through the loading level, keeps the player's settings in PlayerPrefs and counts
/// the surprises and challenges found on each sheet.
/// </summary>
public class SCTaleManager : MonoBehaviour
{
	/// <summary>
	/// The values are the language indexes of the TaleConfig.TaleStrings tables.
	/// </summary>
	public enum Language { English = 0, Spanish = 1, French = 5, Chinese = 6, Catalan = 10 }
	public enum DifficultyLevel { Basic, Advanced }
	public enum ReadingMode { NarrationOn, NarrationOff, NarrationOnWithoutInteraction, NarrationOffWithoutInteraction }
	public enum MusicMode { MusicOn, MusicOff }
	public enum Gender { Male, Female }
	public enum FontType { Type0, Type1 }

	/// <summary>
	/// The level names of the tale. LevelReadSheets are also the names of the pages of the read
	/// menu.
	/// </summary>
	public class SCTaleDescriptor
	{
		public string LevelLoading = "Loading";
		public string LevelHomeMenu = "HomeMenu";
		public string LevelIntroSettings = "IntroSettings";
		public string LevelReadContinue = null;
		public string LevelReadMenu = "ReadMenu";
		public string[] LevelReadSheets = { "Sheet01", "Sheet02", "Sheet03", "Sheet04", "Sheet05",
			"Sheet06", "Sheet07", "Sheet08", "Sheet09", "Sheet10" };
		public string LevelEnding = "Ending";
		public string LevelGameMenu = "GameMenu";
		public string LevelPlayMenu = "PlayMenu";
		public string LevelPlayMemory = "PlayMemory";
		public string LevelPlayQuiz = "PlayQuiz";
		public string LevelFinalScore = "FinalScore";
		public string LevelPlayDress = "PlayDress";
		public string LevelPlayDressMenu = "PlayDressMenu";
		public string LevelPlayDraw = "PlayDraw";
		public string LevelPlayDrawMenu = "PlayDrawMenu";
		public string LevelPlayDrawSubmenuSheets = "PlayDrawSubmenuSheets";
		public string LevelSetAvatarMenu = "SetAvatarMenu";
		public string LevelSetAvatar = "SetAvatar";
		public string LevelTrackSelection = "TrackSelection";
		public string LevelRecordAudio = "RecordAudio";
		public string LevelSettings = "Settings";
		public string LevelGallery = "Gallery";
		public string LevelChooseInfo = "ChooseInfo";
		public string LevelInfo = "Info";
		public string LevelInstructions = "Instructions";
		public string LevelForParents = "ForParents";
		public TaleConfig.Strings Strings = new TaleConfig.TaleStrings();
	}

	public static float FadeTransitionTime = 0.5f;
	public static FontType font = FontType.Type0;
	public static FeedbackMessage Feedback;

	private static readonly string KEY_LANGUAGE = "LANGUAGE";
	private static readonly string KEY_DIFFICULTY = "DIFFICULTY";
	private static readonly string KEY_READING_MODE = "READING_MODE";
	private static readonly string KEY_MUSIC = "MUSIC";
	private static readonly string KEY_AVATAR_GENDER = "AVATAR_GENDER";
	private static readonly string KEY_CUSTOM_AVATAR = "CUSTOM_AVATAR";
	private static readonly string KEY_CUSTOM_AVATAR_SCALE = "CUSTOM_AVATAR_SCALE";
	private static readonly string KEY_CUSTOM_AUDIO = "CUSTOM_AUDIO";

	/// <summary>Bytes a recorded track may take: 30 s of 16-bit mono sound at 44.1 kHz.</summary>
	private static readonly long TRACK_RECORD_BYTES = 30L * 44100 * 2;

	private static readonly string SHARE_EMAIL = "mailto:?body=";
	private static readonly string CONTACT_EMAIL = "mailto:contact@example.com";
	private static readonly string REVIEW_APP_STORE = "itms-apps://itunes.apple.com/app/id000000000";
	private static readonly string REVIEW_GOOGLE_PLAY = "market://details?id=com.example.tale";

	private static SCTaleManager sInstance;

	public SCTaleDescriptor Descriptor = new SCTaleDescriptor();
	public AudioClip ButtonClickSound;

	public string NextLevelToLoad;
	public string PreviousSheetName;
	public Texture Avatar01;
	public Texture Avatar02;
	public int SceneToEdit;
	public int ScreenToEdit;
	public Texture SceneImage;
	public DialogController DialogToEdit;

	private bool mBeginningScreenShown;
	private bool mIngameNavigation;
	private SCTaleSheetController mCurrentSheetController;
	private AudioSource mClickSource;
	private bool[] mSurprises = new bool[10];
	private bool[][] mChallenges = { new bool[10], new bool[10] };

	/// <summary>
	/// The manager of the level, or a new one kept across levels when the level has none.
	/// </summary>
	public static SCTaleManager Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = (SCTaleManager)Object.FindObjectOfType(typeof(SCTaleManager));
				if (sInstance == null)
				{
					sInstance = new GameObject("SCTaleManager").AddComponent<SCTaleManager>();
				}
			}
			return sInstance;
		}
	}

	private void Awake()
	{
		if (sInstance != null && sInstance != this)
		{
			Destroy(gameObject);
			return;
		}
		sInstance = this;
		DontDestroyOnLoad(gameObject);
		Feedback = gameObject.AddComponent<FeedbackMessage>();
	}

	/*----------------------------
	 * Levels
	 *------------------------------*/

	/// <summary>
	/// Opens the loading level, whose MenuLoadingScreen then loads the level asked for.
	/// </summary>
	public void LoadLevel(string level)
	{
		NextLevelToLoad = level;
		Application.LoadLevel(Descriptor.LevelLoading);
	}

	public void LoadNextLevel()
	{
		LoadLevel(NextLevelToLoad);
	}

	/// <summary>
	/// A sheet makes itself the current one when it opens: it is the sheet Continue opens.
	/// </summary>
	public void SetCurrentSheetController(SCTaleSheetController controller)
	{
		mCurrentSheetController = controller;
		if (controller != null)
		{
			Descriptor.LevelReadContinue = Descriptor.LevelReadSheets[(int)controller.CurrentSheet];
		}
	}

	public void ResetNavigationFlags()
	{
		mIngameNavigation = false;
	}

	/// <summary>
	/// The page itself starts this navigation, so the side menu broadcast leaves it alone.
	/// </summary>
	public void BroadcastIngameNavigationStarted()
	{
		mIngameNavigation = true;
	}

	public void BroadcastSideMenuNavigationStarted()
	{
		if (!mIngameNavigation && mCurrentSheetController != null)
		{
			mCurrentSheetController.OnSideMenuNavigationStarted();
		}
	}

	/*----------------------------
	 * Settings
	 *------------------------------*/

	public bool IsTouchDevice
	{
		get { return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android; }
	}

	public Language GetLanguage()
	{
		return (Language)PlayerPrefs.GetInt(KEY_LANGUAGE, (int)Language.Spanish);
	}

	public void SetLanguage(Language language)
	{
		PlayerPrefs.SetInt(KEY_LANGUAGE, (int)language);
	}

	/// <summary>
	/// The language code of the dialogs; Chinese reads the Spanish texts, as the menus do.
	/// </summary>
	public string GetLanguageStringForDialog()
	{
		switch (GetLanguage())
		{
			case Language.English: return "en";
			case Language.French: return "fr";
			case Language.Catalan: return "ca";
			default: return "es";
		}
	}

	public DifficultyLevel Difficulty
	{
		get { return (DifficultyLevel)PlayerPrefs.GetInt(KEY_DIFFICULTY, (int)DifficultyLevel.Basic); }
		set { PlayerPrefs.SetInt(KEY_DIFFICULTY, (int)value); }
	}

	public ReadingMode GetReadingMode()
	{
		return (ReadingMode)PlayerPrefs.GetInt(KEY_READING_MODE, (int)ReadingMode.NarrationOn);
	}

	public void SetReadingMode(ReadingMode mode)
	{
		PlayerPrefs.SetInt(KEY_READING_MODE, (int)mode);
	}

	/// <summary>
	/// The music on UI_TaleMusic follows this setting.
	/// </summary>
	public MusicMode Music
	{
		get { return (MusicMode)PlayerPrefs.GetInt(KEY_MUSIC, (int)MusicMode.MusicOn); }
		set { PlayerPrefs.SetInt(KEY_MUSIC, (int)value); }
	}

	public Gender GetAvatarGender()
	{
		return (Gender)PlayerPrefs.GetInt(KEY_AVATAR_GENDER, (int)Gender.Female);
	}

	public void SetAvatarGender(Gender gender)
	{
		PlayerPrefs.SetInt(KEY_AVATAR_GENDER, (int)gender);
	}

	public bool CustomAvatarPhoto
	{
		get { return PlayerPrefs.GetInt(KEY_CUSTOM_AVATAR, 0) == 1; }
		set { PlayerPrefs.SetInt(KEY_CUSTOM_AVATAR, value ? 1 : 0); }
	}

	public Vector3 CustomAvatarPhotoScale
	{
		get { return PlayerPrefs.HasKey(KEY_CUSTOM_AVATAR_SCALE) ? PlayerPrefsCustom.GetVector3(KEY_CUSTOM_AVATAR_SCALE) : Vector3.one; }
		set { PlayerPrefsCustom.SetVector3(KEY_CUSTOM_AVATAR_SCALE, value); }
	}

	public bool PlayCustomAudio
	{
		get { return PlayerPrefs.GetInt(KEY_CUSTOM_AUDIO, 0) == 1; }
	}

	public void SetPlayCustomAudio(bool play)
	{
		PlayerPrefs.SetInt(KEY_CUSTOM_AUDIO, play ? 1 : 0);
	}

	public bool IsBeginningScreenShown()
	{
		return mBeginningScreenShown;
	}

	public void SetBeginningScreenShown(bool shown)
	{
		mBeginningScreenShown = shown;
	}

	/*----------------------------
	 * Sounds
	 *------------------------------*/

	public void SetButtonClickSound()
	{
		if (mClickSource == null)
		{
			mClickSource = gameObject.AddComponent<AudioSource>();
		}
		mClickSource.clip = ButtonClickSound != null ? ButtonClickSound : (AudioClip)Resources.Load("sounds/fx_button_click");
	}

	public void PlayButtonClickSound()
	{
		if (mClickSource != null)
		{
			mClickSource.Play();
		}
	}

	/*----------------------------
	 * Counters
	 *------------------------------*/

	/// <summary>
	/// Surprises found on all sheets, or challenges passed on all sheets at the current difficulty.
	/// </summary>
	public int GetCounter(SCScoreAnimator.Type type)
	{
		bool[] found = type == SCScoreAnimator.Type.Surprise ? mSurprises : mChallenges[(int)Difficulty];
		int count = 0;
		foreach (bool f in found)
		{
			if (f) count++;
		}
		return count;
	}

	/// <summary>
	/// Counts the controller's sheet once per type (and per difficulty for challenges); true only
	/// when the count changed.
	/// </summary>
	public bool IncrementCounter(SCTaleSheetController controller, SCScoreAnimator.Type type)
	{
		int sheet = (int)controller.CurrentSheet;
		bool[] found = type == SCScoreAnimator.Type.Surprise
			? mSurprises
			: mChallenges[controller.GetChallenge() == SCTaleSheetController.Challenge.Advanced ? 1 : 0];
		if (sheet < 0 || found[sheet])
		{
			return false;
		}
		found[sheet] = true;
		return true;
	}

	/*----------------------------
	 * Files
	 *------------------------------*/

	public string GetFilePath(string fileName)
	{
		return Path.Combine(Application.persistentDataPath, fileName);
	}

	/// <summary>
	/// The recorded voice of a sheet's dialog screen, or the name of its default clip.
	/// </summary>
	public string GetDialogAudioFilename(int sheet, int screen, bool custom)
	{
		string name = "tale01Sheet" + sheet.ToString("00") + "_" + screen.ToString("00");
		return custom ? GetFilePath(name + ".wav") : name;
	}

	public bool isTrackRecordSpaceAvailable()
	{
		DriveInfo drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath)));
		return drive.AvailableFreeSpace > TRACK_RECORD_BYTES;
	}

	/*----------------------------
	 * Sharing
	 *------------------------------*/

	public void PerformShareEmail()
	{
		// The third share text of a language is the e-mail's.
		string[] share = Descriptor.Strings.GetLocalizedSocialNetworksShareString((int)GetLanguage());
		Application.OpenURL(SHARE_EMAIL + System.Uri.EscapeDataString(share[2]));
	}

	public void PerformContactEmail()
	{
		Application.OpenURL(CONTACT_EMAIL);
	}

	public void PerformReview()
	{
		Application.OpenURL(Application.platform == RuntimePlatform.Android ? REVIEW_GOOGLE_PLAY : REVIEW_APP_STORE);
	}
}
