/*
 * This class sets the text on each "screen" - it depends heavily on the current language
 * so you must call SetLocalizedText() whenever the language changes.
 */

using System;
using UnityEngine;

/// <summary>
/// Puts localized strings into the labels and scripts of whichever screen is loaded, in the
/// language that SCTaleManager currently reports. SetLocalizedText builds a LocalizedText, which
/// reads one flat string array for that language from the tale descriptor and deals out consecutive
/// entries to per-screen holder objects. The TextProfile passed in then decides which scene objects
/// are looked up by name and which of those strings they receive. Object names live in the private
/// constants below and are re-exposed per screen by the Defaults_ nested classes, while the Strings
/// nested classes carry the values. A single lazily created instance is reachable through Instance,
/// and the class keeps no state besides it.
/// </summary>
public class CyraBexUI
{
	/// <summary>
	/// Backing field for Instance: it is filled on the first read of Instance and is not reset
	/// anywhere in this class.
	/// </summary>
	static CyraBexUI sInstance;
    /// <summary>
    /// Public, so other code can still create separate instances; since the class has no instance
    /// fields, they all behave the same as Instance.
    /// </summary>
    public CyraBexUI() { }

	/// <summary>
	/// Each constant is the name handed to GameObject.Find, so it must match the scene object's
	/// name exactly. A value containing '/' is a hierarchy path, which Find walks downward:
	/// "ButtonPlay/TextPlay" finds the child TextPlay under an object named ButtonPlay.
	/// </summary>
	private static readonly String TextUISheet             = "TextSheet";
	private static readonly String TextUICharacters        = "TextCharacters";
	private static readonly String TextUIEmpty             = "TextEmpty";

	private static readonly String TextTitle               = "TextTitle";
	private static readonly String TextByFenreVik     = "TextByFenreVik";
	
	/// <summary>
	/// Button captions sit as children of their button object, so these use parent/child paths.
	/// </summary>
	private static readonly String TextUIButtonPlayAnd        = "ButtonPlay/TextAnd";
	private static readonly String TextUIButtonPlayLearn      = "ButtonPlay/TextLearn";
	private static readonly String TextUIButtonPlayPlay       = "ButtonPlay/TextPlay";

	private static readonly String TextUIButtonContinue       = "ButtonReadContinue/TextContinue";

	private static readonly String TextUIButtonReadSelectPage1 = "ButtonReadSelect/TextSelectPage1";
	private static readonly String TextUIButtonReadSelectPage2 = "ButtonReadSelect/TextSelectPage2";
	
	private static readonly String TextUIButtonLanguage  = "ButtonLanguage/TextLanguage";
	private static readonly String TextUIButtonAge     = "ButtonAge/TextAge";

	private static readonly String TextUIButtonReadStartAnd   = "ButtonReadStart/TextAnd";
	private static readonly String TextUIButtonReadStartRead  = "ButtonReadStart/TextRead";
	private static readonly String TextUIButtonReadStartSmile = "ButtonReadStart/TextSmile";

	private static readonly String TextUIButtonBeTheStar         = "ButtonBeTheStar/TextBeTheStar";
	private static readonly String TextUIButtonSettings         = "ButtonSettings/TextSettings";

	private static readonly String TextUIButtonForParents        = "ButtonForParents/TextForParents";

	private static readonly String TextUISettings                 = "TextSettings";
	private static readonly String TextUILanguage              = "TextLanguage";
	private static readonly String TextUIAge                 = "TextAgePopup";
	private static readonly String TextUIAgeSmall              = "TextAgeSmall";
	private static readonly String TextUIAgeBig                = "TextAgeBig";

	private static readonly String TextUITitleReadingMode      = "TextReadingMode";
	private static readonly String TextUIReadNarrationOn	      = "TextReadNarrationOn";
	private static readonly String TextUIReadNarrationOff       = "TextReadNarrationOff";
	private static readonly String TextUIInteraction           = "TextInteraction";
	private static readonly String TextUIInteractionOn	      = "TextInteractionOn";
	private static readonly String TextUIInteractionOff	       = "TextInteractionOff";

	private static readonly String TextUIMusic                    = "TextMusic";

	private static readonly String TextUIPopupInteraction       = "TextPopupInteraction";
	private static readonly String TextUIPopupYes	              = "TextPopupYes";
	private static readonly String TextUIPopupNo	              = "TextPopupNo";

	/// <summary>
	/// Same string as TextTitle, so the play menu title and the home menu title must both be named
	/// TextTitle in their scenes.
	/// </summary>
	private static readonly String TextUIPlayMenuTitle        = "TextTitle";
	private static readonly String TextUIPlayDressLearn       = "TextDressLearn";
	private static readonly String TextUIPlayMemoryLearn      = "TextMemoryLearn";
	private static readonly String TextUIPlayPaintSmile       = "TextPaintSmile";
	private static readonly String TextUIPlayArrangeSmile     = "TextArrangeSmile";

	private static readonly String TextGameMemoryStringLevel = "LocalizedLevelString";
	private static readonly String TextInformation            = "TextInformacion";

	/// <summary>
	/// Both titles share one path; the Info case writes this object's GUIText, while the
	/// Instructions case writes its TextMesh.
	/// </summary>
	private static readonly String TextTitleCredits          = "Screen01/Title";
	private static readonly String TextTitleHowItWorks       = "Screen01/Title";
	private static readonly String TextInstructions          = "TextInstructions";
	private static readonly String TextInstructionsVideo     = "TextInstructionsVideo";
	private static readonly String TextInstructionsBack      = "TextInstructionsBack";
	
	private static readonly String TextForParents              = "TextForParents";
	
