/*
 * Builds a gallery screen of remote tales. A JSON list fetched at start-up sets how many tiles are
 * cloned, each tile's image is downloaded one after another, and each tile is then laid out,
 * captioned and faded in. Control runs from Awake to JsonLoaded when the data event fires, then to
 * Init, SetSizeAndPositions and the LoadImagesFromWeb coroutine, which ends in MakeButtons. The
 * per-tale arrays, mRemoteData and mTexturesLoaded all share the same tale index. Touching a
 * tile's background stores that tale's store link and opens the parental popup, and only that
 * popup's success event opens the link.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;

public class MenuGallery : MenuCommon
{   
	/// <summary>
	/// Layout slots, numbered row by row: the top row holds 0 to 2 and the bottom row holds 3 to 5.
	/// They index mDisplayData, so tale i takes slot i, and only the first six tales get a position
	/// here.
	/// </summary>
	readonly static int TOP_LEFT = 0;
	readonly static int TOP_MIDDLE = 1;
	readonly static int TOP_RIGHT = 2;
	readonly static int BOTTOM_LEFT = 3;
	readonly static int BOTTOM_MIDDLE = 4;
	readonly static int BOTTOM_RIGHT = 5;

	readonly static string ID_PROJECT = "2";
	// A setting, so that another server can stand in for this one.
	public static string URL_DATA = "http://www.stories-gallery.example/news/stories.php?id="; 

	readonly static float WIDTH_TEXT = 216.0f;
	
	//Scales for bg and image
	readonly static float BG_SCALE = 5.1f;
	readonly static float IMG_SCALE = 3.75f;
	readonly static float TXT_SCALE = 0.36f;

	//Top elements
	readonly static float BG_Y_TOP = -0.3f;
	readonly static float IMG_Y_TOP = 0.85f;
	readonly static float TXT_Y_TOP = 0.65f;

	//Bottom elements
	readonly static float BG_Y_BOTTOM = -6.3f;
	readonly static float IMG_Y_BOTTOM = -5.13f;
	readonly static float TXT_Y_BOTTOM = -5.35f;

	//Left elements
	readonly static float BG_X_LEFT = -9.2f;
	readonly static float IMG_X_LEFT = -8.95f;
	readonly static float TXT_X_LEFT = -8.95f;

	//Middle elements
	readonly static float BG_X_MIDDLE = -2.75f;
	readonly static float IMG_X_MIDDLE = -2.52f;
	readonly static float TXT_X_MIDDLE = -2.52f;

	//Right elements
	readonly static float BG_X_RIGHT = 3.7f;
	readonly static float IMG_X_RIGHT = 3.92f;
	readonly static float TXT_X_RIGHT = 3.92f;

	//Messages
	readonly static String ERROR_MESSAGE_EN = "There is a fault in the network connection";
	readonly static String ERROR_MESSAGE_ES = "Hay un fallo en la conexión a internet.";

	/* The element to clone for each button*/
	public GameObject CommonImage;
	public GameObject CommonBg;
	public GameObject CommonText;

	/// <summary>
	/// Placeholders shown while images download. Once every image is fetched, each one has its
	/// PlayMakerFSM disabled and is faded out.
	/// </summary>
	public GameObject[] LoadingItems;
	public GameObject TxtLoading;

	/// <summary>
	/// Clones of CommonImage, CommonBg and CommonText, one of each per tale. All three arrays have
	/// length mTotalTale, and element i belongs to mRemoteData[i].
	/// </summary>
	private GameObject[] mImages ;
	private GameObject[] mBgs ;
	private GameObject[] mTexts;

	/// <summary>
	/// Per-tale height and x/y offsets for the text, image and background, filled by
	/// SetSizeAndPositions and read by MakeButtons.
	/// </summary>
	private ItemData[] mDisplayData;
	private List<ItemRemoteData> mRemoteData;

	private WWW mWWW;

	private Rect mRectImageLeft1;
	private Rect mRectBgLeft1;
	private Rect mRectBgRight1;
	private Rect mRectImageRight1;

	private LoadURL mLoadUrl;
	private ParentalControl parentalControl;

	/// <summary>
	/// Textures in the same order as mRemoteData, because LoadImagesFromWeb fetches them one at a
	/// time; MakeButtons indexes them by tale position.
	/// </summary>
	private System.Collections.Generic.List<Texture2D> mTexturesLoaded;
	private bool mIsLoaded;

	/// <summary>
	/// Number of tales in the JSON. It sizes every per-tale array and bounds the hit-test loop,
	/// which does nothing while it is still 0 before the data arrives.
	/// </summary>
	private int mTotalTale;
	/// <summary>
	/// Link set by the last tile touched and held until the parental popup reports success and
	/// LoadLink opens it.
	/// </summary>
	private string mLinkStore;

	/// <summary>
	/// Registers the parental popup listener, shows the loading text and starts the data request.
	/// The rest of the screen is built only after the dataLoaded event reaches JsonLoaded.
	/// </summary>
	private void Awake()
	{
		base.Awake();
		parentalControl = GameObject.Find("popup_parental").GetComponent<ParentalControl>();
		parentalControl.gameObject.GetComponent<SelectTextEngine>().addEventListener("success",LoadLink);
		CyraBexUI.Instance.SetLocalizedText (CyraBexUI.TextProfile.Gallery);
		
		ShowItem(TxtLoading);
		Debug.Log("\nurl: "+URL_DATA+ID_PROJECT+"&lang="+GetLanguage());

		//Load url and parse JSON
		mLoadUrl = gameObject.AddComponent<LoadURL>();
		// Example: with Spanish selected, GetLanguage returns 0, so the query ends in id=2&lang=0.
		mLoadUrl.Init(URL_DATA+ID_PROJECT+"&lang="+GetLanguage());
		mLoadUrl.addEventListener("dataLoaded", JsonLoaded);
		mLoadUrl.addEventListener("loadError", LoadError);
	}
	
	/// <summary>
	/// Clones one background, image and text per tale and adds an SLScaleGUI to each for
	/// MakeButtons to configure. It must run after JsonLoaded has set mTotalTale and mRemoteData.
	/// </summary>
	private void Init()
	{
		mDisplayData = new ItemData[mTotalTale];
		mBgs = new GameObject[mTotalTale];
		mImages = new GameObject[mTotalTale];
		mTexts = new GameObject[mTotalTale];
		
		for(int i = 0 ; i < mTotalTale ; i++)
		{	
			mBgs[i] = (GameObject)Instantiate(CommonBg);
			mImages[i] = (GameObject)Instantiate(CommonImage);
			mTexts[i] = (GameObject)Instantiate(CommonText);
			mTexts[i].SetActive(false);
			
			mTexts[i].AddComponent("SLScaleGUI");
			mBgs[i].AddComponent("SLScaleGUI");
			mImages[i].AddComponent("SLScaleGUI");

			mDisplayData[i] = new ItemData();

		}

		mIsLoaded = false;
		mTexturesLoaded = new System.Collections.Generic.List<Texture2D>();
		SetSizeAndPositions();
		// Started last, because the coroutine ends in MakeButtons, which needs the clones and the
		// layout set above.
		StartCoroutine(LoadImagesFromWeb());
	}

	private void JsonLoaded(CEvent e)
	{
		string json = (string)e.data;

		SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(json);
		mRemoteData = new System.Collections.Generic.List<ItemRemoteData>();
		// With an empty tales list the count is 0, so no clones are made and the coroutine goes
		// straight to hiding the loading items.
		mTotalTale = node["tales"].Count;
		for(int i = 0 ; i < mTotalTale; i++)
		{	
			String image = (string)node["tales"][i]["image"];
			String description = (string)node["tales"][i]["description"];
			String linkAppStore = (string)node["tales"][i]["linkAppStore"];
			String linkGooglePlay = (string)node["tales"][i]["linkGooglePlay"];
			mRemoteData.Add(new ItemRemoteData(image, description, linkAppStore, linkGooglePlay));
		}

		Init();
	}

	/// <summary>
	/// Replaces the loading text with an error message. Codes 1 and 2 (English and French in
	/// GetLanguage) get the English text, so Spanish, Chinese and Catalan get the Spanish one.
	/// </summary>
	void LoadError ()
	{
		if(GetLanguage() == 1 || GetLanguage() == 2){//English
			TxtLoading.guiText.text = ERROR_MESSAGE_EN;
		}
		else{//Spanish
			TxtLoading.guiText.text = ERROR_MESSAGE_ES;
		}
	}

	/**
	 * Set the sizes of the images, bgs and texts and between them another thing we can do is set the positions but
	 * as well we use different sizes, we set the size and position for each element
	 * */
	private void SetSizeAndPositions()
	{
		//Top left
		if(IsValidIndex(TOP_LEFT))
		{
			// Each slot reuses the shared scale constants, takes its x from its column group and
			// takes its y from its row group. TOP_LEFT pairs the LEFT x values with the TOP y
			// values.
			mDisplayData[TOP_LEFT].Txt.height = TXT_SCALE;
			mDisplayData[TOP_LEFT].Txt.xOffset = TXT_X_LEFT;
			mDisplayData[TOP_LEFT].Txt.yOffset = TXT_Y_TOP;
			
			mDisplayData[TOP_LEFT].Image.height = IMG_SCALE;
			mDisplayData[TOP_LEFT].Image.xOffset = IMG_X_LEFT;
			mDisplayData[TOP_LEFT].Image.yOffset = IMG_Y_TOP;

			mDisplayData[TOP_LEFT].Bg.height = BG_SCALE;
			mDisplayData[TOP_LEFT].Bg.xOffset = BG_X_LEFT;
			mDisplayData[TOP_LEFT].Bg.yOffset = BG_Y_TOP;
			
		}
		
		//Top middle
		if(IsValidIndex(TOP_MIDDLE))
		{
			mDisplayData[TOP_MIDDLE].Txt.height = TXT_SCALE;
			mDisplayData[TOP_MIDDLE].Txt.xOffset = TXT_X_MIDDLE;
			mDisplayData[TOP_MIDDLE].Txt.yOffset = TXT_Y_TOP;
			
			mDisplayData[TOP_MIDDLE].Image.height = IMG_SCALE;
			mDisplayData[TOP_MIDDLE].Image.xOffset = IMG_X_MIDDLE;
			mDisplayData[TOP_MIDDLE].Image.yOffset = IMG_Y_TOP;
			
			mDisplayData[TOP_MIDDLE].Bg.height = BG_SCALE;
			mDisplayData[TOP_MIDDLE].Bg.xOffset = BG_X_MIDDLE;
			mDisplayData[TOP_MIDDLE].Bg.yOffset = BG_Y_TOP;
		}
		
		//Top right
		if(IsValidIndex(TOP_RIGHT))
		{
			mDisplayData[TOP_RIGHT].Txt.height = TXT_SCALE;
			mDisplayData[TOP_RIGHT].Txt.xOffset = TXT_X_RIGHT;
			mDisplayData[TOP_RIGHT].Txt.yOffset = TXT_Y_TOP;
			
			mDisplayData[TOP_RIGHT].Image.height = IMG_SCALE;
			mDisplayData[TOP_RIGHT].Image.xOffset = IMG_X_RIGHT;
			mDisplayData[TOP_RIGHT].Image.yOffset = IMG_Y_TOP;
			
			mDisplayData[TOP_RIGHT].Bg.height = BG_SCALE;
			mDisplayData[TOP_RIGHT].Bg.xOffset = BG_X_RIGHT;
			mDisplayData[TOP_RIGHT].Bg.yOffset = BG_Y_TOP;
		}
		
		//Bottom left
		if(IsValidIndex(BOTTOM_LEFT))
		{
			mDisplayData[BOTTOM_LEFT].Txt.height = TXT_SCALE;
			mDisplayData[BOTTOM_LEFT].Txt.xOffset = TXT_X_LEFT;
			mDisplayData[BOTTOM_LEFT].Txt.yOffset = TXT_Y_BOTTOM;
			
			mDisplayData[BOTTOM_LEFT].Image.height = IMG_SCALE;
			mDisplayData[BOTTOM_LEFT].Image.xOffset = IMG_X_LEFT;
			mDisplayData[BOTTOM_LEFT].Image.yOffset = IMG_Y_BOTTOM;
			
			mDisplayData[BOTTOM_LEFT].Bg.height = BG_SCALE;
			mDisplayData[BOTTOM_LEFT].Bg.xOffset = BG_X_LEFT;
			mDisplayData[BOTTOM_LEFT].Bg.yOffset = BG_Y_BOTTOM;
		}

		  //Bottom middle
		if(IsValidIndex(BOTTOM_MIDDLE))
		{
			mDisplayData[BOTTOM_MIDDLE].Txt.height = TXT_SCALE;
			mDisplayData[BOTTOM_MIDDLE].Txt.xOffset = TXT_X_MIDDLE;
			mDisplayData[BOTTOM_MIDDLE].Txt.yOffset = TXT_Y_BOTTOM;
			
			mDisplayData[BOTTOM_MIDDLE].Image.height = IMG_SCALE;
			mDisplayData[BOTTOM_MIDDLE].Image.xOffset = IMG_X_MIDDLE;
			mDisplayData[BOTTOM_MIDDLE].Image.yOffset = IMG_Y_BOTTOM;
			
			mDisplayData[BOTTOM_MIDDLE].Bg.height = BG_SCALE;
			mDisplayData[BOTTOM_MIDDLE].Bg.xOffset = BG_X_MIDDLE;
			mDisplayData[BOTTOM_MIDDLE].Bg.yOffset = BG_Y_BOTTOM;
		}

		//Bottom right
		if(IsValidIndex(BOTTOM_RIGHT))
		{
			mDisplayData[BOTTOM_RIGHT].Txt.height = TXT_SCALE;
			mDisplayData[BOTTOM_RIGHT].Txt.xOffset = TXT_X_RIGHT;
			mDisplayData[BOTTOM_RIGHT].Txt.yOffset = TXT_Y_BOTTOM;
			
			mDisplayData[BOTTOM_RIGHT].Image.height = IMG_SCALE;
			mDisplayData[BOTTOM_RIGHT].Image.xOffset = IMG_X_RIGHT;
			mDisplayData[BOTTOM_RIGHT].Image.yOffset = IMG_Y_BOTTOM;
			
			mDisplayData[BOTTOM_RIGHT].Bg.height = BG_SCALE;
			mDisplayData[BOTTOM_RIGHT].Bg.xOffset = BG_X_RIGHT;
			mDisplayData[BOTTOM_RIGHT].Bg.yOffset = BG_Y_BOTTOM;
		}
	}

	/**
	 * Check whether the array index that we pretend is in bounds or not
	 * */
	private bool IsValidIndex(int index)
	{
		// Only the upper bound is checked, because the slot constants run from 0 to 5. Example:
		// with 4 tales, slots 0 to 3 pass, and BOTTOM_MIDDLE and BOTTOM_RIGHT are skipped.
		if(index < mDisplayData.Length)
			return true;
		return false;
	}

	/// <summary>
	/// Maps the manager's language to the numeric lang code: Spanish 0, English and any unlisted
	/// language 1, French 2, Chinese 3, Catalan 4.
	/// </summary>
	int GetLanguage (){
		int lang = 0;
		switch (manager.GetLanguage())
		{
		case SCTaleManager.Language.English:
		default:
			lang = 1;
			break;
		case SCTaleManager.Language.Spanish:
			lang = 0;
			break;
		case SCTaleManager.Language.French:
			lang = 2;
			break;
		case SCTaleManager.Language.Chinese:
			lang = 3;
			break;
		case SCTaleManager.Language.Catalan:
			lang = 4;
			break;
		}
		return lang;

	}

	private void ForceFadeOut(GameObject item)
	{
		item.GetComponent<SCFade>().StartFadeOut(0.0f);
	}

	private void ShowItem(GameObject item, float duration = 0.5f, float delay = 0.2f)
	{
		VisibilityItems.ShowFade(item, duration, delay);
	}
	
	private void HideItem(GameObject item, float duration = 0.3f, float delay = 0.2f)
	{
		VisibilityItems.HideFade(item, duration, delay);
	}

	/// <summary>
	/// Downloads each tale image in list order and waits for one request to finish before starting
	/// the next. It then removes the loading indicators and builds the tiles.
	/// </summary>
	IEnumerator LoadImagesFromWeb()
	{
		for (var i = 0; i < mRemoteData.Count;) {	
			mWWW = new WWW(mRemoteData[i].image);
			yield return mWWW;
			mTexturesLoaded.Add(mWWW.texture);
			i++;
		}

		mIsLoaded = true;
		HideItem(TxtLoading);
		
		foreach (GameObject loadItem in LoadingItems)
		{
			loadItem.GetComponent<PlayMakerFSM>().enabled = false;
			HideItem(loadItem);
		}

		MakeButtons();
	}

	/// <summary>
	/// For each tale, assigns its texture, copies the stored height and offsets into the three
	/// SLScaleGUI components and applies them, then sets the caption and fades all three elements
	/// in.
	/// </summary>
	private void MakeButtons()
	{
		int index = 0;
		float width;
		foreach (ItemRemoteData item in mRemoteData)
		{
			mImages[index].guiTexture.texture = mTexturesLoaded[index];
			
			SLScaleGUI scaleText = mTexts[index].GetComponent<SLScaleGUI>();
			scaleText.heightInCmIpad2 = mDisplayData[index].Txt.height;
			scaleText.xOffsetInCmIpad2 = mDisplayData[index].Txt.xOffset;
			scaleText.yOffsetInCmIpad2 = mDisplayData[index].Txt.yOffset;		
			scaleText.makeScaleAndPosition();
			mTexts[index].SetActive(true);
			
			SLScaleGUI scaleImage = mImages[index].GetComponent<SLScaleGUI>();
			scaleImage.heightInCmIpad2 = mDisplayData[index].Image.height;
			scaleImage.xOffsetInCmIpad2 = mDisplayData[index].Image.xOffset;
			scaleImage.yOffsetInCmIpad2 = mDisplayData[index].Image.yOffset;
			scaleImage.makeScaleAndPosition();
			
			SLScaleGUI scaleBg = mBgs[index].GetComponent<SLScaleGUI>();
			scaleBg.heightInCmIpad2 = mDisplayData[index].Bg.height;
			scaleBg.xOffsetInCmIpad2 = mDisplayData[index].Bg.xOffset;	
			scaleBg.yOffsetInCmIpad2 = mDisplayData[index].Bg.yOffset;		
			scaleBg.makeScaleAndPosition();
			
			mTexts[index].guiText.text = item.description;
			// The caption wraps at 80% of the image's pixel width, for example 160 pixels for a
			// 200-pixel image. The width is read after scaleImage has been applied.
			width = mImages[index].guiTexture.pixelInset.width;
			StringUtilities.WrappingGuiText(mTexts[index].guiText, width - (width * 0.2f));
			
			ShowItem(mBgs[index]);
			ShowItem(mImages[index]);
			ShowItem(mTexts[index]);
			
			index++;
		}
	}

	protected override void InteractiveControl(Vector3 position)
	{
		CheckBackButtonTouched(position, manager.Descriptor.LevelHomeMenu);

		// Tiles react only while the parental popup object has no child transforms.
		if (parentalControl.gameObject.transform.childCount == 0) {
			for(int i = 0 ; i < mTotalTale; i++)
			{
				// The loop does not stop at a hit, so if backgrounds overlap, the link of the last
				// matching tile is kept.
				if(mBgs[i].guiTexture.HitTest(position))
				{	
					manager.PlayButtonClickSound();
					// iPhone builds use the App Store link, and every other platform uses the
					// Google Play link.
					mLinkStore = Application.platform == RuntimePlatform.IPhonePlayer ? mRemoteData[i].linkAppStore : mRemoteData[i].linkGooglePlay;
					parentalControl.Show();
				}
			}
		}
	}

	/// <summary>
	/// Runs on the parental popup's success event, registered in Awake, and opens the link stored
	/// by the last tile touch.
	/// </summary>
	void LoadLink()
	{
		Application.OpenURL(mLinkStore);
	}
}
