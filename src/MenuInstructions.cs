/*
 * Runs an instructions menu. It wraps a text block into lines, scrolls it slowly and repeatedly
 * between two heights, and slides a row of screens sideways with an eased lerp. A drag that starts
 * on the current screen moves the text directly; after release the text coasts with decaying
 * speed, and when it leaves its scroll bounds it is eased back within OVERSCROLL_TIME. Update runs
 * each frame in a fixed order: button taps, pager state changes, the pager slide, then either the
 * automatic scroll or coasting, then the overscroll ease. The video button only opens its link
 * after the parental-control popup raises its success event.
 */
using UnityEngine;
using System;

public class MenuInstructions : MonoBehaviour
{
	// Set this to control the window space for the text itself (35 is default)
	public int TextInstructionsParagraphWidthInChars = 35;
	
	// Set this to control the speed transition between screen visualization
	public float ScreenOffset = 40.0f;
	
	// Set this to control the scroll speed of both text (for now the same)
	public float[] ScrollTime = {60.0f}; // Index in corresponence to pagination
	
	// Pager Screens
	public GameObject[] Screens;
	
	// The Background itself
	public GameObject Background;
	
	// Buttons
	public GUITexture ButtonHome;
	public GUITexture ButtonNav;
	
	// Video Texts
	public GUIText TextVideo;
	public GUIText TextBack;
	
	// the main text to be scrolled
	public TextMesh TextInstructions;
	
	public Transform MobileTexturePrefab;
	
	/// <summary>
	/// Elapsed seconds of the automatic scroll for each page. This array, ScrollTime, mScrollPosY0
	/// and mScrollPosY1 share the same indexing, and only index 0 exists here.
	/// </summary>
	private float[] mCurrScrollTime = new float[1];
	
	/// <summary>
	/// The home button sets this false. Update then returns at once, so no further input, paging or
	/// scrolling runs on this screen.
	/// </summary>
	private bool mNavigationEnabled = true;
	
	/// <summary>
	/// Update compares these two each frame. When they differ, it copies the current state into the
	/// previous one and calls SetPagerState once for the new state.
	/// </summary>
	private PagerState mCurrPagerState;
	private PagerState mPrevPagerState;
	
	public enum PagerState
	{
		Idle, TransitionLeft, TransitionRight
	}

	public enum ControlState
	{
		Disabled, Enabled
	}

	/// <summary>
	/// World units per screen pixel. Start replaces this value using the camera, and it turns drag
	/// distances into text movement.
	/// </summary>
	private float mPixelToWorldRatio = 0.1f;

	/// <summary>
	/// Start and end local Y of the automatic text scroll, per page.
	/// </summary>
	private float[] mScrollPosY0;
	private float[] mScrollPosY1;

	/// <summary>
	/// Per-screen start and end positions of the pager slide. SetPagerState fills them and
	/// UpdatePagerTransition reads them.
	/// </summary>
	private Vector3[] mScreenPosition0;
	private Vector3[] mScreenPosition1;

	private Vector3 mBackgroundPosition0;
	private Vector3 mBackgroundPosition1;
	
	public GameObject[] BackgroundOccluders;
	
	//--------------------------------------------
	//    OVERSCROLL!
	//--------------------------------------------
	
	private OverScroll mPrevOverscroll;
	/// <summary>
	/// Previous and current overscroll edge. Any value other than None makes Update run
	/// UpdateOverScroll.
	/// </summary>
	private OverScroll mCurrOverscroll;
	
	/// <summary>
	/// The text being corrected and its target local positions after overshooting the top or bottom
	/// of its bounds. The targets are set once, on entering overscroll.
	/// </summary>
	private TextMesh mCurrText;
	private Vector3 mOverscrollTop;
	private Vector3 mOverscrollBottom;

	private enum OverScroll
	{
		None, Top, Bottom
	}

	private static readonly float OVERSCROLL_TIME = 0.3f;
	private readonly float PARALLAX_EFFECT;
	private readonly float TRANSITION_DURATION = 0.667f;
	
	/// <summary>
	/// Characters performTextFormatting treats as break points: spaces first, then periods and
	/// commas. Each is searched at most MAX_LOOKFOR_CHARS characters either side of the edge.
	/// </summary>
	private static readonly char[] space = { ' ', '\t' };
	private static readonly char[] natural_stops = { '.', ',' };
	private static readonly int MAX_LOOKFOR_CHARS = 8;
	
	//--------------------------------------------
	//    EXPANDING THE PAGER!
	//--------------------------------------------
	
