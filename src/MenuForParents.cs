/*
 * Shows one scrolling page of parent-facing text with a home button. Start word-wraps the text,
 * gives it a BoxCollider and works out the pixel-to-world ratio from the main camera. Until the
 * first drag lands on the screen's collider, Update slowly auto-scrolls the text in a loop. After
 * that, OnDrag moves the text directly, and on release it coasts with decaying speed. When the
 * text leaves its ScrollBounds object, the overscroll state eases it back. mCurrIndex is never
 * changed, so screen 0 and the first entry of each per-screen array are the ones used.
 */
using UnityEngine;

public class MenuForParents : MonoBehaviour {
	public GameObject[] Screens;
	/// <summary>
	/// One entry per screen: the child found at "&lt;screen name&gt;/ScrollBounds", or null when
	/// the screen has no collider, which turns off overscroll checks for that screen.
	/// </summary>
	GameObject[] mScrollBounds;
	
	public GameObject Background;	
	
	public GUITexture ButtonHome;
	
	public TextMesh TextForParents;
	
	/// <summary>
	/// Start and end local Y of the auto-scroll, one per screen.
	/// </summary>
	float[] mScrollPosY0;
	float[] mScrollPosY1;
	
	public float ScreenOffset = 40f;
	readonly float PARALLAX_EFFECT;
	
	float mPagerTimer = 0f;
	/// <summary>
	/// Index into Screens, mScrollBounds and the per-screen arrays; it stays 0 because no shown
	/// code changes it.
	/// </summary>
	int mCurrIndex = 0;
	
	Vector3[] mScreenPosition0;
	Vector3[] mScreenPosition1;
	Vector3 mBackgroundPosition0;
	Vector3 mBackgroundPosition1;
	
	public GameObject[] BackgroundOccluders;
	
	public enum ControlState { Disabled, Enabled }
	
	public enum PagerState { Idle, TransitionLeft, TransitionRight }
	
	enum OverScroll { None, Top, Bottom }
	
	public int TextForParentsParagraphWidthInChars = 35;
	public string ForParentsString;
	
	SCTaleManager manager;
	
	/// <summary>
	/// The last two drag Y samples, in screen pixels; a zero previous sample is treated by OnDrag
	/// as "no sample yet".
	/// </summary>
	float mCurrTouchPosY;
	float mPrevTouchPosY;
	
	float mCurrTouchSpeedY;
	float mPrevTouchSpeedY;
	
	/// <summary>
	/// Times of the last two drag samples; both are reset to zero when coasting stops, so the next
	/// drag starts fresh.
	/// </summary>
	float mPrevTime;
	float mCurrTime;
	
	bool mTouchInProgress;
	bool mTouchReleased;
	/// <summary>
	/// Set once a drag starts on the screen collider and never cleared, so the auto-scroll stops
	/// for good after the first real drag.
	/// </summary>
	bool mTouchDetected;
	
	OverScroll mPrevOverscroll;
	OverScroll mCurrOverscroll;
	
	TextMesh mCurrText;
	/// <summary>
	/// Seconds spent in the current ease-back; it is compared against OVERSCROLL_TIME.
	/// </summary>
	float mOverscrollTime = 0f;
	
	Vector3 mOverscrollTop;
	Vector3 mOverscrollBottom;
	
	static readonly float OVERSCROLL_TIME = 0.3f;
	readonly float TRANSITION_DURATION = 0.667f;
	
	bool mNavigationEnabled = true;
	
	public float[] ScrollTime = new float[] { 60f };
	
	static readonly char[] space = new char[]{ ' ', '\t', '\n' };
	static readonly char[] natural_stops = new char[]{ '.', ',' };
	/// <summary>
	/// Farthest distance, in characters, that the wrapper searches ahead or behind for a separator
	/// before it cuts mid-word.
	/// </summary>
	static readonly int MAX_LOOKFOR_CHARS = 8;
	
	float mPixelToWorldRatio = 0.1f; // pixel = 0.1 world units
	
	float[] mCurrScrollTime = new float[1];
	
	/// <summary>
	/// Speed cap in world units per second, used for both drag and coasting speeds.
	/// </summary>
	static readonly float MAX_SPD = 7f;
	
	void Awake() {
		manager = SCTaleManager.Instance;
		CyraBexUI.Instance.SetLocalizedText( CyraBexUI.TextProfile.ForParents );
	}
	
