/*
 * Shows a paged info menu whose first screen holds credit text that is word-wrapped at startup and
 * then scrolls, either automatically on a loop or by dragging with inertia and a snap back when
 * dragged past its frame. Start formats the text, measures it through an added BoxCollider, caches
 * the per-screen scroll frames and places or removes the portrait sprites. Each frame, Update
 * checks the close button, runs any pager transition that slides all screens sideways, and then
 * either auto-scrolls or applies the inertia of a released drag. OnDrag updates the touch
 * position, timing and speed state shared with UpdateInertialState, and UpdateOverScroll eases the
 * text back after an overscroll.
 */
using UnityEngine;

public class MenuInfo : MonoBehaviour
{
	public enum PagerState { Idle, TransitionLeft, TransitionRight }
	public enum ControlState { Disabled, Enabled }

	public bool UsesWriterPortrait = false;
	/// <summary>
	/// Indexed by the language slot chosen in SetSprite (0, 1 or 2), so French needs at least three
	/// entries; each value is a count of text lines to move the portrait down.
	/// </summary>
	public float[] WriterImgOffset = null;

	public bool UsesIllustratorPortrait = false;
	public float[] IllustratorImgOffset = null;

	/// <summary>
	/// One page per entry; a page with a collider can be dragged, and its child "ScrollBounds"
	/// object sets the visible scroll frame.
	/// </summary>
	public GameObject[] Screens = null;

	/// <summary>
	/// Parallel to Screens; an entry stays null when that screen has no collider, and
	/// UpdateInertialState then skips the bounds check.
	/// </summary>
	private GameObject[] mScrollBounds = null;

	public GameObject Background = null;

	public GUITexture ButtonClose = null;

	public TextMesh TextCredits = null;
	/// <summary>
	/// World distance every screen slides in one page transition; moving right shifts all screens
	/// by minus this amount, moving left by plus it.
	/// </summary>
	public float ScreenOffset = 40.0f;
	public int TextCreditsParagraphWidthInChars = 40;

	/// <summary>
	/// Seconds one automatic scroll pass takes, per screen index.
	/// </summary>
	public float[] ScrollTime = new float[] { 60.0f, 60.0f };
	/// <summary>
	/// Seconds elapsed in the current automatic pass, per screen; it goes back to 0 when a pass
	/// completes.
	/// </summary>
	private float[] mCurrScrollTime = new float[2];

	// Auto-scroll start and end positions per screen
	private float[] mScrollPosY0 = null;
	private float[] mScrollPosY1 = null;

	private bool mNavigationEnabled = true;
	/// <summary>
	/// Background x for page i is -i times this, so with 0 both transition endpoints put the
	/// background at x 0.
	/// </summary>
	private readonly float PARALLAX_EFFECT = 0.0f;
	private readonly float TRANSITION_DURATION = 0.667f;
	private float mPagerTimer = 0.0f;

	/// <summary>
	/// mNextIndex is the page a transition is heading to; mCurrIndex takes its value when the
	/// transition ends.
	/// </summary>
	private int mCurrIndex = 0, mNextIndex = 0;
	/// <summary>
	/// Start (0) and end (1) positions of each screen for the running transition, filled by
	/// SetPagerState.
	/// </summary>
	private Vector3[] mScreenPosition0 = null;
	private Vector3[] mScreenPosition1 = null;
	private Vector3 mBackgroundPosition0, mBackgroundPosition1;

	/// <summary>
	/// Prev and Curr pairs let Update act on a state only when it changes.
	/// </summary>
	private ControlState mButtonLeftCurrState = ControlState.Disabled;
	private ControlState mButtonLeftPrevState = ControlState.Disabled;
	private ControlState mButtonRightCurrState = ControlState.Disabled;
	private ControlState mButtonRightPrevState = ControlState.Disabled;

	/// <summary>
	/// Update calls SetPagerState once each time mCurrPagerState differs from mPrevPagerState.
	/// </summary>
	private PagerState mCurrPagerState = PagerState.Idle;
	private PagerState mPrevPagerState = PagerState.Idle;

	public GameObject[] BackgroundOccluders = null;
	public string CreditsString = null;