	private AudioSource mAudioSource;
	private SCTaleManager manager;
	/// <summary>
	/// Each screen's "ScrollBounds" child, or null for a screen without a collider; a null entry
	/// turns off overscroll checks on that page.
	/// </summary>
	private GameObject[] mScrollBounds;
	
	/// <summary>
	/// Seconds since the current pager slide began; SetPagerState resets it to 0.
	/// </summary>
	private float mPagerTimer = 0f;
	
	private int mCurrIndex = 0;
	private int mNextIndex = 0;
	
	/// <summary>
	/// Screen-pixel Y of the last two drag events, and the resulting speed in world units per
	/// second.
	/// </summary>
	private float mCurrTouchPosY;
	private float mPrevTouchPosY;
	
	private float mCurrTouchSpeedY;
	private float mPrevTouchSpeedY;
	
	/// <summary>
	/// Speed limit in world units per second for both dragging and coasting; coasting stops once
	/// speed falls below MAX_SPD / 40.
	/// </summary>
	private static readonly float MAX_SPD = 7.0f;

	/// <summary>
	/// Time.time of the last two drag events. A value of 0 marks that no sample exists yet, and
	/// OnDrag reseeds it.
	/// </summary>
	private float mPrevTime;
	private float mCurrTime;

	/// <summary>
	/// Drag flags. In progress means a drag that began on the current screen is still held;
	/// released means the text is coasting after it; detected means such a drag has happened at
	/// least once. mTouchDetected is only ever set to true, so after the first accepted drag the
	/// automatic scroll in Update stops.
	/// </summary>
	private bool mTouchInProgress;
	private bool mTouchReleased;
	private bool mTouchDetected;
	
	// finals music game object
	
	private GameObject mMusic;
	private bool mIsMusicOn;
	
	
	private float mOverscrollTime = 0f;
	
	/// <summary>
	/// Index into FinalClips, chosen from the language in Start.
	/// </summary>
	private int mLang;
	/// <summary>
	/// The video button sets this link, and LoadLink reads it when the parental popup succeeds, so
	/// it must be set before the popup is shown.
	/// </summary>
	private string lUrl;
	
	// Parental Control
	private ParentalControl parentalControl;
	
	public string HowItWorksString;
	
	// Persistent Audio
	public AudioClip[] FinalClips;
	//--------------------------------------------
	//    BASIC COMMUNICATION METHODS
	//--------------------------------------------
	private void Awake()
	{
		// instantiate the main scene manager
		this.manager = SCTaleManager.Instance;
		
		// set localized text
		CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.Instructions);
		