	// Use this for initialization
	void Start () {
		manager.SetButtonClickSound();
		
		mScreenPosition0 = new Vector3[Screens.Length];
		mScreenPosition1 = new Vector3[Screens.Length];
		
		SetScrollBounds();
		
		// Wrapping happens before the collider is added, so the collider height matches the
		// wrapped text.
		TextForParents.text = performTextFormatting(ForParentsString, TextForParentsParagraphWidthInChars);
		
		ForParentsString = null;
		
		// The collider gives the text a measurable height for the scroll end position and the
		// bounds checks.
		TextForParents.gameObject.AddComponent<BoxCollider>();
		
		mScrollPosY0 = new float[] { -7f };
		
		mScrollPosY1 = new float[1];
		
		// End Y is the text height minus half the start Y. With a start of -7 and a height of 20,
		// the end is 20 + 3.5 = 23.5.
		mScrollPosY1[0] = TextForParents.collider.bounds.size.y - mScrollPosY0[0] / 2f;
		
		//Getting pixel->world ratio
		GameObject illustratorPortrait = GameObject.Find("SpriteIllustrator");
		GameObject writerPortrait = GameObject.Find("SpriteWriter");
		
		Vector3 pos1 = new Vector3(0f, 0f, 1f);
		Vector3 pos2 = new Vector3(0f, (int)(TextForParents.fontSize * TextForParents.characterSize * TextForParents.lineSpacing), 1f);
		
		Vector3 pos1_world = Camera.main.ScreenToWorldPoint(pos1);
		Vector3 pos2_world = Camera.main.ScreenToWorldPoint(pos2);
		
		float delta = (pos2_world - pos1_world).magnitude;
		
		// Orthographic size is half the view height in world units, so twice it maps pixels of drag
		// to world movement. A size of 5 on 768 pixels gives about 0.013.
		mPixelToWorldRatio = 2f * Camera.main.orthographicSize / Camera.main.pixelHeight;
	}
	
	void SetScrollBounds () {
		mScrollBounds = new GameObject[Screens.Length];
		
		for (int i = 0; i < Screens.Length; i++) {
			// Screens without a collider get no bounds entry, so UpdateInertialState skips
			// overscroll for them.
			if (Screens[i].collider != null) {
				mScrollBounds[i] = GameObject.Find( Screens[i].name + "/ScrollBounds");
			} else {
				mScrollBounds[i] = null;
			}
		}
	}
	
	/// <summary>
	/// Word-wraps by inserting newlines. delta counts the visible characters since the last line
	/// break, and bold tags add nothing to it. Once delta reaches maxWidth, it breaks at the first
	/// whitespace within 8 characters ahead, then behind (replacing that whitespace), then after a
	/// '.' or ',' ahead, then behind, and otherwise cuts at i. Null or empty input is returned
	/// unchanged.
	/// </summary>
	private string performTextFormatting(string currText, int maxWidth) {
		if (currText == null || currText.Length <= 0)
			return currText;
		
		int i = 0;
		int delta = 0;
		
		while (i < currText.Length) {
			// A "<b>" tag moves i 3 places and leaves delta unchanged, because the -1 here cancels
			// the shared increment at the end of the loop; "</b>" is handled the same way over 4
			// places.
			if (currText.Length-i >= 3 && currText.IndexOf("<b>", i, 3) == i) {
				delta -= 1;
				i += 2; 
			} else if (currText.Length-i >= 4 && currText.IndexOf("</b>", i, 4) == i) {
				delta -= 1;
				i += 3;
			} else if (currText.IndexOf('\n', i, 1) == i) {
				delta = 0;
				Debug.Log("final de linea: "+currText.Substring(System.Math.Max(0, i-5), System.Math.Min(i, 5)));
			} else if (delta >= maxWidth && i+1 < currText.Length && currText[i+1] != '\n') {
				Debug.LogWarning("delta: "+delta+" i pos: "+currText[i-5]+currText[i-4]+currText[i-3]+currText[i-2]+currText[i-1]+currText[i]);
				
				int behind = 0; int ahead = 0;
				
				char[] reversedChars = currText.Substring(0, i).ToCharArray();
        		System.Array.Reverse(reversedChars);
        
				string backward = new string(reversedChars);
				
				string forward = currText.Substring(i, currText.Length-i);
				
				// The whitespace at i+ahead is replaced by a newline, and i moves onto it, so the
				// next line starts counting right after it.
				if ((ahead = forward.IndexOfAny(space)) >= 0 && ahead <= MAX_LOOKFOR_CHARS) {
					currText = currText.Remove(i+ahead, 1);
					currText = currText.Insert(i+ahead, "\n");
					i += ahead;
				} else if ((behind = backward.IndexOfAny(space)) >= 0 && behind <= MAX_LOOKFOR_CHARS) {
					currText = currText.Remove(i-(behind+1), 1);
					currText = currText.Insert(i-(behind+1), "\n");
					i -= (behind+1);
				} else if ((ahead = forward.IndexOfAny(natural_stops)) >= 0 && ahead <= MAX_LOOKFOR_CHARS) { //forward first for natural stops because there are more of them than spaces
					// For stops the newline goes after the '.' or ',' rather than replacing it, so
					// the punctuation stays on the current line.
					currText = currText.Insert(i+ahead+1, "\n");
					i = i+ahead+1;
				} else if ((behind = backward.IndexOfAny(natural_stops)) >= 0 && behind <= MAX_LOOKFOR_CHARS) {
					currText = currText.Insert(i-behind, "\n");
					i = i-behind;
				} else { //No separators found nearby, cutting
					// A hard cut leaves i on the inserted newline, and the shared increment then
					// moves past it.
					currText = currText.Insert(i, "\n");
				}
				
				delta = 0;
			}
			i++;
			delta++;
		}
		
		return currText;
	}
	