	/// <summary>
	/// These repeat the values of TextForParents and TextInstructions, so the choose-info screen
	/// looks up the same object names as those screens.
	/// </summary>
	private static readonly String TextInfoForParents    = "TextForParents";
	private static readonly String TextInfoInstructions    = "TextInstructions";
	private static readonly String TextInfoCredits    = "TextCredits";

	private static readonly String TextTitleChooseInfo   = "TextTitleChooseInfo";

	private static readonly String TextTitleGallery = "TextTitleGallery";




	// ------------------------------------------------------------------------ STATIC METHODS --- //

	public static string BuildParagraph( string text )
	{
		// Every occurrence of the TaleConfig.Strings.NEWLINE marker becomes a real line break, and
		// text without markers comes back unchanged. A null text throws on the Replace call.
		return text.Replace( TaleConfig.Strings.NEWLINE, "\n" );
	}
	
	/// <summary>
	/// Unlike the single-string overload, this one removes NEWLINE markers instead of turning them
	/// into breaks, so breaks come only from element boundaries. Each element is followed by '\n',
	/// including the last one: {"A","B"} gives "A\nB\n". An empty array gives an empty string, and
	/// a null element throws.
	/// </summary>
	public static string BuildParagraph( String[] text )
	{
		int length = 0;
		
		// The first pass only sizes the StringBuilder. Its capacity is a hint, because the added
		// '\n' characters and the removed markers change the final length, and the builder grows
		// as needed.
		foreach( String line in text )
		{
			length += line.Length;
		}
		
		var sb = new System.Text.StringBuilder( length );
		
		foreach( String line in text )
		{
			sb.Append( line.Replace(TaleConfig.Strings.NEWLINE, string.Empty) )
				.Append( '\n' );
		}
		
		return sb.ToString();
	}

	/// <summary>
	/// Created on first access and then returned each time after that.
	/// </summary>
	public static CyraBexUI Instance
	{
		get
		{
			if( sInstance == null )
			{
				sInstance = new CyraBexUI();
			}
			return sInstance;
		}
	}
	
	// ---- /STATIC METHODS --- //



	// ---------------------------------------------------------------------- PUBLIC METHODS --- //

