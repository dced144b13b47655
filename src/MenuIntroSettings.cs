/*
 * Lets the player choose an age band and a language before a tale starts. Each tap on an age or
 * language item writes the choice to the shared SCTaleManager and moves a tick marker over it. The
 * next button logs an analytics event with the current settings and loads the first reading level.
 * Items are matched to enum values by array index, so AgeItems and LanguageItems must follow the
 * order of Age and Language.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuIntroSettings : MenuCommon 
{
	// Arrays To Popup
	public GameObject[] PopupInteractionItems;
	private bool mIsPopup;
	
	// Music
	private GameObject mMusic;
	
	
	public GUITexture PopupAge;
	public GUITexture PopupLanguage;
	public GUITexture BtnNext;
	public GUITexture TickSelectorAge;
	public GUITexture TickSelectorLanguage;
	

	public GameObject[] AgeItems;
	public GameObject[] LanguageItems;

	public enum Age {Age2to5, Age5to8}
	public enum Language {Spanish, English, Catalan, French, Latin}
	
	// Make these public for rapid default testing.
	public Age SelectedAge;
	public Language SelectedLanguage;
	
	protected void Awake()
	{
		base.Awake();
	}
	
	private void Start()
	{
		// set button clik sound
		this.manager.SetButtonClickSound ();
			
		this.SelectedAge = ConvertGlobalDifficultyToLocalAge(this.manager.Difficulty);
		
		this.SetAgeSelector();
		this.SetLanguageSelector();
	}

	/// <summary>
	/// Checks the next button first, then the age items, then the language items. The first age or
	/// language hit returns, while a next-button hit still lets both loops run.
	/// </summary>
	protected override void InteractiveControl(Vector3 position)
	{
		// -- BUTON PLAY -- //
		if (this.BtnNext != null && this.BtnNext.HitTest(position))
		{

			// Play button sound
			manager.PlayButtonClickSound();
			
			// Register some analytics
			
			FlurryAnalytics.Instance().LogEvent("Tale_Started", new Dictionary<string, string>
			{
				{"Difficulty", this.manager.Difficulty.ToString()},
				{"Language", this.manager.GetLanguage().ToString()},
				{"CustomAudio",  this.manager.PlayCustomAudio.ToString()},
				{"CustomAvatar", this.manager.CustomAvatarPhoto.ToString()}
				
			},false);
			
			this.manager.LoadLevel(this.manager.Descriptor.LevelReadSheets[0]);
		}
		
		// -- AGE -- //
		for (int i = 0; i < this.AgeItems.Length; ++i)
		{
			if (this.AgeItems[i].guiTexture != null && this.AgeItems[i].guiTexture.HitTest(position))
			{
				
				// Play button sound
				manager.PlayButtonClickSound();
				
				// Index i becomes the enum value; for example, the second age item selects Age5to8
				// and Advanced difficulty.
				this.SelectedAge = (Age)i;
				this.manager.Difficulty = ConvertLocalAgeToGlobalDifficulty(this.SelectedAge);
				
				this.SetAgeSelector();
				return;
			}
		}
		
		// -- LANGUAGE -- //
		for (int i = 0; i < this.LanguageItems.Length; ++i)
		{
			if (
				this.LanguageItems[i].guiTexture != null 
				&& this.LanguageItems[i].guiTexture.HitTest(position))
			{
				// Play button sound
				manager.PlayButtonClickSound();
				
				// For example, the fifth language item selects Latin, which the manager stores as
				// Chinese.
				this.SelectedLanguage = (Language)i;
				this.manager.SetLanguage(ConvertLocalLanguageToGlobalLanguage(this.SelectedLanguage));
				
				this.SetLanguageSelector();
				return;
			}
		}
	}

	/// <summary>
	/// Age2to5 and any unlisted value map to Basic, and Age5to8 maps to Advanced. The reverse
	/// mapping below uses the same pairs.
	/// </summary>
	public static SCTaleManager.DifficultyLevel ConvertLocalAgeToGlobalDifficulty(Age age)
	{
		switch (age)
		{
		    case Age.Age2to5:
		    default:
		        return SCTaleManager.DifficultyLevel.Basic;
		    
		    case Age.Age5to8:
		        return SCTaleManager.DifficultyLevel.Advanced;
		}
	}
	
	public static Age ConvertGlobalDifficultyToLocalAge(SCTaleManager.DifficultyLevel difficulty)
	{
		switch (difficulty)
		{
		    case SCTaleManager.DifficultyLevel.Basic:
		    default:
		        return Age.Age2to5;
		    
		    case SCTaleManager.DifficultyLevel.Advanced:
		        return Age.Age5to8;
		}
	}
	
	/// <summary>
	/// Each local language maps to the one with the same name, except Latin, which maps to Chinese.
	/// Unlisted values fall back to Spanish.
	/// </summary>
	public static SCTaleManager.Language ConvertLocalLanguageToGlobalLanguage(Language local)
	{
		switch (local)
		{
		    case Language.Spanish:
		    default:
		        return SCTaleManager.Language.Spanish;
		    
		    case Language.Catalan:
		        return SCTaleManager.Language.Catalan;

		    case Language.French:
		        return SCTaleManager.Language.French;
		    
		    case Language.English:
		        return SCTaleManager.Language.English;
		    
			case Language.Latin:
		        return SCTaleManager.Language.Chinese;
		}
	}

	/// <summary>
	/// Reads the age back from the manager's difficulty, then centres the tick on the chosen item.
	/// For example, an item at x 100 with width 80 and a tick of width 20 gives a tick x of 100 +
	/// 40 - 10 = 130.
	/// </summary>
	void SetAgeSelector()
	{
		switch (this.manager.Difficulty)
		{
		    case SCTaleManager.DifficultyLevel.Basic:
		        this.SelectedAge = Age.Age2to5;
		    break;
		    
		    case SCTaleManager.DifficultyLevel.Advanced:
		        this.SelectedAge = Age.Age5to8;
		    break;
		}
		
		GUITexture item = this.AgeItems[(int)this.SelectedAge].guiTexture;
		
		this.TickSelectorAge.pixelInset = new Rect
		(
		    item.pixelInset.x + item.pixelInset.width / 2 - this.TickSelectorAge.pixelInset.width / 2,
		    item.pixelInset.y + item.pixelInset.height / 2 - this.TickSelectorAge.pixelInset.height / 2,
		    this.TickSelectorAge.pixelInset.width,
		    this.TickSelectorAge.pixelInset.height
		);
	}
	
	void SetLanguageSelector()
	{
		// Languages outside these five return early, which leaves the tick where it was and skips
		// the text localization below.
		switch (this.manager.GetLanguage())
		{
		    case SCTaleManager.Language.English:
		        this.SelectedLanguage = Language.English;
		    break;

		    case SCTaleManager.Language.French:
		        this.SelectedLanguage = Language.French;
		    break;
		    
		    case SCTaleManager.Language.Spanish:
		        this.SelectedLanguage = Language.Spanish;
		    break;

		    case SCTaleManager.Language.Chinese:
		        this.SelectedLanguage = Language.Latin;
		    break;
		    
		    case SCTaleManager.Language.Catalan:
		        this.SelectedLanguage = Language.Catalan;
		    break;
		    
		    default:
		    	return;
		}
		
		GUITexture item = this.LanguageItems[(int)this.SelectedLanguage].guiTexture;
		
		// The tick sits to the left of the item, centred vertically. Its x is the item's x minus
		// 1.5 tick widths; for example, 100 - 30 = 70 for a 20 px tick, which leaves a half-width
		// gap.
		this.TickSelectorLanguage.pixelInset = new Rect
		(
		    (item.pixelInset.x - (this.TickSelectorLanguage.pixelInset.width + this.TickSelectorLanguage.pixelInset.width * 0.5f)),
		    item.pixelInset.y + item.pixelInset.height / 2 - this.TickSelectorLanguage.pixelInset.height / 2,
		    this.TickSelectorLanguage.pixelInset.width,
		    this.TickSelectorLanguage.pixelInset.height
		);
		
		// Set Localized Text
		CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.HomeMenu);
	}
}