	/// <summary>
	/// Hit-tests the home button at a screen position. Clearing mNavigationEnabled makes Update
	/// return early, so no further input is handled while the level loads.
	/// </summary>
	void ButtonControl(Vector3 position) {
		if (ButtonHome != null && ButtonHome.HitTest(position)) {
			manager.PlayButtonClickSound();
			mNavigationEnabled = false;
			
			SCTaleManager.Instance.LoadLevel( SCTaleManager.Instance.Descriptor.LevelChooseInfo);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!mNavigationEnabled)
			return;
		
		if (manager != null) {
			// On touch devices only the first touch is checked, and only when it ends; with a
			// mouse a left-button release counts as the click.
			if (manager.IsTouchDevice && Input.touchCount > 0) {
				Touch touch = Input.touches[0];
				if (touch.phase == TouchPhase.Ended) {
					ButtonControl( touch.position );
				}
			} else if (!manager.IsTouchDevice && Input.GetMouseButtonUp(0)) {
				ButtonControl( Input.mousePosition );
			}
		}
		
		// Auto-scroll runs only until a real drag has been detected. Afterwards Update only drives
		// coasting, and while a finger is down OnDrag calls UpdateInertialState itself.
		if (!mTouchDetected) {
			UpdateScroll(mCurrIndex);
		} else if (mTouchReleased) {
			UpdateInertialState();
		}
		
        if (mPrevOverscroll != mCurrOverscroll) {
            mPrevOverscroll = mCurrOverscroll;
        }
        
        if (mCurrOverscroll != OverScroll.None) {
            UpdateOverScroll();
        }
	}
	