	/// <summary>
	/// Replaced in Start by the camera's world-units-per-pixel value.
	/// </summary>
	private float mPixelToWorldRatio = 0.1f;
	private SCTaleManager manager;

	private static readonly char[] space = new char[] { ' ', '\t' };
	private static readonly char[] natural_stops = new char[] { '.', ',' };
	/// <summary>
	/// Furthest distance in characters, before or after the wrap point, that performTextFormatting
	/// searches for a break character.
	/// </summary>
	private static readonly int MAX_LOOKFOR_CHARS = 8;

	// Touch Detection
	private float mCurrTouchPosY = 0.0f;
	private float mPrevTouchPosY = 0.0f;
	/// <summary>
	/// Clamp on drag speed in world units per second; the inertia stops once speed falls below a
	/// fortieth of it (0.175).
	/// </summary>
	private static readonly float MAX_SPD = 7.0f;
	private float mCurrTouchSpeedY = 0.0f;
	private float mPrevTouchSpeedY = 0.0f;
	private float mPrevTime = 0.0f;
	private float mCurrTime = 0.0f;
	/// <summary>
	/// True while a drag that started on the current screen's collider is moving the text.
	/// </summary>
	private bool mTouchInProgress = false;
	/// <summary>
	/// True after such a drag ends, while inertia is still moving the text.
	/// </summary>
	private bool mTouchReleased = false;
	/// <summary>
	/// Set on the first drag that starts on the screen; nothing in this class sets it back to
	/// false, so automatic scrolling does not resume after that.
	/// </summary>
	private bool mTouchDetected = false;
	private float mOverscrollTime = 0.0f;
	/// <summary>
	/// Seconds an overscroll snap-back takes.
	/// </summary>
	private static readonly float OVERSCROLL_TIME = 0.30f;

	enum OverScroll { None, Top, Bottom };
	private OverScroll mPrevOverscroll, mCurrOverscroll;
	private TextMesh mCurrText = null;
	/// <summary>
	/// Target local positions for the snap-back, fixed when an overscroll begins.
	/// </summary>
	private Vector3 mOverscrollTop, mOverscrollBottom;

	void Awake()
	{
		// Cached here so Start and later methods can use the manager.
		manager = SCTaleManager.Instance;

		// Force localization
		CyraBexUI.Instance.SetLocalizedText(CyraBexUI.TextProfile.Info);
	}

	void Start()
	{
		manager.SetButtonClickSound();

		// Both halves of each pair are set equal, so Update sees no state change until one is
		// made.
		mCurrPagerState = mPrevPagerState = PagerState.Idle;
		mButtonLeftCurrState = mButtonLeftPrevState = ControlState.Disabled;
		mButtonRightCurrState = mButtonRightPrevState = ControlState.Disabled;
		mScreenPosition0 = new Vector3[Screens.Length];
		mScreenPosition1 = new Vector3[Screens.Length];
		// With the Idle state this sets the arrow button states and copies mNextIndex into
		// mCurrIndex.
		SetPagerState();
		SetScrollBounds();

		// The raw string is wrapped once and then dropped, since only the formatted text is used
		// afterwards.
		TextCredits.text = performTextFormatting(this.CreditsString, TextCreditsParagraphWidthInChars);
		this.CreditsString = null;

		// The collider sizes itself to the text mesh, so its bounds give the height of the wrapped
		// text used for scroll ranges and overscroll checks.
		TextCredits.gameObject.AddComponent<BoxCollider>();
		mScrollPosY0 = new float[] { -7.0f, -7.0f };
		mScrollPosY1 = new float[2];
		// The end height is the text height plus half the start offset; for a text 50 units high,
		// the pass runs from -7 to 53.5. Entry 1 stays 0.
		mScrollPosY1[0] = TextCredits.collider.bounds.size.y - (mScrollPosY0[0] * 0.5f);

        GameObject illustratorPortrait = GameObject.Find("SpriteIllustrator");
        GameObject writerPortrait = GameObject.Find("SpriteWriter");
  
        // World units per screen pixel, used to turn drag deltas into text movement. For example,
        // orthographic size 5 (half the view height) on a 1000-pixel-high view gives 0.01.
        mPixelToWorldRatio = 2f * Camera.main.orthographicSize / Camera.main.pixelHeight;
        // Portraits that are not used are removed from the scene; used ones are lowered by a
        // number of text lines.
        if (UsesIllustratorPortrait)
        {
            SetSprite(illustratorPortrait, IllustratorImgOffset, TextCredits.lineSpacing);
        }
        else if (illustratorPortrait != null)
        {
            Destroy(illustratorPortrait);
        }

        if (UsesWriterPortrait)
        {
            SetSprite(writerPortrait, WriterImgOffset, TextCredits.lineSpacing);
        }
        else if (writerPortrait != null)
        {
            Destroy(writerPortrait);
        }
	}