	public void SetLocalizedText( TextProfile profile )
	{
		// The whole string table is rebuilt on every call, even though each profile uses only a
		// few entries. The language is read at the moment of the call, which is why a language
		// change needs a fresh call.
		LocalizedText text = new LocalizedText( SCTaleManager.Instance.GetLanguage() );
		switch( profile )
		{
			// This branch catches Invalid, PlayGameTidy, PlayGamePaint, PlayGameDress and any
			// out-of-range cast value, because none of them has a case below.
			default:
			throw new UnityException( "Unhandled profile found. CyraBexUI attempting to configure scene with profile " + profile );
			
			// Every home menu label goes through SetText, which only logs a warning when an object
			// is missing, so a scene that lacks some labels still gets the rest.
			case TextProfile.HomeMenu:
			Debug.Log( "Setting GUIText " + Defaults_HomeMenuUI.TextTitle );
			SetText( GameObject.Find( Defaults_HomeMenuUI.TextTitle ), text.homeMenu.TextTitle );
			SetText( GameObject.Find( Defaults_HomeMenuUI.TextByFenreVik ), text.homeMenu.TextByFenreVik );

			SetText( GameObject.Find( Defaults_HomeMenuUI.TextContinue ), text.homeMenu.TextContinue );
			SetText( GameObject.Find( Defaults_HomeMenuUI.TextBeTheStar ), text.homeMenu.TextBeTheStar );
			SetText( GameObject.Find( Defaults_HomeMenuUI.TextSettings ), text.homeMenu.TextSettings );
			// The language button caption and the language popup title get the same TextLanguage
			// string; the age button and age popup likewise share TextAge.
			SetText( GameObject.Find( Defaults_HomeMenuUI.TextLanguage ), text.homeMenu.TextLanguage );
			SetText( GameObject.Find( Defaults_HomeMenuUI.TextAge ), text.homeMenu.TextAge );

			SetText( GameObject.Find( Defaults_HomeMenuUI.TextSelectPage1 ), text.homeMenu.TextSelectPage1 );
			SetText( GameObject.Find( Defaults_HomeMenuUI.TextSelectPage2 ), text.homeMenu.TextSelectPage2 );
			
			// Of the play button's children, only TextPlay is written here, and it receives the
			// single TextPlayLearn1 string.
			SetText( GameObject.Find(Defaults_HomeMenuUI.TextPlay_ButtonPlay), text.homeMenu.TextPlayLearn1 );
			
			Debug.Log( "Setting GUIText " + text.homeMenu.TextLanguage );
			SetText( GameObject.Find(Defaults_HomeMenuUI.TextLanguagePopup), text.homeMenu.TextLanguage );
			
			SetText( GameObject.Find(Defaults_HomeMenuUI.TextAgePopup), text.homeMenu.TextAge );
			SetText( GameObject.Find(Defaults_HomeMenuUI.TextAgeSmall), text.homeMenu.TextAgeSmall );
			SetText( GameObject.Find(Defaults_HomeMenuUI.TextAgeBig), text.homeMenu.TextAgeBig );
			break;

			// These values were copied from the settings strings inside LocalizedText, so this
			// screen shows exactly the labels the settings screen shows.
			case TextProfile.ReadingMode:
			SetText( GameObject.Find(Defaults_ReadingModeUI.TextReadingMode), text.readingMode.TextReadingMode );
			SetText( GameObject.Find(Defaults_ReadingModeUI.TextReadNarrationOn), text.readingMode.TextReadNarrationOn );
			SetText( GameObject.Find(Defaults_ReadingModeUI.TextReadNarrationOff), text.readingMode.TextReadNarrationOff );
			SetText( GameObject.Find(Defaults_ReadingModeUI.TextReadInteraction), text.readingMode.TextInteraction );
			SetText( GameObject.Find(Defaults_ReadingModeUI.TextReadInteractionOn), text.readingMode.TextInteractionOn );
			SetText( GameObject.Find(Defaults_ReadingModeUI.TextReadInteractionOff), text.readingMode.TextInteractionOff );
			break;

			// The object found here is the home menu's BeTheStar button caption (see
			// Defaults_SetAvatarUI), and it receives the BeTheStar text.
			case TextProfile.SetAvatar:
			SetText( GameObject.Find(Defaults_SetAvatarUI.TextSetAvatar), text.setAvatar.TextSetAvatar );
			break;

			case TextProfile.Settings:
			SetText( GameObject.Find(Defaults_SettingsUI.TextSettings), text.settings.TextSettings );
			SetText( GameObject.Find(Defaults_SettingsUI.TextReadingMode), text.settings.TextReadingMode );
			SetText( GameObject.Find(Defaults_SettingsUI.TextReadNarrationOn), text.settings.TextReadNarrationOn );
			SetText( GameObject.Find(Defaults_SettingsUI.TextReadNarrationOff), text.settings.TextReadNarrationOff );
			SetText( GameObject.Find(Defaults_SettingsUI.TextReadInteraction), text.settings.TextInteraction );
			SetText( GameObject.Find(Defaults_SettingsUI.TextReadInteractionOn), text.settings.TextInteractionOn );
			SetText( GameObject.Find(Defaults_SettingsUI.TextReadInteractionOff), text.settings.TextInteractionOff );
			SetText( GameObject.Find(Defaults_SettingsUI.TextMusic), text.settings.TextMusic );	
			SetText( GameObject.Find(Defaults_SettingsUI.TextPopupInteraction), text.settings.TextPopupInteraction );
			SetText( GameObject.Find(Defaults_SettingsUI.TextPopupYes), text.settings.TextPopupYes );
			SetText( GameObject.Find(Defaults_SettingsUI.TextPopupNo), text.settings.TextPopupNo );
			
			// The font labels are found by literal names, not through Defaults_SettingsUI.
			SetText( GameObject.Find("TextFontType"), text.settings.TextFontType );			
			SetText( GameObject.Find("TextFont01On"), text.settings.TextFont01On );
			SetText( GameObject.Find("TextFont02On"), text.settings.TextFont02On );
			break;
			
			case TextProfile.PlayMenu:
			SetText( GameObject.Find(Defaults_PlayMenuUI.TextTitle), text.playMenu.TextPlayAndLearn );
			SetText( GameObject.Find(Defaults_PlayMenuUI.TextArrangeSmile), text.playMenu.TextArrangeSmile );
			SetText( GameObject.Find(Defaults_PlayMenuUI.TextDressLearn), text.playMenu.TextDressLearn );
			SetText( GameObject.Find(Defaults_PlayMenuUI.TextMemoryLearn), text.playMenu.TextMemoryLearn );
			SetText( GameObject.Find(Defaults_PlayMenuUI.TextPaintSmile), text.playMenu.TextPaintSmile );
			break;
			
			// PlayGameMemory, SelectDressAvatar and PainterMenu set nothing, but unlike the
			// default branch they do not throw.
			case TextProfile.PlayGameMemory:
			break;

			// The memory menu's labels are fields on an SLMemoryMenu component of "MainScript", so
			// they are assigned directly instead of through SetText. There is no null check: if
			// MainScript is absent, GetComponent is called on null and throws before any label is
			// set.
			case TextProfile.MemoryMenu:
			{
				SLMemoryMenu memoryGameMenu = GameObject.Find( "MainScript" ).GetComponent<SLMemoryMenu>();
				memoryGameMenu.lblBasic.Text = text.memoryMenu.Difficulty0;
				memoryGameMenu.lblAdvanced.Text = text.memoryMenu.Difficulty1;
				memoryGameMenu.lblDifficulty.Text = text.memoryMenu.TitleDifficulty;
				
				memoryGameMenu.lblGame0.Text = text.memoryMenu.Game0;
				memoryGameMenu.lblGame1.Text = text.memoryMenu.Game1;
				memoryGameMenu.lblGame.Text = text.memoryMenu.TitleGame;
			}
			break;
			
			// Only the score string is handed over; it reads the same "MainScript" object as the
			// memory menu and also has no null check.
			case TextProfile.MemoryFinalScore:
			{
				MemoryFinalScore memoryFinalScore = GameObject.Find( "MainScript" ).GetComponent<MemoryFinalScore>();
				memoryFinalScore.ScoreString = text.playGameMemory.ScoreText;
			}
			break;

			// Three of these four strings are copies made in LocalizedText (for-parents,
			// instructions and the credits title); only the screen title has its own array slot.
			case TextProfile.ChooseInfo:
			SetText( GameObject.Find(Defaults_ChooseInfoUI.TextForParents), text.chooseInfo.TextForParents );
			SetText( GameObject.Find(Defaults_ChooseInfoUI.TextInstructions), text.chooseInfo.TextInstructions );
			SetText( GameObject.Find(Defaults_ChooseInfoUI.TextCredits), text.chooseInfo.TextCredits );
			SetText( GameObject.Find(Defaults_ChooseInfoUI.TextTitle), text.chooseInfo.TextTitleChooseInfo );
			break;

			// The credits body is passed to MenuInfo as a paragraph. The title is written straight
			// into a GUIText, bypassing SetText, so a missing object throws here instead of
			// logging a warning.
			case TextProfile.Info:
			{
				MenuInfo info = GameObject.Find( "TaleMenuInfo" ).GetComponent<MenuInfo>();
				info.CreditsString =  text.info.TextCredits;
				GameObject.Find( Defaults_InfoMenuUI.TextTitleCredits).GetComponent<GUIText>().text =  text.info.TitleCredits;
			}

			break;

			// TaleInstructions is looked up first, so if it is absent the case throws before any
			// label is written. The title uses TextMesh, which SetText cannot handle because
			// SetText only writes GUIText.
			case TextProfile.Instructions:
			{
				MenuInstructions inst = GameObject.Find( "TaleInstructions" ).GetComponent<MenuInstructions>();
				SetText( GameObject.Find(Defaults_InstructionsMenuUI.TextInstructions), text.inst.TextInstructions );
				GameObject.Find( Defaults_InstructionsMenuUI.TextTitleHowItWorks).GetComponent<TextMesh>().text =  text.inst.TitleHowItWorks;
				inst.HowItWorksString =  text.inst.TextHowItWorks;
				SetText( GameObject.Find(Defaults_InstructionsMenuUI.TextInstructionsVideo ), text.inst.TextVideo );
				SetText( GameObject.Find(Defaults_InstructionsMenuUI.TextInstructionsBack ), text.inst.TextBack );
			}
			break;

			// The paragraph body goes into the MenuForParents script, while the title goes through
			// SetText as a normal label.
			case TextProfile.ForParents:
			{
				MenuForParents forParents = GameObject.Find( "TaleForParents" ).GetComponent<MenuForParents>();

				forParents.ForParentsString =  text.forParents.TextForParents;
				SetText( GameObject.Find(Defaults_ForParentsUI.TextForParents), text.forParents.TitleForParents );
			}

			break;

			// CategorySelection must exist: if it is absent, GetComponent is called on the null
			// result of Find and throws before any label is written.
			case TextProfile.BeTheStar:
			{
				MenuSelectDefaultAvatar beTheStar = GameObject.Find( "CategorySelection" ).GetComponent<MenuSelectDefaultAvatar>();
				SetText( GameObject.Find(Defaults_BeTheStarUI.TextSetAvatar ), text.beTheStar.TextSetAvatar );
				SetText( GameObject.Find(Defaults_BeTheStarUI.TextTitleBeTheStar ), text.beTheStar.TextTitleBeTheStar );
				SetText( GameObject.Find(Defaults_BeTheStarUI.TextRecord ), text.beTheStar.TextRecord );
			}
			break;
			
			case TextProfile.SelectDressAvatar:
			break;
			
			case TextProfile.PainterMenu:
			break;

			case TextProfile.Gallery:
			SetText( GameObject.Find(Defaults_Gallery.TextTitleGallery), text.gallery.TextTitleGallery );
			break;

			// Unlike the other cases, both lookups here are null-checked, so a scene with only one
			// of RecordAudio or MainScript still gets that part's strings and nothing throws.
			case TextProfile.RecordAudio:
			{
				var recordAudio = GameObject.Find("RecordAudio");
				if( null!=recordAudio )
				{
					var script = recordAudio.GetComponent<SingleMicrophoneCapture>();
					if( null!=script )
					{
						script.StringPlay = text.recordAudio.StringPlay;
						script.StringRecord = text.recordAudio.StringRecord;
						script.StringRecording = text.recordAudio.StringRecording;
						script.StringSave = text.recordAudio.StringSave;

						script.StringScene = text.recordAudio.StringScene;
						script.StringDialog = text.recordAudio.StringDialog;

						script.StringStop = text.recordAudio.StringStop;
						script.StringDelete = text.recordAudio.StringDelete;
					}
					recordAudio = null;
				}
				// The same variable is reused for the second object; MainScript is looked up
				// whether or not RecordAudio was found.
				recordAudio = GameObject.Find("MainScript");
				if( null!=recordAudio )
				{
					var script = recordAudio.GetComponent<SCTrackSelection>();
					if( null!=script )
					{
						// The two sound-source labels are objects whose .text is set, whereas the
						// other fields receive the plain strings.
						script.StringUsingCustomSounds.text = text.recordAudio.StringUsingCustomSounds;
						script.StringUsingDefaultSounds.text = text.recordAudio.StringUsingDefaultSounds;
						script.StringTrackSelection = text.recordAudio.StringTrackSelection;
						script.StringTrack = text.recordAudio.StringTrack;
						script.StringSheet = text.recordAudio.StringSheet;
					}
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Writes into the object's GUIText component. A missing object only logs a warning, but a
	/// found object without a GUIText fails on the .text access.
	/// </summary>
	void SetText(GameObject target, string text)
	{
		if( null != target )
		{
			target.GetComponent<GUIText>().text = text;
		}
		else
		{
			// This branch runs only when target is null, so the name part always prints NULL.
			Debug.LogWarning( "SetText failed to set text:" + text + " for object " + (null!=target?target.name:"NULL") );
		}
	}
	
	// ----- /PUBLIC METHODS --- //



	// --------------------------------------------------------------------------- PRIVATE CLASS --- //
	
	class LocalizedText
	{
		/// <summary>
		/// There is one holder per screen. All are created in the constructor, so none is null once
		/// LocalizedText exists.
		/// </summary>
		public StringsHomeMenu homeMenu;
		public StringsSetAvatar setAvatar;
		public StringsPlayMenu playMenu;
		public StringsPlayGameMemory playGameMemory;
		public StringsMemoryMenu memoryMenu;
		public StringsSettings settings;
		public StringsReadingMode readingMode;
		public StringsInfo info;
		public StringsInstructions inst;
		public StringsForParents forParents;
		public StringsBeTheStar beTheStar;
		public StringsPainterMenu painterMenu;
		public StringsRecordAudio recordAudio;
		public StringsChooseInfo chooseInfo;
		public StringsGallery gallery;
		
		/// <summary>
		/// The strings arrive as one flat array per language, and each read takes text[index++].
		/// The meaning of an entry is therefore its position alone: reordering or inserting a read
		/// shifts every later string. This constructor reads 84 entries, slots 0 to 83; a shorter
		/// array throws IndexOutOfRangeException and longer arrays have their extra entries
		/// ignored. For example, homeMenu.TextTitle is slot 0, TextPlayLearn1 is slot 5, and
		/// gallery.TextTitleGallery is slot 83.
		/// </summary>
		public LocalizedText( SCTaleManager.Language language )
		{
			homeMenu = new StringsHomeMenu();
			setAvatar = new StringsSetAvatar();
			playMenu = new StringsPlayMenu();
			playGameMemory = new StringsPlayGameMemory();
			memoryMenu = new StringsMemoryMenu();
			settings = new StringsSettings();
			readingMode = new StringsReadingMode();
			info = new StringsInfo();
			inst = new StringsInstructions();
			forParents = new StringsForParents();
			beTheStar = new StringsBeTheStar();
			painterMenu = new StringsPainterMenu();
			recordAudio = new StringsRecordAudio();
			chooseInfo = new StringsChooseInfo();
			gallery = new StringsGallery();
			
			// The descriptor supplies both the flat array and the separate paragraph strings used
			// for credits, how-it-works and for-parents.
			SCTaleManager.SCTaleDescriptor desc = SCTaleManager.Instance.Descriptor;

			int index = 0;
			// The enum value is cast straight to the index passed to the descriptor, so the order
			// of the Language members must match how the descriptor stores languages.
			int lang = (int)language;
			String[] text;

			text = desc.Strings.GetLozalizedLanguageStrings( lang );
			// Home menu strings take slots 0 to 15.
			homeMenu.TextTitle            = text[ index++ ];
			homeMenu.TextSettings         = text[ index++ ];
			homeMenu.TextByFenreVik  = text[ index++ ];
			homeMenu.TextContinue         = text[ index++ ];
			homeMenu.TextForParents       = text[ index++ ];
			homeMenu.TextPlayLearn1       = text[ index++ ];

			homeMenu.TextLanguage         = text[ index++ ];
			homeMenu.TextAge              = text[ index++ ];

			homeMenu.TextSelectPage1	   = text[ index++ ];
			homeMenu.TextSelectPage2	   = text[ index++ ];

			homeMenu.TextBeTheStar        = text[ index++ ];
			
			homeMenu.TextSmileAndRead1    = text[ index++ ];
			homeMenu.TextSmileAndRead2    = text[ index++ ];
			homeMenu.TextSmileAndRead3    = text[ index++ ];

			homeMenu.TextAgeSmall     = text[ index++ ];
			homeMenu.TextAgeBig       = text[ index++ ];

			// Play menu strings take slots 16 to 20.
			playMenu.TextArrangeSmile = text[ index++ ];
			playMenu.TextDressLearn   = text[ index++ ];
			playMenu.TextMemoryLearn  = text[ index++ ];
			playMenu.TextPaintSmile   = text[ index++ ];
			playMenu.TextPlayAndLearn = text[ index++ ];

			// This is a copy of the BeTheStar text, so it takes no slot and the index stays at 21.
			setAvatar.TextSetAvatar   = homeMenu.TextBeTheStar;

			// The settings title reuses the home menu's Settings string; the settings labels start
			// at slot 21.
			settings.TextSettings          = homeMenu.TextSettings;
			settings.TextReadingMode       = text[ index++ ];
			settings.TextReadNarrationOn   = text[ index++ ];
			settings.TextReadNarrationOff  = text[ index++ ];
			settings.TextInteraction       = text[ index++ ];
			settings.TextInteractionOn     = text[ index++ ];
			settings.TextInteractionOff    = text[ index++ ];
			settings.TextMusic             = text[ index++ ];
			settings.TextPopupInteraction  = text[ index++ ];
			settings.TextPopupYes          = text[ index++ ];
			settings.TextPopupNo           = text[ index++ ];
			
			// The font labels take slots 31 to 33, so memory game strings begin at 34.
			settings.TextFontType          = text[ index++ ];
			settings.TextFont01On          = text[ index++ ];
			settings.TextFont02On          = text[ index++ ];

			// The reading mode screen shows the settings' labels, so these take no slot.
			readingMode.TextReadingMode       = settings.TextReadingMode;
			readingMode.TextReadNarrationOn   = settings.TextReadNarrationOn;
			readingMode.TextReadNarrationOff  = settings.TextReadNarrationOff;
			readingMode.TextInteraction       = settings.TextInteraction;
			readingMode.TextInteractionOn     = settings.TextInteractionOn;
			readingMode.TextInteractionOff    = settings.TextInteractionOff;

			// Memory game strings take slots 34 to 39.
			playGameMemory.LevelText				= text[ index++ ];
			playGameMemory.ScoreText				= text[ index++ ];
			playGameMemory.Star01String				= text[ index++ ];
			playGameMemory.Star02String				= text[ index++ ];
			playGameMemory.Star03String 			= text[ index++ ];
			playGameMemory.FinalScoreString 		= text[ index++ ];
			
			// The credits, how-it-works and for-parents paragraphs come from separate descriptor
			// lookups, not from the flat array, so they do not advance the index. Info strings
			// take slots 40 and 41.
			info.TextCredits			  =  BuildParagraph( desc.Strings.GetLocalizedCreditsString( lang ) );
			info.TextInfo				  = text[ index++ ];
			info.TitleCredits				  = text[ index++ ];

			// Instructions strings take slots 42 to 45.
			inst.TextHowItWorks			  = BuildParagraph( desc.Strings.GetLocalizedHowItWorksString( lang ) );
			inst.TextInstructions    	  = text[ index++ ];
			inst.TitleHowItWorks    	  = text[ index++ ];
			inst.TextVideo    	  		  = text[ index++ ];
			inst.TextBack    	  		  = text[ index++ ];

			// Three of these four fields are copies; only TextTitleChooseInfo consumes a slot,
			// slot 46.
			chooseInfo.TextForParents = homeMenu.TextForParents;
			chooseInfo.TextInstructions = inst.TextInstructions;
			chooseInfo.TextCredits = info.TitleCredits;
			chooseInfo.TextTitleChooseInfo = text[ index++ ];

			// The for-parents title copies the home menu string, and only its body comes from a
			// separate paragraph lookup.
			forParents.TitleForParents = homeMenu.TextForParents;
			forParents.TextForParents    	  = BuildParagraph( desc.Strings.GetLocalizedForParentsString( lang ) );

			// BeTheStar strings take slots 47 to 51. Its title copies homeMenu.TextBeTheStar, slot
			// 10, which also feeds setAvatar.
			beTheStar.TextBoy            = text[ index++ ];
			beTheStar.TextGirl           = text[ index++ ];
			beTheStar.TextPhoto          = text[ index++ ];
			beTheStar.TextSetAvatar      = text[ index++ ];
			beTheStar.TextRecord         = text[ index++ ];
			beTheStar.TextTitleBeTheStar     = homeMenu.TextBeTheStar;
			
			// Painter menu strings take slots 52 to 54.
			painterMenu.TextCharacterString = text[ index++ ];
			painterMenu.TextEmptyString     = text[ index++ ];
			painterMenu.TextSheetString     = text[ index++ ];
			
			// The eight category names take slots 55 to 62, and the difficulty and game labels
			// take slots 63 to 69.
			memoryMenu.TextAnimals         = text[ index++ ];
			memoryMenu.TextFruits          = text[ index++ ];
			memoryMenu.TextInstruments     = text[ index++ ];
			memoryMenu.TextJobs            = text[ index++ ];
			memoryMenu.TextFreeTime        = text[ index++ ];
			memoryMenu.TextFlags           = text[ index++ ];
			memoryMenu.TextVegetables      = text[ index++ ];
			memoryMenu.TextMagicalPeople   = text[ index++ ];
			
			memoryMenu.Difficulty0 = text[ index++ ];
			memoryMenu.Difficulty1 = text[ index++ ];
			memoryMenu.TitleDifficulty = text[ index++ ];
			memoryMenu.TitleCategoy = text[ index++ ];
			memoryMenu.Game0 = text[ index++ ];
			memoryMenu.Game1 = text[ index++ ];
			memoryMenu.TitleGame = text[ index++ ];
			
			// Record audio strings take slots 70 to 82. The array order here differs from the
			// field order in StringsRecordAudio, and only the order of these reads matters.
			recordAudio.StringScene = text[ index++ ];
			recordAudio.StringDialog = text[ index++ ];
			recordAudio.StringRecord = text[ index++ ];
			recordAudio.StringRecording = text[ index++ ];
			recordAudio.StringPlay = text[ index++ ];
			recordAudio.StringStop = text[ index++ ];
			
			recordAudio.StringSave = text[ index++ ];
			recordAudio.StringDelete = text[ index++ ];

			recordAudio.StringUsingDefaultSounds = text[ index++ ];
			recordAudio.StringUsingCustomSounds = text[ index++ ];

			recordAudio.StringTrackSelection = text[ index++ ];
			recordAudio.StringTrack = text[ index++ ];
			recordAudio.StringSheet = text[ index++ ];

			gallery.TextTitleGallery = text[ index++ ];
		}
	}

	// ----- /PRIVATE CLASS --- //



	

	// ---------------------------------------------------------------------- CLASS DEFINITIONS --- //

	public enum TextProfile
	{
		/// <summary>
		/// The explicit zero makes a default-valued TextProfile equal Invalid, which reaches the
		/// throwing default branch. The later members number upward by position, so inserting a
		/// member renumbers all those after it.
		/// </summary>
		Invalid = 0,
		HomeMenu,
		ReadingMode,
		SetAvatar,
		Settings,
		PlayMenu,
		PlayGameMemory,
		PlayGameTidy,
		PlayGamePaint,
		PlayGameDress,
		Info,
		ForParents,
		BeTheStar,
		PainterMenu,
		SelectDressAvatar,
		RecordAudio,
		Instructions,
		ChooseInfo,
		Gallery,
		MemoryMenu,
		MemoryFinalScore
	}

	/// <summary>
	/// Nested classes can read the outer class's private constants; these classes re-expose them
	/// under names grouped by screen.
	/// </summary>
	class Defaults_PainterMenu
	{
		public static readonly string TextUISheets = CyraBexUI.TextUISheet;
		public static readonly string TextUICharacters = CyraBexUI.TextUICharacters;
		public static readonly string TextUIEmpty = CyraBexUI.TextUIEmpty;
	}

	class StringsPainterMenu
	{
		public string TextSheetString;
		public string TextCharacterString;
		public string TextEmptyString;
	}

	/// <summary>
	/// Maps each home menu label role to its scene object name or path.
	/// </summary>
	class Defaults_HomeMenuUI
	{
		public static readonly string TextTitle              = CyraBexUI.TextTitle;
		public static readonly string TextByFenreVik    = CyraBexUI.TextByFenreVik;

		/// <summary>
		/// The continue label sits under ButtonReadContinue, not under a button named Continue.
		/// </summary>
		public static readonly string TextContinue           = CyraBexUI.TextUIButtonContinue;            

		public static readonly string TextAnd_ButtonPlay        = CyraBexUI.TextUIButtonPlayAnd;
		public static readonly string TextLearn_ButtonPlay      = CyraBexUI.TextUIButtonPlayLearn;
		public static readonly string TextPlay_ButtonPlay       = CyraBexUI.TextUIButtonPlayPlay;

		public static readonly string TextLanguage              = CyraBexUI.TextUIButtonLanguage;
		public static readonly string TextAge                   = CyraBexUI.TextUIButtonAge;

		public static readonly string TextSelectPage1           = CyraBexUI.TextUIButtonReadSelectPage1;
		public static readonly string TextSelectPage2           = CyraBexUI.TextUIButtonReadSelectPage2;

		public static readonly string TextAnd_ButtonReadStart   = CyraBexUI.TextUIButtonReadStartAnd;
		public static readonly string TextRead_ButtonReadStart  = CyraBexUI.TextUIButtonReadStartRead;
		public static readonly string TextSmile_ButtonReadStart = CyraBexUI.TextUIButtonReadStartSmile;


		public static readonly string TextBeTheStar             = CyraBexUI.TextUIButtonBeTheStar;
		public static readonly string TextSettings             = CyraBexUI.TextUIButtonSettings;

		public static readonly string TextForParents            = CyraBexUI.TextUIButtonForParents;


		/// <summary>
		/// The popup labels are bare names rather than paths, so Find matches them wherever they
		/// sit in the scene.
		/// </summary>
		public static readonly string TextLanguagePopup         = CyraBexUI.TextUILanguage;
		public static readonly string TextAgePopup              = CyraBexUI.TextUIAge;
		public static readonly string TextAgeSmall              = CyraBexUI.TextUIAgeSmall;
		public static readonly string TextAgeBig                = CyraBexUI.TextUIAgeBig;

		public static readonly string TextGallery                = CyraBexUI.TextTitleGallery;
	}

	class Defaults_ReadingModeUI
	{
		public static readonly string TextReadingMode          = CyraBexUI.TextUITitleReadingMode;
		public static readonly string TextReadNarrationOn      = CyraBexUI.TextUIReadNarrationOn;
		public static readonly string TextReadNarrationOff     = CyraBexUI.TextUIReadNarrationOff;
		public static readonly string TextReadInteraction      = CyraBexUI.TextUIInteraction;
		public static readonly string TextReadInteractionOn    = CyraBexUI.TextUIInteractionOn;
		public static readonly string TextReadInteractionOff   = CyraBexUI.TextUIInteractionOff;
	}

	/// <summary>
	/// Unlike the other Defaults classes, these names are literals rather than references to the
	/// outer constants.
	/// </summary>
	class Defaults_BeTheStarUI
	{
		public static readonly string TextTitleBeTheStar	   = "TextTitleBeTheStar";

		public static readonly string TextBoy                  = "Text_Boy";
		public static readonly string TextGirl                 = "Text_Girl";
		public static readonly string TextCamera               = "Text_Camera";

		public static readonly string TextSetAvatar            = "TextSetAvatar";
		public static readonly string TextRecord         = "TextRecord";
	}

	class Defaults_SetAvatarUI
	{
		/// <summary>
		/// This points at the home menu's BeTheStar button caption, the same object as
		/// Defaults_HomeMenuUI.TextBeTheStar.
		/// </summary>
		public static readonly string TextSetAvatar            = CyraBexUI.TextUIButtonBeTheStar;
	}

	/// <summary>
	/// Apart from TextSettings and the popup and music entries, these names equal those in
	/// Defaults_ReadingModeUI, so both screens share label object names.
	/// </summary>
	class Defaults_SettingsUI
	{
		public static readonly string TextSettings             = CyraBexUI.TextUISettings;
		public static readonly string TextReadingMode          = CyraBexUI.TextUITitleReadingMode;
		public static readonly string TextReadNarrationOn      = CyraBexUI.TextUIReadNarrationOn;
		public static readonly string TextReadNarrationOff     = CyraBexUI.TextUIReadNarrationOff;
		public static readonly string TextReadInteraction      = CyraBexUI.TextUIInteraction;
		public static readonly string TextReadInteractionOn    = CyraBexUI.TextUIInteractionOn;
		public static readonly string TextReadInteractionOff   = CyraBexUI.TextUIInteractionOff;
		public static readonly string TextMusic	              = CyraBexUI.TextUIMusic;			
		public static readonly string TextPopupInteraction     = CyraBexUI.TextUIPopupInteraction;
		public static readonly string TextPopupYes             = CyraBexUI.TextUIPopupYes;
		public static readonly string TextPopupNo              = CyraBexUI.TextUIPopupNo;
	}

	class Defaults_PlayMenuUI
	{
		public static readonly string TextTitle                = CyraBexUI.TextUIPlayMenuTitle;
		public static readonly string TextDressLearn           = CyraBexUI.TextUIPlayDressLearn;
		public static readonly string TextPaintSmile           = CyraBexUI.TextUIPlayPaintSmile;
		public static readonly string TextArrangeSmile         = CyraBexUI.TextUIPlayArrangeSmile;
		public static readonly string TextMemoryLearn          = CyraBexUI.TextUIPlayMemoryLearn;		
	}

	class Defaults_PlayGameMemoryUI
	{
		public static readonly string TextLevel                = CyraBexUI.TextGameMemoryStringLevel;
	}

	class Defaults_InfoMenuUI
	{
		/// <summary>
		/// This resolves to the same path as the how-it-works title in Defaults_InstructionsMenuUI.
		/// </summary>
		public static readonly string TextTitleCredits        = CyraBexUI.TextTitleCredits;
        public static readonly string TextInformation         = CyraBexUI.TextInformation;
	}

	class Defaults_InstructionsMenuUI
	{
		public static readonly string TextTitleHowItWorks      = CyraBexUI.TextTitleHowItWorks;
		public static readonly string TextInstructions        = CyraBexUI.TextInstructions;
		public static readonly string TextInstructionsVideo        = CyraBexUI.TextInstructionsVideo;
		public static readonly string TextInstructionsBack        = CyraBexUI.TextInstructionsBack;
	}

	class Defaults_ForParentsUI
	{
		public static readonly string TextForParents      = CyraBexUI.TextForParents;
	}

	class Defaults_ChooseInfoUI
	{
		/// <summary>
		/// The names resolve to the same values as the ForParents and Instructions screens' own
		/// label names.
		/// </summary>
		public static readonly string TextForParents      = CyraBexUI.TextInfoForParents;
		public static readonly string TextInstructions    = CyraBexUI.TextInfoInstructions;
		public static readonly string TextCredits         = CyraBexUI.TextInfoCredits;
		public static readonly string TextTitle        = CyraBexUI.TextTitleChooseInfo;
	}

	class Defaults_Gallery
	{
		public static readonly string TextTitleGallery         = CyraBexUI.TextTitleGallery;
	}

	/// <summary>
	/// This and the following Strings classes are plain holders, filled only by the LocalizedText
	/// constructor; their fields stay null until then.
	/// </summary>
	class StringsHomeMenu
	{
		public string TextTitle;
		public string TextByFenreVik;
		public string TextSmileAndRead1;
		public string TextSmileAndRead2;
		public string TextSmileAndRead3;
		public string TextContinue;
		public string TextSelectPage1;
		public string TextSelectPage2;
		public string TextBeTheStar;
		public string TextLanguage;
		public string TextAge;
		public string TextSettings;
		public string TextPlayLearn1;
		public string TextForParents;
		public string TextAgeSmall;
		public string TextAgeBig;
	}

	class StringsReadingMode
	{
		public string TextReadingMode;
		public string TextReadNarrationOn;
		public string TextReadNarrationOff;
		public string TextInteraction;
		public string TextInteractionOn;
		public string TextInteractionOff;
	}

	class StringsSettings
	{
		public string TextSettings;
		public string TextMusic;
		public string TextReadingMode;
		public string TextReadNarrationOn;
		public string TextReadNarrationOff;
		public string TextInteraction;
		public string TextInteractionOn;
		public string TextInteractionOff;
		public string TextPopupInteraction;
		public string TextPopupYes;
		public string TextPopupNo;
		public string TextFontType;
		public string TextFont01On;
		public string TextFont02On;
	}

	class StringsSetAvatar
	{
		public string TextSetAvatar;
	}

	class StringsPlayMenu
	{
		public string TextPlayAndLearn;
		public string TextDressLearn;
		public string TextPaintSmile;
		public string TextArrangeSmile;
		public string TextMemoryLearn;
	}

	class StringsPlayGameMemory
	{
		public string LevelText;
		public string ScoreText;
		public string Star01String;
		public string Star02String;
		public string Star03String;
		public string FinalScoreString;
	}

	class StringsMemoryMenu
	{
		public string TextAnimals;
		public string TextFruits;
		public string TextInstruments;
		public string TextJobs;
		public string TextFreeTime;
		public string TextFlags;
		public string TextVegetables;
		public string TextMagicalPeople;
		public string Difficulty0;
		public string Difficulty1;
		public string TitleDifficulty;
		/// <summary>
		/// Filled from its own array slot, slot 66, between TitleDifficulty and Game0.
		/// </summary>
		public string TitleCategoy;
		public string Game0;
		public string Game1;
		public string TitleGame;
	}

	class StringsInfo
	{
		public string TextCredits;
		public string TitleCredits;
		public string TextInfo;
	}

	class StringsInstructions
	{
		public string TextHowItWorks;
		public string TitleHowItWorks;
		public string TextInstructions;
		public string TextVideo;
		public string TextBack;
	}

	class StringsForParents
	{
		public string TitleForParents;
		public string TextForParents;
	}

	class StringsBeTheStar
	{
		public string TextTitleBeTheStar;
		public string TextSetAvatar;
		public string TextBoy;
		public string TextGirl;
		public string TextPhoto;
		public string TextRecord;
	}
	
	class StringsRecordAudio
	{
		/// <summary>
		/// The field order here does not matter; the slot each field gets is fixed by the read
		/// order in LocalizedText.
		/// </summary>
		public string StringScene;
		public string StringDialog;
		public string StringRecord;
		public string StringRecording;
		public string StringPlay;
		public string StringStop;
		public string StringSave;
		public string StringDelete;
		public string StringUsingDefaultSounds;
		public string StringUsingCustomSounds;
		public string StringTrackSelection;
		public string StringTrack;
		public string StringSheet;
	}

	class StringsChooseInfo
	{
		public string TextInstructions;
		public string TextForParents;
		public string TextCredits;

		public string TextTitleChooseInfo;
	}

	class StringsGallery
	{
		public string TextTitleGallery;
	}

	// ----- /CLASS DEFINITIONS --- //
}