	/// <summary>
	/// Has two modes. While dragging, it moves the text by the pixel delta between samples, in
	/// world units, and records a clamped speed. After release, it moves by speed times frame time
	/// and shrinks the speed 15% a frame. Both modes then run the bounds check that may start an
	/// ease-back.
	/// </summary>
	void UpdateInertialState () {
		TextMesh scrollingText = null;
		
		if (mTouchInProgress) {
			mCurrOverscroll = OverScroll.None;
			
			float delta = (mCurrTouchPosY - mPrevTouchPosY) * mPixelToWorldRatio;
			
			mPrevTouchSpeedY = mCurrTouchSpeedY;
			
			mCurrTouchSpeedY = delta / (mCurrTime - mPrevTime);
			
			if (mCurrTouchSpeedY > MAX_SPD) {
				mCurrTouchSpeedY = MAX_SPD;
			} else if (mCurrTouchSpeedY < -MAX_SPD) {
				mCurrTouchSpeedY = -MAX_SPD;
			}
			
			switch (mCurrIndex) {
            case 0:
                scrollingText = TextForParents;
                break;
            }
			// Only index 0 sets scrollingText, so mCurrIndex must stay 0 here.
			Vector3 position = scrollingText.transform.localPosition;
			scrollingText.transform.localPosition = new Vector3(position.x, position.y + delta, position.z);
		} else if (mTouchReleased) {
			float delta = mCurrTouchSpeedY * Time.deltaTime;
			
			switch (mCurrIndex) {
            case 0:
            	scrollingText = TextForParents;
                break;
			}
            
            Vector3 position = scrollingText.transform.localPosition;
            scrollingText.transform.localPosition = new Vector3( position.x, position.y + delta, position.z );
			
			//stash previous touch speed for overscroll inertial implementation.
			mPrevTouchSpeedY = mCurrTouchSpeedY;
			
			//decrease current touch speed
			mCurrTouchSpeedY *= .85f;
			
			//stop at some point
			if (Mathf.Abs(mCurrTouchSpeedY) < (MAX_SPD/40f) ) {
				mCurrTouchSpeedY = mPrevTouchSpeedY = 0f;
				mTouchReleased = false; //force stop
				mPrevTime = 0f;
				mCurrTime = 0f;
			}
		}
		
		//OverScroll
		GameObject bounds = mScrollBounds[mCurrIndex];
		
		if (scrollingText != null && bounds != null) {
			mCurrText = scrollingText;
			
			float textColliderSize = mCurrText.collider.bounds.size.y / 2f;
			float textPositionY = mCurrText.transform.position.y;
			
			// textBottom lies one full collider height below the pivot, at the text's lower edge.
			float textBottom = textPositionY - 2 * textColliderSize;
			
			float boundsSize = bounds.collider.bounds.size.y / 2f;
			float boundsTop = bounds.transform.position.y + boundsSize;
			float boundsBottom = bounds.transform.position.y - boundsSize;
			
			
			// No overscroll applies when the text either spans the whole bounds or sits entirely
			// inside them.
			if (
			       ((textPositionY >= boundsTop && textBottom <= boundsBottom) ||
			       (textPositionY <= boundsTop && textBottom >= boundsBottom))) {
				mCurrOverscroll = OverScroll.None;
			} else if (textPositionY > boundsTop && textBottom > boundsBottom) {
			
				// The target is set only on entering the state, and zeroing the speeds stops
				// further coasting.
				if (mCurrOverscroll == OverScroll.None) {
					mCurrTouchSpeedY = mPrevTouchSpeedY = 0f;
					mOverscrollTime = 0f;
				    mCurrOverscroll = OverScroll.Top;
				    
				    float delta = 0f;
					if (mCurrText.collider.bounds.size.y <= bounds.collider.bounds.size.y)
						delta = textPositionY - boundsTop;
					else
						delta = textBottom - boundsBottom;
				    
				    mOverscrollTop = new Vector3(mCurrText.transform.localPosition.x, mCurrText.transform.localPosition.y - delta, mCurrText.transform.localPosition.z);
				}
			} else if (textBottom < boundsBottom && textPositionY < boundsTop && mCurrOverscroll == OverScroll.None) {
				mCurrTouchSpeedY = mPrevTouchSpeedY = 0f;
				mOverscrollTime = 0f;
		    	mCurrOverscroll = OverScroll.Bottom;
		    	
		    	float delta = 0f;
		    	
		    	if (mCurrText.collider.bounds.size.y <= bounds.collider.bounds.size.y)
		    		delta = boundsBottom - textBottom;
		    	else
		    		delta = boundsTop - textPositionY;
		    	
		    	mOverscrollBottom = new Vector3(mCurrText.transform.localPosition.x, mCurrText.transform.localPosition.y + delta, mCurrText.transform.localPosition.z);
			}
		}
	}
	
	/// <summary>
	/// Lerps from the current position each frame with a fraction that grows to 1 over
	/// OVERSCROLL_TIME, so most of the move happens early. At the end it snaps exactly to the
	/// target and clears the state.
	/// </summary>
	void UpdateOverScroll () {
        switch (mCurrOverscroll) {
        case OverScroll.Top:
            if (mOverscrollTime < OVERSCROLL_TIME) {
                mCurrText.transform.localPosition = Vector3.Lerp(mCurrText.transform.localPosition, mOverscrollTop, mOverscrollTime/OVERSCROLL_TIME);
                mOverscrollTime += Time.deltaTime;
            } else {
                mCurrText.transform.localPosition = mOverscrollTop;
                mCurrOverscroll = OverScroll.None;
            }
            break;
        case OverScroll.Bottom:
            if (mOverscrollTime < OVERSCROLL_TIME) {
                mCurrText.transform.localPosition = Vector3.Lerp(mCurrText.transform.localPosition, mOverscrollBottom, mOverscrollTime/OVERSCROLL_TIME);
                mOverscrollTime += Time.deltaTime;
            } else {
                mCurrText.transform.localPosition = mOverscrollBottom;
                mCurrOverscroll = OverScroll.None;
            }
            break;
        }
	}
	