    /// <summary>
    /// Moves the sprite down by offset[lang] text lines of height dy; for example, offset 2 with a
    /// line spacing of 1.1 lowers it by 2.2 units.
    /// </summary>
    private void SetSprite(GameObject sprite, float[] offset, float dy)
    {
        int lang = 0;
        switch (manager.GetLanguage())
        {
            // English and any language not listed share slot 1; French uses 2, while Chinese and
            // Spanish share 0.
            case SCTaleManager.Language.English:
            default:
            {
				lang = 1;
				break;
            }
			case SCTaleManager.Language.French:
			{
				lang = 2;
				break;
			}
            case SCTaleManager.Language.Chinese:
            {
				lang = 0;
				break;
            }
			case SCTaleManager.Language.Spanish:
			{
				lang = 0;
				break;
			}
        }

		sprite.transform.localPosition = new Vector3(sprite.transform.localPosition.x,
                                                     sprite.transform.localPosition.y - (offset[lang] * dy),
		                                             sprite.transform.localPosition.z);
    }

    private void SetScrollBounds()
    {
		// Rebuilt from scratch, so the lookup reflects the screens' current colliders.
		mScrollBounds = new GameObject[Screens.Length];
		for (int i = 0; i < Screens.Length; ++i)
		{
			if (Screens[i].collider != null)
			{
			    // Looks the frame up by hierarchy path under the screen's name; Find returns null
			    // if no such child exists.
			    mScrollBounds[i] = GameObject.Find(Screens[i].name + "/ScrollBounds");
			}
			else
			{
			    mScrollBounds[i] = null;
			}
		}
    }

    /// <summary>
    /// Wraps text so no line runs past maxWidth characters, preferring to break at a nearby space
    /// or tab, then at a period or comma, and otherwise cutting mid-word. Null or empty input is
    /// returned unchanged.
    /// </summary>
    private string performTextFormatting(string currText, int maxWidth)
    {
	    if (currText != null && currText.Length > 0)
		{
	        int currCharCounter = 0, width = 0;
	        while (currCharCounter < currText.Length)
	        {
	            // A newline already in the text starts a new line, so the width count restarts.
	            if (currText[currCharCounter] == '\n')
	                width = 0;
	            else if (width >= maxWidth)
	            {
	                int spaceIndex = 0;
	                int offset = 0;
	                // Reversing the left part makes IndexOfAny find the break character nearest
	                // the cursor, at distance spaceIndex back from the cursor.
	                char[] leftChars = currText.Substring(0, currCharCounter).ToCharArray();
	                System.Array.Reverse(leftChars);
	                string reversedLeft = new string(leftChars);
	                string rightPart = currText.Substring(currCharCounter, currText.Length - currCharCounter);

	                // A space spaceIndex places back is kept at the end of the line, since the
	                // newline goes right after it. For example, with maxWidth 40 and a space at
	                // index 37, the cursor is at 40, spaceIndex is 2, and '\n' goes at 38.
	                if ((spaceIndex = reversedLeft.IndexOfAny(space)) >= 0 && spaceIndex <= MAX_LOOKFOR_CHARS) //if substring of left has space look in there
	                    currText = currText.Insert(currCharCounter - spaceIndex, "\n");
	                else if ((offset = rightPart.IndexOfAny(space)) >= 0 && offset <= MAX_LOOKFOR_CHARS) //if substring of right has space look in there
	                    currText = currText.Insert(currCharCounter + offset, "\n");
	                else if ((spaceIndex = reversedLeft.IndexOfAny(natural_stops)) >= 0 && spaceIndex <= MAX_LOOKFOR_CHARS) // look for natural stop
	                    currText = currText.Insert(currCharCounter - spaceIndex, "\n");
	                else if ((offset = rightPart.IndexOfAny(natural_stops)) >= 0 && offset <= MAX_LOOKFOR_CHARS)
	                    currText = currText.Insert(currCharCounter + offset + 1, "\n");
	                else // no break point found, break here
	                    currText = currText.Insert(currCharCounter, "\n");

	                // The count goes on just after the inserted '\n' (at most MAX_LOOKFOR_CHARS
	                // behind the cursor) with width 0, so the characters a break behind the cursor
	                // moved onto the new line are counted.
	                width = -1;
	                // Finds the newline just inserted, which lies between MAX_LOOKFOR_CHARS behind
	                // the cursor and MAX_LOOKFOR_CHARS after it.
	                currCharCounter = currText.IndexOf('\n', currCharCounter - MAX_LOOKFOR_CHARS);
	            }
	            currCharCounter++;
	            width++;
			}
	    }
	    return currText;
    }