		// search for parental control popup
		this.parentalControl = GameObject.Find("popup_parental").GetComponent<ParentalControl>();
		// Subscribes LoadLink to the popup's "success" event. The video link therefore opens only
		// after the popup check passes, not directly from the button.
		this.parentalControl.gameObject.GetComponent<SelectTextEngine>().addEventListener("success", new EventHandlerFunction(LoadLink));
	}

	private void Start()
	{
		// set button clic sound
		this.manager.SetButtonClickSound ();
			
		// Both start as Idle, so Update sees no change and does not call SetPagerState on the
		// first frame.
		this.mCurrPagerState = this.mPrevPagerState = PagerState.Idle;
		this.mScreenPosition0 = new Vector3[this.Screens.Length];
		this.mScreenPosition1 = new Vector3[this.Screens.Length];
		
		// Needs Screens and their colliders in place; it builds the mScrollBounds array that
		// UpdateInertialState reads.
		SetScrollBounds();
		
		// Wraps the text once. The source string is then dropped, since only the wrapped copy is
		// used.
		TextInstructions.text = this.performTextFormatting(HowItWorksString, TextInstructionsParagraphWidthInChars);
		HowItWorksString = null;
		
		// The collider must be added before the lines below read its bounds. Those bounds give the
		// text height used for the scroll end and for overscroll checks.
		this.TextInstructions.gameObject.AddComponent<BoxCollider>();
		
		this.mScrollPosY0 = new float[] { -7 };
		
		// The end Y is the text height plus 3.5, half of the start's 7. For example, a text 20
		// units tall scrolls from -7 to 23.5.
		this.mScrollPosY1 = new float[1];
		
		// estas son las dos posiciones extremas por lo que puede llegar el texto
		this.mScrollPosY1[0] = this.TextInstructions.collider.bounds.size.y - this.mScrollPosY0[0] / 2;
		
		GameObject illustratorPortrait = GameObject.Find("SpriteIllustrator");
		GameObject writerPortrait = GameObject.Find("SpriteWriter");
		
		// MEASURE WORLD TO PIXEL RATIO
		
		Vector3 worldPos = new Vector3(0, 0, 1);
		Vector3 worldPos2 = new Vector3(0, (int)(TextInstructions.fontSize * TextInstructions.characterSize * TextInstructions.lineSpacing), 1);
		
		Vector3 v1 = Camera.main.ScreenToWorldPoint(worldPos);
		Vector3 v2 = Camera.main.ScreenToWorldPoint( worldPos2 );
		
		float t2 = (v2 - v1).magnitude;
		
		// World units per screen pixel for an orthographic camera, whose size is half the view
		// height, e.g. size 5 over 768 px gives about 0.013.
		this.mPixelToWorldRatio = 2f * Camera.main.orthographicSize / Camera.main.pixelHeight;
		
		// instantiate music variation
		this.mMusic = GameObject.Find("UI_TaleMusic");
		this.mIsMusicOn = (this.manager.Music == SCTaleManager.MusicMode.MusicOn)? true:false;
		
		// Chinese and Spanish share clip 0, French uses clip 2, and English or any other language
		// uses clip 1. FinalClips therefore needs at least three entries when French is selected.
		switch(manager.GetLanguage()) {
			case SCTaleManager.Language.Chinese:
			case SCTaleManager.Language.Spanish:
				this.mLang = 0;
				break;
				
			case SCTaleManager.Language.English:
				this.mLang = 1;
				break;
			
			case SCTaleManager.Language.French:
				this.mLang = 2;
				break;

			default:
				this.mLang = 1;
				break;
		}
		
		// play final clip
		this.mAudioSource = this.gameObject.AddComponent<AudioSource>();
		this.mAudioSource.clip = this.FinalClips[this.mLang];
		this.mAudioSource.Play();
	}
	
	/// <summary>
	/// Finds each screen's child at the path "&lt;screen name&gt;/ScrollBounds". Only screens with
	/// a collider get one, and that is the same collider OnDrag raycasts against to accept a drag.
	/// </summary>
	private void SetScrollBounds()
	{
		this.mScrollBounds = new GameObject[this.Screens.Length];
		for (int i = 0; i < this.Screens.Length; ++i)
		{
			if (this.Screens[i].collider != null)
			{
				this.mScrollBounds[i] = GameObject.Find(this.Screens[i].name + "/ScrollBounds");
			}
			else
			{
				this.mScrollBounds[i] = null;
			}
		}
	}

	// A helper for formatting text into multiple lines.
	//	- insert \cr before the space (or natural stop) that occurs before maxWidth is exceeded
	//  - if spaces are absent - look for useful soft punctuation characters
	private string performTextFormatting(string currText, int maxWidth)
	{
		// Null or empty text is returned unchanged.
		if (currText !=  null && currText.Length > 0) 
		{
			// Counts characters since the last line feed. An existing '\n' restarts the count, and
			// reaching maxWidth starts a search for a break point around index i.
			int curr_chars = 0;

			int i = 0;
			while (i < currText.Length)
			{
				if (currText[i] == '\n')
					curr_chars = 0;
				else if (curr_chars >= maxWidth)
				{
					// Hit the edge of the text box - seek the closest available cr
					int idx_behind = 0;
					int idx_ahead = 0;
					
					// The text before i is reversed so that IndexOfAny finds the nearest break
					// behind i; an index k in the reversed copy means character i-1-k.
					char[] prev_text = currText.Substring(0, i).ToCharArray();
					Array.Reverse(prev_text);
					string prev_text_s = new string(prev_text);

					// A space behind i gets the feed right after it, and a space ahead gets it
					// right before it. A period or comma behind or ahead gets the feed right after
					// it. Example with maxWidth 35: at i = 35 with a space at index 31, the
					// reversed index is 3, so the feed goes in at 32 and counting resumes there.
					string post_text_s = currText.Substring(i, currText.Length - i);

					//look for prev space
					if ((idx_behind = prev_text_s.IndexOfAny(space)) >= 0 && idx_behind <= MAX_LOOKFOR_CHARS)
						currText = currText.Insert(i - idx_behind, "\n");
					//look for future space
					else if ((idx_ahead = post_text_s.IndexOfAny(space)) >= 0 && idx_ahead <= MAX_LOOKFOR_CHARS)
						currText = currText.Insert(i + idx_ahead, "\n");
					//look for prev natural stops
					else if ((idx_behind = prev_text_s.IndexOfAny(natural_stops)) >= 0 && idx_behind <= MAX_LOOKFOR_CHARS)
						currText = currText.Insert(i - idx_behind, "\n");
					//look for future natural stops
					else if ((idx_ahead = post_text_s.IndexOfAny(natural_stops)) >= 0 && idx_ahead <= MAX_LOOKFOR_CHARS)
						currText = currText.Insert(i + idx_ahead + 1, "\n");
					//then just insert the feed manually at the edge of the textbox
					else
						currText = currText.Insert(i, "\n");

						// Set to -1 and i moved onto the inserted feed (at most MAX_LOOKFOR_CHARS
						// behind), so the ++ below starts the count at 0 on the new line's first
						// character and the characters moved onto it are counted.
						curr_chars = -1;
						i = currText.IndexOf('\n', i - MAX_LOOKFOR_CHARS);
				}
				++i;
				++curr_chars;
			}
		}
		// Spaces next to inserted feeds are kept, so a wrapped line can end or start with one.
		return currText;
	}

	//--------------------------------------------
	//    BUTTON ACTIONS
	//--------------------------------------------
	
	private void ButtonControl(Vector3 position) {
			
			// -- BUTON HOME -- //
			if (ButtonHome != null && ButtonHome.HitTest(position)) {
			
				// Play button sound
				manager.PlayButtonClickSound();
				
				// Disable navigation
				mNavigationEnabled = false;
				
				// Restores the music before the level chooser loads.
				this.setOnMusic();
				SCTaleManager.Instance.LoadLevel(SCTaleManager.Instance.Descriptor.LevelChooseInfo);
			
			// -- BUTON NAV -- //	
			} else if (ButtonNav != null && ButtonNav.HitTest(position)) {
				
				// Play button sound
				manager.PlayButtonClickSound();
				
				// English gets one video link; Spanish and every other language fall to the
				// default and get the other.
				switch(manager.GetLanguage()) 
				{
					case SCTaleManager.Language.English:
							this.lUrl = "https://www.youtube.com/watch?v=wlzB2-NuXro";
							this.CheckParentalControl();
						break;
					
					case SCTaleManager.Language.Spanish:
						default:
							this.lUrl = "https://www.youtube.com/watch?v=932gxEw2ddA";
							this.CheckParentalControl();
						break;
				}
			}
	}
	
	/// <summary>
	/// Shows the popup only when the popup object has no child objects.
	/// </summary>
	private void CheckParentalControl() {
		if(this.parentalControl.gameObject.transform.childCount == 0) 
			this.parentalControl.Show();
	}
	
	/// <summary>
	/// Runs through the popup's success event and opens whatever lUrl the last video tap set.
	/// </summary>
	private void LoadLink() {
		Application.OpenURL(this.lUrl);
	}

	//--------------------------------------------
	//    BASIC UPDATE METHODS
	//--------------------------------------------

	private void Update()
	{
		// no navigation until transition is done
		if (!mNavigationEnabled)
			return;
		
		// interactive control for touch
		if (manager != null)
		{
			// Only the first touch counts. Buttons fire on release: either the touch phase is
			// Ended or the left mouse button goes up.
			if (manager.IsTouchDevice && Input.touchCount > 0)
			{
				Touch touch = Input.touches[0];
				if (touch.phase == TouchPhase.Ended)
				{
					ButtonControl(touch.position);
				}
			}
			else if (!manager.IsTouchDevice && Input.GetMouseButtonUp(0))
			{
				ButtonControl(Input.mousePosition);
			}
		}
		
		//  check screen states
		
		if (this.mCurrPagerState != this.mPrevPagerState)
		{
			this.mPrevPagerState = this.mCurrPagerState;
			SetPagerState();
		}
		
		//  update screen states
		UpdatePagerState ();
		
		// Until an accepted drag has happened, the text auto-scrolls. After that, this branch only
		// moves it while coasting, because OnDrag moves it directly while held.
		if (!this.mTouchDetected)
		{
			UpdateScroll();
		}
		else if (this.mTouchReleased)
		{
			UpdateInertialState();
		}

		if (this.mPrevOverscroll != this.mCurrOverscroll)
		{
			this.mPrevOverscroll = this.mCurrOverscroll;
		}
		
		if (this.mCurrOverscroll != OverScroll.None)
		{
			UpdateOverScroll();
		}
		
	}
	
	/// <summary>
	/// Idle does nothing. Both transitions, and any other value, advance the slide each frame.
	/// </summary>
	private void UpdatePagerState()
	{
		switch (this.mCurrPagerState)
		{
		    case PagerState.Idle:
		    break;
		   
		    case PagerState.TransitionLeft:
		    case PagerState.TransitionRight:
		    default:
		        UpdatePagerTransition ();
		    break;
		}
	}
	
	/// <summary>
	/// Acts only if music was on when Start ran. It sets the manager back to MusicOn and sets the
	/// music source to the SLTaleMusic menu volume.
	/// </summary>
	private void setOnMusic() {
		if(this.mIsMusicOn) { 
			this.manager.Music = SCTaleManager.MusicMode.MusicOn;
			this.mMusic.GetComponent<AudioSource>().volume = this.mMusic.GetComponent<SLTaleMusic>().menuVolume;
		}
	}
	
	//--------------------------------------------------------------//
	//															LERPING
	//--------------------------------------------------------------//

	private void UpdatePagerTransition() {
		// estado de transicion
		if (this.mPagerTimer < TRANSITION_DURATION)
		{
			// The squared progress makes the slide ease in. For example, at half the duration the
			// screens have covered a quarter of the distance.
			float t = this.mPagerTimer / TRANSITION_DURATION;

			// Lerping
			for (int i = 0; i < this.Screens.Length; ++i)
			{
				this.Screens[i].transform.position = Vector3.Lerp
				(
				    this.mScreenPosition0[i],
				    this.mScreenPosition1[i],
				    t * t
				);
			}

			this.Background.transform.position = Vector3.Lerp 
			(
			    this.mBackgroundPosition0,
			    this.mBackgroundPosition1,
			    t * t
			);

			this.mPagerTimer += Time.deltaTime;
			
			// activate background occluders
			if(this.mNextIndex < 2) {
				// While sliding toward page 0 or 1, the occluders are switched on. The end branch
				// below keeps them on only if the new page is below 2.
				foreach(GameObject occluder in this.BackgroundOccluders)
				occluder.SetActive(true);
			}
		}
		// estado static
		else
		{
			// Once TRANSITION_DURATION has passed, positions snap to their exact targets and the
			// new page becomes current. Update then sees the change to Idle and calls
			// SetPagerState, which fades the nav button back in.
			this.mCurrPagerState = PagerState.Idle;
			this.mCurrIndex = mNextIndex;
			
			for (int i = 0; i < this.Screens.Length; ++i)
			{
				this.Screens[i].transform.position = this.mScreenPosition1[i];
			}
			
			this.Background.transform.position = this.mBackgroundPosition1;
			
			foreach(GameObject occluder in this.BackgroundOccluders)
				occluder.SetActive((mCurrIndex < 2));
		}
	}
	
	private void UpdateInertialState()
	{
		TextMesh scrollingText = null;

		if (this.mTouchInProgress)
		{
			// Overscroll is cleared on every held drag event, so the check at the end recomputes
			// its target from the current position.
			if (this.mCurrOverscroll != OverScroll.None)
			{
				this.mCurrOverscroll = OverScroll.None;	
			}

			// While held, the text follows the finger. The pixel change since the last drag event,
			// times mPixelToWorldRatio, is added to its local Y. That change divided by the time
			// between events is kept, clamped, as the coasting speed.
			float dy = (this.mCurrTouchPosY - this.mPrevTouchPosY) * this.mPixelToWorldRatio;

			this.mPrevTouchSpeedY = this.mCurrTouchSpeedY;
			this.mCurrTouchSpeedY = dy / (this.mCurrTime - this.mPrevTime);

			if (this.mCurrTouchSpeedY > MAX_SPD)
			{
				this.mCurrTouchSpeedY = MAX_SPD;
			}
			else if (this.mCurrTouchSpeedY < -MAX_SPD)
			{
				this.mCurrTouchSpeedY = -MAX_SPD;
			}

			// Only page 0 has a scrollable text; on any other page scrollingText stays null and the move
			// below throws.
			switch (this.mCurrIndex)
			{
			    case 0:
					scrollingText = this.TextInstructions;
			    break;
			}
			
			Vector3 position = scrollingText.transform.localPosition;
			scrollingText.transform.localPosition = new Vector3(position.x, position.y + dy, position.z);
		}
		else if (this.mTouchReleased)
		{
			// After release, the text keeps moving at the stored speed, which shrinks by 15% per
			// call. Starting from MAX_SPD 7, it falls below 0.175 after about 23 calls; at that
			// point speed, the released flag and the timestamps are reset.
			float dy = this.mCurrTouchSpeedY * Time.deltaTime;

			switch (this.mCurrIndex)
			{
			    case 0:
					scrollingText = this.TextInstructions;
			    break;
			}
			
			Vector3 position = scrollingText.transform.localPosition;
			scrollingText.transform.localPosition = new Vector3(position.x, position.y + dy, position.z);

			this.mPrevTouchSpeedY = this.mCurrTouchSpeedY;
			this.mCurrTouchSpeedY *= 0.85f;
			
			if (System.Math.Abs(this.mCurrTouchSpeedY) < (MAX_SPD / 40))
			{	
				this.mCurrTouchSpeedY = this.mPrevTouchSpeedY = 0;
				this.mTouchReleased = false;
				this.mPrevTime = 0.0f;
				this.mCurrTime = 0.0f;
			}
		}
		
		// Overscroll is checked only on pages that have both a scrollable text and a ScrollBounds
		// object.
		GameObject scrollBounds = this.mScrollBounds[this.mCurrIndex];

		if (scrollingText != null && scrollBounds != null)
		{
			this.mCurrText = scrollingText;
			
			// The text's pivot is treated as its top edge: currY is the top, and minY is the
			// bottom, 2h below it.
			float h = this.mCurrText.collider.bounds.size.y / 2;
			
			float currY = this.mCurrText.transform.position.y;
			
			float minY = currY - 2 * h;
			
			float topY0 = scrollBounds.collider.bounds.size.y / 2;

			float topY = scrollBounds.transform.position.y + topY0;
			float bottomY = scrollBounds.transform.position.y - topY0;

			// Lo esta haciendo bien
			if (currY >= topY && minY <= bottomY || currY <= topY && minY >= bottomY)
			{
				// No correction is made when the text covers the bounds entirely or lies wholly
				// inside them.
				this.mCurrOverscroll = OverScroll.None;
			}
			// in overscroll by the top
			
			else if (currY > topY && minY > bottomY)
			{
				// The target is fixed only on entering overscroll, and the coasting speed is
				// zeroed so coasting stops.
				if (this.mCurrOverscroll == OverScroll.None)
				{
					this.mCurrTouchSpeedY = this.mPrevTouchSpeedY = 0.0f;
					this.mOverscrollTime = 0.0f;

					this.mCurrOverscroll = OverScroll.Top;
					
					float distFit = 0;

					// A text shorter than the bounds is pulled down until its top meets the top
					// bound; a taller text is pulled down until its bottom meets the bottom bound.
					// For example, with the top bound at 10 and a shorter text's top at 12, the
					// target local Y is 2 lower.
					if (this.mCurrText.collider.bounds.size.y <= scrollBounds.collider.bounds.size.y)
					{
						distFit = currY - topY;
					}
					else
					{
						distFit = minY - bottomY;
					}
					
					this.mOverscrollTop = new Vector3
					(
					    this.mCurrText.transform.localPosition.x,
					    this.mCurrText.transform.localPosition.y - distFit,
					    this.mCurrText.transform.localPosition.z
					);
				}
			}
			// in overscroll by the botom
			else if (minY < bottomY && currY < topY)
			{
				if (this.mCurrOverscroll == OverScroll.None)
				{
					this.mCurrTouchSpeedY = this.mPrevTouchSpeedY = 0.0f;
					this.mOverscrollTime = 0.0f;
					
					this.mCurrOverscroll = OverScroll.Bottom;
					
					float distFit = 0;
					
					// This mirrors the top case. A shorter text is raised until its bottom meets
					// the bottom bound; a taller text is raised until its top meets the top bound.
					if (this.mCurrText.collider.bounds.size.y <= scrollBounds.collider.bounds.size.y)
					{
						distFit = bottomY - minY;
					}
					else
					{
						distFit = topY - currY;
					}

					this.mOverscrollBottom = new Vector3
					(
					    this.mCurrText.transform.localPosition.x,
					    this.mCurrText.transform.localPosition.y + distFit,
					    this.mCurrText.transform.localPosition.z
					);
				}
			}
		}	
	}
	
	private void UpdateOverScroll()
	{
		switch (this.mCurrOverscroll)
		{
			case OverScroll.Top:
			{
				// Each frame moves the text a fraction t of the remaining distance, where t grows
				// from 0 to 1 over OVERSCROLL_TIME. After 0.3 s the text snaps to the target and
				// overscroll ends.
				float t = this.mOverscrollTime / OVERSCROLL_TIME;
				
				if (this.mOverscrollTime < OVERSCROLL_TIME)
				{
					this.mCurrText.transform.localPosition = Vector3.Lerp
					(
					    this.mCurrText.transform.localPosition,
					    this.mOverscrollTop,
					    t
					);
					
					this.mOverscrollTime += Time.deltaTime;
				}
				else
				{
					this.mCurrText.transform.localPosition = this.mOverscrollTop;
					this.mCurrOverscroll = OverScroll.None;
				}
			}
			break;
			
			case OverScroll.Bottom:
			{
				float t = this.mOverscrollTime / OVERSCROLL_TIME;
				
				if (this.mOverscrollTime < OVERSCROLL_TIME)
				{
					this.mCurrText.transform.localPosition = Vector3.Lerp
					(
					   this.mCurrText.transform.localPosition,
					   this.mOverscrollBottom,
					   t
					);
					
					this.mOverscrollTime += Time.deltaTime;
				}
				else
				{
					this.mCurrText.transform.localPosition = this.mOverscrollBottom;
					this.mCurrOverscroll = OverScroll.None;
				}
			}
			break;
		}
	}

	#region GESTURES
	/// <summary>
	/// Each call shifts the current time and Y into the previous slots before reading new ones. It
	/// always ends with UpdateInertialState, so moving and coasting happen per drag event as well
	/// as per frame.
	/// </summary>
	private void OnDrag(DragGesture gesture)
	{
		#region INITIALIZE SPEED TIME VARIABLES
		this.mPrevTime = this.mCurrTime;
		this.mCurrTime = Time.time;
		#endregion

		#region INITIALIZE POSITION TIME VARIABLES
		this.mPrevTouchPosY = this.mCurrTouchPosY;
		this.mCurrTouchPosY = gesture.Position.y;
		#endregion
		
		// A zero previous time means the first event, or that coasting has ended. It is back-dated
		// by one frame so the speed division in UpdateInertialState has a nonzero interval.
		if (this.mPrevTime == 0)
		{
			this.mPrevTime = this.mCurrTime - Time.deltaTime;
		}
		
		// A zero previous Y is treated as no movement rather than a jump from 0.
		if (this.mPrevTouchPosY == 0)
		{
			this.mPrevTouchPosY = this.mCurrTouchPosY;
		}
		
		switch (gesture.State)
		{
		    case GestureRecognitionState.Ready:
		    break;
		   
		    case GestureRecognitionState.Failed:
		    case GestureRecognitionState.Ended:
		        // On release, the speed from the step before the last one is kept for coasting.
		        if (this.mTouchInProgress && !this.mTouchReleased)
		        {
		            this.mTouchReleased = true;
		            this.mTouchInProgress = false;
		            this.mCurrTouchSpeedY = this.mPrevTouchSpeedY;
		        }
		    break;
		    
		    case GestureRecognitionState.InProgress:
		        // While the touch is held, UpdateInertialState runs at the end of this method and
		        // recomputes this speed from the recorded timestamps.
		        this.mPrevTouchSpeedY = this.mCurrTouchSpeedY;
		        // World units per second, as in UpdateInertialState, clamped to the same
		        // MAX_SPD.
		        this.mCurrTouchSpeedY = (this.mCurrTouchPosY - this.mPrevTouchPosY) * this.mPixelToWorldRatio / Time.deltaTime;

		        if (this.mCurrTouchSpeedY > MAX_SPD)
		        {
		            this.mCurrTouchSpeedY = MAX_SPD;
		        }
		        else if (this.mCurrTouchSpeedY < -MAX_SPD)
		        {
		            this.mCurrTouchSpeedY = -MAX_SPD;
		        }
		    break;
		    
		    case GestureRecognitionState.Started:
		        RaycastHit hitInfo;
		        Ray ray;
		        
		        if (this.manager.IsTouchDevice)
		        {
		            ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
		        }
		        else
		        {
		         ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		        }
		        
		        // The drag counts only if a ray from the first touch, or from the mouse, hits the
		        // current screen's own collider. Screens without a collider never accept drags.
		        this.mTouchInProgress = Physics.Raycast (ray, out hitInfo) 
		            && hitInfo.collider == this.Screens[this.mCurrIndex].collider;
		        
		        this.mCurrTouchSpeedY = 0;
		        this.mPrevTouchSpeedY = 0;
		        this.mPrevTouchPosY = this.mCurrTouchPosY;
		        
		        if (this.mTouchInProgress)
		        {
		            this.mTouchDetected = true;
		            this.mTouchReleased = false;
		        }
		        else
		        {
		            this.mTouchReleased = false;
		        }
		    break;
		}

		UpdateInertialState();
	}


	#endregion
	
	#region Toggles
	/// <summary>
	/// Fades the control through its SCFade over 0.33 s: out when disabled, in when enabled.
	/// </summary>
	private void SetControlState(GameObject control, ControlState state)
	{
		switch (state)
		{
		    case ControlState.Disabled:
		    control.GetComponent<SCFade>().StartFadeOut(0.33f);
		    break;
		    
		    case ControlState.Enabled:
		    control.GetComponent<SCFade>().StartFadeIn(0.33f);
		    break;
		}
	}
	#endregion
	
	#region Scrolling
	private void UpdateScroll()
	{	
		// Only page 0 auto-scrolls.
		if (this.mCurrIndex == 0)
		{
			UpdateScroll(0);
		}
	}

	private void UpdateScroll(int index)
	{
		TextMesh scrollingText = this.TextInstructions;
		
		// The end position fixes x at 0 and z at -1, while the start position keeps the text's
		// current z.
		Vector3 endPosition = new Vector3(0, mScrollPosY1[index], -1);
		
		// The scroll is linear: with ScrollTime 60, after 30 s the text is halfway from
		// mScrollPosY0 to mScrollPosY1. At the end it snaps there and the timer restarts, so the
		// next frame jumps back to the start and the scroll loops.
		if (this.mCurrScrollTime[index] < this.ScrollTime[index])
		{
			float t = this.mCurrScrollTime[index] / this.ScrollTime[index];
			
			Vector3 initPosition = new Vector3(0, mScrollPosY0[index], scrollingText.transform.localPosition.z);
			scrollingText.transform.localPosition = Vector3.Lerp(initPosition, endPosition, t);
			this.mCurrScrollTime[index] += Time.deltaTime;
		}
		else
		{
			scrollingText.transform.localPosition = endPosition;
			this.mCurrScrollTime[index] = 0;
		}
	}
	#endregion
	
	#region Logic Calls
	/// <summary>
	/// Runs once per state change, called from Update. Starting a slide records each screen's
	/// current position and a target one ScreenOffset away. Background targets come from the
	/// negated page index times PARALLAX_EFFECT.
	/// </summary>
	private void SetPagerState()
	{
		switch (this.mCurrPagerState)
		{
			//--- IDLE ---------
			case PagerState.Idle:
			
			    SetControlState(this.ButtonNav.gameObject, ControlState.Enabled);
			    this.mPagerTimer = 0;
				this.mCurrIndex = this.mNextIndex;
				
			break;
			
			//--- RIGHT -------
		    case PagerState.TransitionRight:
		    
				this.mPagerTimer = 0;
				this.mNextIndex = this.mCurrIndex + 1;
				
				
				// If there is no page to the right, the state returns to Idle. Update then treats
				// that as a change and calls this method again for Idle.
				if (this.mNextIndex > this.Screens.Length - 1)
				{
					this.mCurrPagerState = PagerState.Idle;
					this.mNextIndex = this.mCurrIndex;
				}
				else
				{
					for (int i = 0; i < Screens.Length; ++i)
					{
						Vector3 p = this.Screens[i].transform.position;
						this.mScreenPosition0[i] = new Vector3(p.x, p.y, p.z);
						// Moving right shifts every screen left by ScreenOffset, so ScreenOffset
						// acts as the slide distance in world units.
						this.mScreenPosition1[i] = new Vector3(p.x - 1 * this.ScreenOffset, p.y, p.z);
					}
		
					this.mBackgroundPosition0 = new Vector3
					(
						-this.mCurrIndex * this.PARALLAX_EFFECT,
						this.Background.transform.position.y,
						this.Background.transform.position.z
					);
		
					this.mBackgroundPosition1 = new Vector3
					(
						-this.mNextIndex * this.PARALLAX_EFFECT,
						this.Background.transform.position.y,
						this.Background.transform.position.z
					);
				}
			
			break;

			//--- LEFT -------
		    case PagerState.TransitionLeft:
		    
				this.mPagerTimer = 0;
				this.mNextIndex = this.mCurrIndex - 1;
				

				// If there is no page to the left, the state falls back to Idle, the same as for
				// the right.
				if (this.mNextIndex < 0)
				{
					this.mCurrPagerState = PagerState.Idle;
					this.mNextIndex = this.mCurrIndex;
				}
				else
				{	
					for (int i = 0; i < Screens.Length; ++i)
					{
						Vector3 p = this.Screens[i].transform.position;
						this.mScreenPosition0[i] = new Vector3(p.x, p.y, p.z);
						this.mScreenPosition1[i] = new Vector3(p.x + 1 * this.ScreenOffset, p.y, p.z);
					}	
				
					this.mBackgroundPosition0 = new Vector3
					(
						-this.mCurrIndex * this.PARALLAX_EFFECT,
						this.Background.transform.position.y,
						this.Background.transform.position.z
					);
								
					this.mBackgroundPosition1 = new Vector3
					(
						-this.mNextIndex * this.PARALLAX_EFFECT,
						this.Background.transform.position.y,
						this.Background.transform.position.z
					);
				}
			break;
			
		}
	}
	#endregion
}