	/// <summary>
	/// Drag callback. Each call records the new time and Y, fills any empty previous sample,
	/// updates state according to the gesture phase, then calls UpdateInertialState so the text
	/// follows the finger on every event.
	/// </summary>
	void OnDrag(DragGesture gesture) {
		mPrevTime = mCurrTime; 
		mCurrTime = Time.time;
		
		mPrevTouchPosY = mCurrTouchPosY;
		mCurrTouchPosY = gesture.Position.y;
		
		if (mPrevTime == 0) {
			mPrevTime = mCurrTime - Time.deltaTime;
		}
		
		if (mPrevTouchPosY == 0) {
			mPrevTouchPosY = mCurrTouchPosY;
		}
		
		switch (gesture.State) {
			case GestureRecognitionState.Ready:
				break;
			
			case GestureRecognitionState.Failed:
			case GestureRecognitionState.Ended:
				if (mTouchInProgress && !mTouchReleased) {
					mTouchReleased = true;
                    mTouchInProgress = false;
                    // Coasting starts from the speed measured one sample before release, not from
                    // the final sample.
                    mCurrTouchSpeedY = mPrevTouchSpeedY;
				}
				break;
			
			case GestureRecognitionState.InProgress:
				mPrevTouchSpeedY = mCurrTouchSpeedY;
				// Pixel delta converted to world units per second. For example, 10 px at 0.013
				// over 1/60 s is about 7.8, which is clamped to 7.
				mCurrTouchSpeedY = (mCurrTouchPosY - mPrevTouchPosY) * mPixelToWorldRatio / Time.deltaTime;
				
				if (mCurrTouchSpeedY > MAX_SPD) {
					mCurrTouchSpeedY = MAX_SPD;
				} else if (mCurrTouchSpeedY < -MAX_SPD) {
					mCurrTouchSpeedY = -MAX_SPD;
				}
				break;
			
			case GestureRecognitionState.Started:
				Ray ray;
				
				if (manager.IsTouchDevice) {
					ray = Camera.main.ScreenPointToRay (Input.touches[0].position);
				} else {
					ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				}
				
				RaycastHit hit;
				
				// The drag counts only if the ray from the pointer first hits the current screen's
				// own collider.
				mTouchInProgress = Physics.Raycast(ray, out hit) && hit.collider == Screens[mCurrIndex].collider;
				
				mCurrTouchSpeedY = 0f;
				mPrevTouchSpeedY = 0f;
				
				mPrevTouchPosY = mCurrTouchPosY;
				
				if (mTouchInProgress) {
					mTouchDetected = true;
					mTouchReleased = false;
				} else {
					mTouchReleased = false;
				}
				
				break;
		}
		
		UpdateInertialState();
	}
	
	/// <summary>
	/// Fades a control over 0.33 seconds and toggles its collider. Enabling it also sends "reset"
	/// to its PlayMakerFSM.
	/// </summary>
	void SetControlState (GameObject control, ControlState state) {
		switch (state) {
		case ControlState.Disabled:
			control.GetComponent<SCFade>().StartFadeOut(0.33f);
			control.collider.enabled = false;
			break;
		case ControlState.Enabled:
			control.GetComponent<SCFade>().StartFadeIn(0.33f);
			control.collider.enabled = true;
			control.GetComponent<PlayMakerFSM>().SendEvent("reset");
			break;
		}
	}
	
	/// <summary>
	/// Moves the text linearly from the start Y to the end Y over ScrollTime seconds, then snaps to
	/// the end and resets the timer, so the scroll loops. At 30 of 60 seconds the text sits halfway
	/// between -7 and the end Y.
	/// </summary>
	void UpdateScroll(int index) {
        TextMesh scrollingText = TextForParents;
        
		Vector3 endPosition = new Vector3(0, mScrollPosY1[index], -1f);
		
		if (mCurrScrollTime[index] < ScrollTime[index]) {
			//input = (inputFinal - inputInitial) * fraction + inputInitial
			float fraction = mCurrScrollTime[index] / ScrollTime[index];
			
			Vector3 startPosition = new Vector3(0, mScrollPosY0[index], scrollingText.transform.localPosition.z);
			scrollingText.transform.localPosition = Vector3.Lerp(startPosition, endPosition, fraction);
			
			mCurrScrollTime[index] += Time.deltaTime;
		} else {
			// The end position sets z to -1 while the lerp start keeps the current z, so z settles
			// at -1 after the first loop.
			scrollingText.transform.localPosition = endPosition;
			mCurrScrollTime[index] = 0f;
		}
    }
}