    private void ButtonControl(Vector3 position)
    {
        // HitTest works in screen pixels, so the raw touch or mouse position is passed unchanged.
        if (ButtonClose != null && ButtonClose.HitTest(position))
        {
            manager.PlayButtonClickSound();
            // Turning navigation off makes Update return at once on every later frame while the
            // next level loads.
            mNavigationEnabled = false;
            SCTaleManager.Instance.LoadLevel(SCTaleManager.Instance.Descriptor.LevelChooseInfo);
		}
    }

    private void Update()
    {
        // After the close button is pressed, no input, paging or scrolling is processed.
        if (!mNavigationEnabled)
            return;

        // The close button reacts when the first touch lifts or the left mouse button is released,
        // not when it is pressed.
        if (manager.IsTouchDevice && Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Ended)
                ButtonControl(touch.position);
        }
        else if (!manager.IsTouchDevice && Input.GetMouseButtonUp(0))
			ButtonControl(Input.mousePosition);

        if (mCurrPagerState != mPrevPagerState)
        {
            mPrevPagerState = mCurrPagerState;
            SetPagerState();
        }
        UpdatePagerState();
        
        // Auto-scroll only runs until a drag has been detected; after that, the text moves only on
        // inertia frames.
        if (!mTouchDetected)
        {
            UpdateScroll();
        }
        else if (mTouchReleased)
        {
            UpdateInertialState();
        }
        
        if (mPrevOverscroll != mCurrOverscroll)
        {
            mPrevOverscroll = mCurrOverscroll;
        }
        // The snap-back runs every frame until UpdateOverScroll sets the state to None.
        if (mCurrOverscroll != OverScroll.None)
        {
            UpdateOverScroll();
        }
        
    }
    /// <summary>
    /// Moves the text by the finger's movement while dragging, or by a speed that decays each call
    /// after release, and then checks it against the screen's scroll frame to start a snap-back.
    /// OnDrag calls it on each drag event, and Update calls it each frame after release.
    /// </summary>
    private void UpdateInertialState()
    {
        TextMesh scrollingText = null;
        if (mTouchInProgress)
        {
            // Active dragging cancels any snap-back in progress.
            mCurrOverscroll = OverScroll.None;
            float dy = (mCurrTouchPosY - mPrevTouchPosY) * mPixelToWorldRatio;
            mPrevTouchSpeedY = mCurrTouchSpeedY;
            // Speed comes from the pixel delta turned into world units over the time between drag
            // events, then clamped to plus or minus MAX_SPD.
            mCurrTouchSpeedY = dy / (mCurrTime - mPrevTime);

            if (mCurrTouchSpeedY > MAX_SPD) {
                mCurrTouchSpeedY = MAX_SPD;
            } else if (mCurrTouchSpeedY < -MAX_SPD) {
                mCurrTouchSpeedY = -MAX_SPD;
            }

            // Only screen 0 has draggable text. Any other index leaves scrollingText null.
            switch (mCurrIndex)
            {
                case 0:
                    {
                        scrollingText = TextCredits;
                        break;
                    }
            }
			Vector3 origin = scrollingText.transform.localPosition;
			scrollingText.transform.localPosition = new Vector3(origin.x, origin.y + dy, origin.z);
        }
        else if (mTouchReleased)
        {
            // Each call moves the text by speed times frame time and then keeps 85% of the speed.
            // Starting from 7, it takes about 23 calls to fall under 0.175, when the inertia stops
            // and the timing resets.
            float dy = mCurrTouchSpeedY * Time.deltaTime;
            switch (mCurrIndex)
            {
                case 0:
                    {
                        scrollingText = TextCredits;
                        break;
                    }
            }
            
            Vector3 origin = scrollingText.transform.localPosition;
            scrollingText.transform.localPosition = new Vector3(origin.x, origin.y + dy, origin.z);
            
            mPrevTouchSpeedY = mCurrTouchSpeedY;
            mCurrTouchSpeedY *= 0.85f;

			if (System.Math.Abs(mCurrTouchSpeedY) < MAX_SPD / 40.0f)
			{
				mCurrTouchSpeedY = mPrevTouchSpeedY = 0.0f;
				mTouchReleased = false;
				mPrevTime = mCurrTime = 0.0f;
			}
        }
        
        GameObject bounds = mScrollBounds[mCurrIndex];
        
        if (scrollingText != null && bounds != null)
        {
            mCurrText = scrollingText;
            // The text's position is taken as its top edge, with the bottom one collider height
            // below it, while the frame is centred on its transform.
            float frameHalfHeight = bounds.collider.bounds.size.y * 0.5f;
            
            float textTopY = mCurrText.transform.position.y;
            float textBottomY = mCurrText.transform.position.y - mCurrText.collider.bounds.size.y;
            
            float boundsTopY = bounds.transform.position.y + frameHalfHeight;
            float boundsBottomY = bounds.transform.position.y - frameHalfHeight;

            // No correction is needed when the text fully covers the frame or sits fully inside
            // it.
            if ((textTopY >= boundsTopY && textBottomY <= boundsBottomY) ||
                (textTopY <= boundsTopY && textBottomY >= boundsBottomY))
            {
                mCurrOverscroll = OverScroll.None;
            }
            else if (textTopY > boundsTopY && textBottomY > boundsBottomY) //overscrolled at top
            {
                // The target is computed once, when overscroll begins, so later frames of the same
                // overscroll do not move it.
                if(mCurrOverscroll == OverScroll.None)
                {
					// Keeps 10% of the speed, so inertia barely fights the snap-back.
					mCurrTouchSpeedY *= 0.1f;
                    mOverscrollTime = 0.0f;
                    mCurrOverscroll = OverScroll.Top;
                    float dy = 0.0f;
                    // Text shorter than the frame snaps its top to the frame top; taller text
                    // snaps its bottom to the frame bottom so the frame stays filled.
                    if (mCurrText.collider.bounds.size.y <= bounds.collider.bounds.size.y)
                        dy = textTopY - boundsTopY;
                    else
                        dy = textBottomY - boundsBottomY;
                    mOverscrollTop = new Vector3(mCurrText.transform.localPosition.x,
                        mCurrText.transform.localPosition.y - dy,
                        mCurrText.transform.localPosition.z);
                }
            }
            else if (textBottomY < boundsBottomY && textTopY < boundsTopY) //overscrolled at bottom
            {
				if(mCurrOverscroll == OverScroll.None)
				{
					Debug.Log("Overscroll stopped motion");
					mCurrTouchSpeedY *= 0.1f;
                    mOverscrollTime = 0.0f;
                    mCurrOverscroll = OverScroll.Bottom;
                    float dy = 0.0f;
                    // Mirrors the top case: short text aligns its bottom with the frame bottom,
                    // while taller text aligns its top with the frame top.
                    if (mCurrText.collider.bounds.size.y <= bounds.collider.bounds.size.y)
                        dy = boundsBottomY - textBottomY;
                    else
                        dy = boundsTopY - textTopY;
                    mOverscrollBottom = new Vector3(mCurrText.transform.localPosition.x,
                        mCurrText.transform.localPosition.y + dy,
                        mCurrText.transform.localPosition.z);
                }
            }
        }
    }
    
    /// <summary>
    /// Each frame it lerps from the current position, not a fixed start, with a growing fraction,
    /// so the motion slows as it nears the target. Once OVERSCROLL_TIME has passed, it places the
    /// text exactly on the target and ends the overscroll.
    /// </summary>
    private void UpdateOverScroll()
    {
        switch(mCurrOverscroll)
        {
            case OverScroll.Top:
                {
                    if (mOverscrollTime < OVERSCROLL_TIME)
                    {
                        mCurrText.transform.localPosition = Vector3.Lerp(mCurrText.transform.localPosition, mOverscrollTop, mOverscrollTime / OVERSCROLL_TIME);
                        mOverscrollTime += Time.deltaTime;
                    }
                    else
                    {
                        mCurrText.transform.localPosition = mOverscrollTop;
                        mCurrOverscroll = OverScroll.None;
                    }
                    break;
                }
            case OverScroll.Bottom:
                {
                    if (mOverscrollTime < OVERSCROLL_TIME)
                    {
                        mCurrText.transform.localPosition = Vector3.Lerp(mCurrText.transform.localPosition, mOverscrollBottom, mOverscrollTime / OVERSCROLL_TIME);
                        mOverscrollTime += Time.deltaTime;
                    }
                    else
                    {
                        mCurrText.transform.localPosition = mOverscrollBottom;
                        mCurrOverscroll = OverScroll.None;
                    }
                    break;
                }                
        }
    }
    
    /// <summary>
    /// Handler for drag gesture events; it updates the position and time history, handles the
    /// gesture's state, and then always runs UpdateInertialState so the text follows the finger on
    /// each event.
    /// </summary>
    private void OnDrag(DragGesture gesture)
    {
        mPrevTime = mCurrTime;
        mCurrTime = Time.time;
        mPrevTouchPosY = mCurrTouchPosY;
        mCurrTouchPosY = gesture.Position.y;
        // On the first event no earlier time exists, so one frame's duration is used instead,
        // which keeps the speed division from dividing by zero.
        if(mPrevTime == 0.0f)
            mPrevTime = mCurrTime - Time.deltaTime;
        // With no earlier position, the delta is treated as zero.
        if(mPrevTouchPosY == 0.0f)
            mPrevTouchPosY = mCurrTouchPosY;
        switch (gesture.State)
        {
			case GestureRecognitionState.Ready:
				{
					break;
				}

			case GestureRecognitionState.Failed:
				{
					break;
				}

            case GestureRecognitionState.Ended:
                {
                    if(mTouchInProgress && !mTouchReleased)
                    {
                        mTouchReleased = true;
                        mTouchInProgress = false;
                        // The inertia starts from the speed measured one sample before the last
                        // one.
                        mCurrTouchSpeedY = mPrevTouchSpeedY;
                    }
					break;
                }
            case GestureRecognitionState.InProgress:
                {
                    mPrevTouchSpeedY = mCurrTouchSpeedY;
                    // The speed here is in world units per second, as in UpdateInertialState, which
                    // overwrites it on the same call.
                    mCurrTouchSpeedY = (mCurrTouchPosY - mPrevTouchPosY) * mPixelToWorldRatio / Time.deltaTime;
                    if (mCurrTouchSpeedY > MAX_SPD)
                    {
                        mCurrTouchSpeedY = MAX_SPD;
                    }
                    else if (mCurrTouchSpeedY < -MAX_SPD)
                    {
                        mCurrTouchSpeedY = -MAX_SPD;
                    }
                    break;
                }
            case GestureRecognitionState.Started:
                {
                    // The drag takes hold only if a physics ray through the pointer first hits the
                    // current screen's own collider; touches on other objects leave the text
                    // alone.
                    Ray ray = manager.IsTouchDevice ? Camera.main.ScreenPointToRay(Input.touches[0].position) : Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    mTouchInProgress = Physics.Raycast(ray, out hit) && (hit.collider == Screens[mCurrIndex].collider);
                    mCurrTouchSpeedY = 0.0f;
                    mPrevTouchSpeedY = 0.0f;
                    // Clearing the position delta stops the first movement from jumping by the
                    // distance from the last drag.
                    mPrevTouchPosY = mCurrTouchPosY;
                    if (mTouchInProgress)
                    {
                        mTouchDetected = true;
                        mTouchReleased = false;
                    }
                    else
                    {
                        mTouchReleased = false;
                    }
                    break;
                }
        }
        UpdateInertialState();
    }

    /// <summary>
    /// Auto-scrolls the current page's text and, during a transition toward the other of pages 0
    /// and 1, that page's text as well.
    /// </summary>
    private void UpdateScroll() 
    {
        if (mCurrIndex == 0)
        {
            UpdateScroll(0);
            if (mNextIndex == 1 && mCurrPagerState == PagerState.TransitionRight)
            {
                UpdateScroll(1);
            }
        }
        else if (mCurrIndex == 1)
        {
            UpdateScroll(1);
            if (mNextIndex == 0 && mCurrPagerState == PagerState.TransitionLeft)
            {
                UpdateScroll(0);
            }
        }
    }
    
    /// <summary>
    /// Applies a new pager state once: Idle fixes the arrow states and commits mNextIndex, while a
    /// transition picks the next page and records the start and end positions that
    /// UpdatePagerTransition moves between.
    /// </summary>
    private void SetPagerState()
    {
        switch (mCurrPagerState)
        {
            case PagerState.Idle:
                {
                    // Left is enabled unless on the first page, and right unless on the last one.
                    if (mCurrIndex > 0)
                        mButtonLeftCurrState = ControlState.Enabled;
                    else
                        mButtonLeftCurrState = ControlState.Disabled;

                    if (mCurrIndex < Screens.Length - 1)
                        mButtonRightCurrState = ControlState.Enabled;
                    else
                        mButtonRightCurrState = ControlState.Disabled;

                    mPagerTimer = 0.0f;
                    mCurrIndex = mNextIndex;
                    break;
                }

            case PagerState.TransitionRight:
                {
                    mPagerTimer = 0.0f;
                    mNextIndex = mCurrIndex + 1;
                    // Setting the state back to Idle here is picked up on the next Update, which
                    // calls this method again for Idle.
                    if (mNextIndex > Screens.Length - 1)
                    {
                        // out of range, abort
                        mCurrPagerState = PagerState.Idle;
                        mNextIndex = mCurrIndex;
                    }
                    else
                    {
                        for (int i = 0; i < Screens.Length; ++i)
                        {
                            Vector3 position = Screens[i].transform.position;
                            mScreenPosition0[i] = new Vector3(position.x, position.y, position.z);
                            // All screens shift by ScreenOffset to the left, so the next page
                            // moves into the place of the current one.
                            mScreenPosition1[i] = new Vector3(position.x - (1.0f * ScreenOffset), position.y, position.z);
                        }
                        mBackgroundPosition0 = new Vector3(-mCurrIndex * PARALLAX_EFFECT, Background.transform.position.y, Background.transform.position.z);
                        mBackgroundPosition1 = new Vector3(-mNextIndex * PARALLAX_EFFECT, Background.transform.position.y, Background.transform.position.z);
                    }
                    break;
                }
            case PagerState.TransitionLeft:
                {
                    mPagerTimer = 0.0f;
                    mNextIndex = mCurrIndex - 1;
                    if (mNextIndex < 0)
                    {
                        // out of range, abort
                        mCurrPagerState = PagerState.Idle;
                        mNextIndex = mCurrIndex;
                    }
                    else
                    {
                        for (int i = 0; i < Screens.Length; ++i)
                        {
                            Vector3 position = Screens[i].transform.position;
                            mScreenPosition0[i] = new Vector3(position.x, position.y, position.z);
                            // All screens shift by ScreenOffset to the right, bringing in the
                            // previous page.
                            mScreenPosition1[i] = new Vector3(position.x + (1.0f * ScreenOffset), position.y, position.z);
                        }
                        mBackgroundPosition0 = new Vector3(-mCurrIndex * PARALLAX_EFFECT, Background.transform.position.y, Background.transform.position.z);
                        mBackgroundPosition1 = new Vector3(-mNextIndex * PARALLAX_EFFECT, Background.transform.position.y, Background.transform.position.z);
                    }
                    break;
                }
        }
    }

    private void UpdatePagerState()
    {
        switch (mCurrPagerState)
        {
            case PagerState.Idle:
                {
                    break;
                }

            default:
                {
                    UpdatePagerTransition();
                    break;
                }
        }
    }

    /// <summary>
    /// Fades a control in or out over 0.33 seconds and toggles its collider so a hidden control
    /// cannot be hit. Enabling also sends "reset" to its PlayMaker state machine. The object needs
    /// SCFade, a collider and, when enabled, a PlayMakerFSM.
    /// </summary>
    private void SetControlState(GameObject control, ControlState state)
    {
        switch (state)
        {
            case ControlState.Disabled:
                {
                    control.GetComponent<SCFade>().StartFadeOut(0.33f);
                    control.collider.enabled = false;
                    break;
                }
            case ControlState.Enabled:
                {
                    control.GetComponent<SCFade>().StartFadeIn(0.33f);
                    control.collider.enabled = true;
                    control.GetComponent<PlayMakerFSM>().SendEvent("reset");
                    break;
                }
        }
    }
    
    /// <summary>
    /// Moves the text in a straight line from mScrollPosY0 to mScrollPosY1 over ScrollTime seconds,
    /// with x fixed at 0. For example, at 30 of 60 seconds, with a start of -7 and an end of 53.5,
    /// y is 23.25. When a pass completes, the text is set to the end and the timer is cleared, so
    /// the next frame starts again from the start.
    /// </summary>
    private void UpdateScroll(int index)
    {
        TextMesh scrollingText = null;
        switch (index)
        {
            case 0:
                {
                    scrollingText = TextCredits;
                    break;
                }
        }
        
        Vector3 scrollPosition = new Vector3(0.0f, mScrollPosY1[index], scrollingText.transform.localPosition.z);
        if(mCurrScrollTime[index] < ScrollTime[index])
        {
            float currT = (mCurrScrollTime[index] / ScrollTime[index]);
            Vector3 initPos = new Vector3(0.0f, mScrollPosY0[index], scrollingText.transform.localPosition.z);
            scrollingText.transform.localPosition = Vector3.Lerp(initPos, scrollPosition, currT);
            mCurrScrollTime[index] += Time.deltaTime;
        }
        else
        {
            scrollingText.transform.localPosition = scrollPosition;
            mCurrScrollTime[index] = 0.0f;
        }
    }

    /// <summary>
    /// Runs the slide with eased-in progress t squared: at a third of the 0.667 seconds, the
    /// screens have covered about 11% of the distance. When the time is up, the screens and
    /// background are set to their end positions, the new page is committed and the state returns
    /// to Idle.
    /// </summary>
    private void UpdatePagerTransition()
    {
        if (mPagerTimer < TRANSITION_DURATION)
        {
            float t = (mPagerTimer / TRANSITION_DURATION);

            for (int i = 0; i < Screens.Length; ++i)
            {
                Screens[i].transform.position = Vector3.Lerp(mScreenPosition0[i], mScreenPosition1[i], t * t);
            }

            Background.transform.position = Vector3.Lerp(mBackgroundPosition0, mBackgroundPosition1, t * t);
            mPagerTimer += Time.deltaTime;

            // Occluders are shown for the whole slide when heading to page 0 or 1, and at the end
            // they stay active only on those pages.
            if (mNextIndex < 2)
            {
                foreach (GameObject occluder in BackgroundOccluders)
                {
                    occluder.SetActive(true);
                }
            }
        }
        else
        {
            mCurrPagerState = PagerState.Idle;
            mCurrIndex = mNextIndex;

            for (int i = 0; i < Screens.Length; ++i)
            {
                Screens[i].transform.position = mScreenPosition1[i];
            }
            Background.transform.position = mBackgroundPosition1;
            foreach (GameObject occluder in BackgroundOccluders)
            {
                occluder.SetActive(mCurrIndex < 2);
            }
        }
    }
}
