/*
 * Drives a side menu of GUITexture buttons, a background and an optional home text that slides
 * horizontally between a shown and a hidden position. Start finds these children and records their
 * laid-out x insets as the shown position. It turns a centimetre distance into a hidden pixel
 * offset for the current screen and measures an invisible collider box for both states. Tab taps
 * move a Showing/Shown/Hiding/Hidden state machine, and Update eases the slide each frame while
 * moving; at the end the two tab buttons swap by fading. Play and home taps end the reading
 * analytics event, set the menu hiding and load another level through the manager.
 */
using UnityEngine;

public class SCTaleSideMenuController : MonoBehaviour {
	private static readonly float CM_PER_INCH = 2.54f; //cm/inch
	private static readonly float IPAD2_DPI = 132f;    //pixel/inch
	/// <summary>
	/// Physical screen height of an iPad 2; the hidden offset is scaled by how the current screen's
	/// physical height compares to this.
	/// </summary>
	private static readonly float IPAD2_HEIGHT_IN_CM = 14.78f;
	private static readonly float IPAD2_WIDTH_IN_CM = 19.7f;

	public float HideTransitionDuration = 1f;
	public float ShowTransitionDuration = 1f;
	public bool StartHidden = true;
	//guitexts
	public string TextHome = "TextHome";
	//guitextures
	public string ButtonPlayName = "ButtonPlay";
	public string ButtonHomeName = "ButtonHome";
	public string ButtonTabRName = "ButtonTabR";
	public string ButtonTabLName = "ButtonTabL";
	public string BackgroundName = "Background";
	/// <summary>
	/// How far, in cm as measured on an iPad 2, the menu slides right when hidden; Start converts
	/// it to mPixelOffsetHidden.
	/// </summary>
	public float mXOffsetHiddenInCmIpad2;
	private float mPixelOffsetHidden;
	public GameObject ColliderBox;

	/// <summary>
	/// Invalid is the default value, so both state fields hold it until SetHidden runs at the end
	/// of Start, and a tab tap in that state does nothing.
	/// </summary>
	private enum SideMenuState {
		Invalid,
		Showing,
		Shown,
		Hiding,
		Hidden
	};

	private GUIText mTextHome;
	private GUITexture mButtonPlay;
	private GUITexture mButtonHome;
	private GUITexture mBackground;
	private GUITexture mButtonTabR;
	private GUITexture mButtonTabL;
	private GUITexture[] mSideMenu;
	private float mDeltaTime;
	private Vector2 mTextOffsetShown;
	private Vector2 mTextOffsetHidden;
	/// <summary>
	/// Shown x inset of each mSideMenu element, in the same index order; the hidden x is this plus
	/// mPixelOffsetHidden.
	/// </summary>
	private float[] mPixelInsetShown;
	private SideMenuState mPrevState;
	private SideMenuState mCurrState;
	private SCTaleManager manager;
	private SCTaleSheetController currentController;
	private Vector3 mLargeHadronColliderPosition;
	private Vector3 mLargeHadronColliderScale;
	private Vector3 mTinyHadronColliderPosition;
	private Vector3 mTinyHadronColliderScale;
	private readonly float quarterTurn = (Mathf.PI / 2f);

	void Start() {
		manager = SCTaleManager.Instance;
		currentController = (SCTaleSheetController)FindObjectOfType(typeof(SCTaleSheetController));
		manager.SetButtonClickSound();
		GameObject text = GameObject.Find(name + "/" + TextHome);
		if (text != null) {
			mTextHome = text.guiText;
		}

		// Unlike the text, these five children are required: if one is missing, Find returns null
		// and the guiTexture access throws.
		mButtonPlay = GameObject.Find(name + "/" + ButtonPlayName).guiTexture;
		mButtonHome = GameObject.Find(name + "/" + ButtonHomeName).guiTexture;
		mButtonTabR = GameObject.Find(name + "/" + ButtonTabRName).guiTexture;
		mButtonTabL = GameObject.Find(name + "/" + ButtonTabLName).guiTexture;
		mBackground = GameObject.Find(name + "/" + BackgroundName).guiTexture;
		mSideMenu = new GUITexture[] { mButtonPlay, mButtonHome, mButtonTabR, mButtonTabL, mBackground };
		mPixelInsetShown = new float[mSideMenu.Length];
		// The x positions authored in the scene become the shown positions, so the menu must be
		// laid out in its shown place.
		for (int i = 0; i < mPixelInsetShown.Length; i++) {
			mPixelInsetShown[i] = mSideMenu[i].pixelInset.x;
		}
		// Example: a 1536 px tall screen at 264 dpi is 5.82 in, or 14.78 cm, giving a ratio of
		// 1.0; an offset of 3 cm is then 1.18 in, or about 312 px.
		if (Screen.dpi != 0) {
		    float screenHeightInCm = Screen.height/Screen.dpi*CM_PER_INCH;
		    float heightCmRelation = screenHeightInCm/IPAD2_HEIGHT_IN_CM;
		    float widthCmToShrink = heightCmRelation*mXOffsetHiddenInCmIpad2;
		    float pixelToOffset = widthCmToShrink / CM_PER_INCH;
		    mPixelOffsetHidden = Screen.dpi * pixelToOffset;
		} else {
		    // With no dpi reported, the offset is taken at iPad 2 density without height scaling,
		    // e.g. 3 cm gives 132 * 3 / 2.54, about 156 px.
		    mPixelOffsetHidden = IPAD2_DPI * mXOffsetHiddenInCmIpad2 / CM_PER_INCH;
		}
        
		if (mTextHome != null) {
			mTextOffsetShown = mTextHome.pixelOffset;
		}
		// Without a home text, mTextOffsetShown stays zero and only the unused hidden text offset
		// is derived from it.
		mTextOffsetHidden = new Vector2(mTextOffsetShown.x + mPixelOffsetHidden, mTextOffsetShown.y);
		// setColliders needs mBackground and mButtonTabR found above, and SetHidden needs both the
		// insets and the collider values, hence this order.
		setColliders();
		SetHidden(StartHidden);
	}

	private void setColliders() {
		// Screen points at the background's centre, half its height above that centre, and the
		// right screen edge, converted to world space to size the large box.
		Vector3 corner1 = new Vector3(Camera.main.pixelWidth - mBackground.pixelInset.width/2,
		                              Camera.main.pixelHeight/2, 0);
		Vector3 corner2 = new Vector3(Camera.main.pixelWidth - mBackground.pixelInset.width/2,
		                              Camera.main.pixelHeight/2 + mBackground.pixelInset.height/2, 0);
		Vector3 corner3 = new Vector3(Camera.main.pixelWidth,
		                              Camera.main.pixelHeight/2, 0);
		Vector3 centre = Camera.main.ScreenToWorldPoint(corner1);
		Vector3 top = Camera.main.ScreenToWorldPoint(corner2);
		Vector3 rightEdge = Camera.main.ScreenToWorldPoint(corner3 );
		mLargeHadronColliderPosition = new Vector3(centre.x, centre.y, -9);
		Vector3 zero = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 buttonAxisX = Camera.main.ScreenToWorldPoint(new Vector3(mButtonTabR.pixelInset.width, 0, 0));
		// Width is the background's world width plus a quarter of the tab button's world width;
		// height is the background's world height.
		mLargeHadronColliderScale = new Vector3(Vector3.Distance(centre, rightEdge) * 2 + Vector3.Distance(zero, buttonAxisX) / 4,
		                                        Vector3.Distance(centre, top) * 2, 1);
		// Screen point for the tab while hidden, built from the tab inset and pushed right by the
		// background width; the small box is three times its half extents on each axis.
		float pixelOfsetX = (Camera.main.pixelWidth + mButtonTabR.pixelInset.x/2 - mButtonTabR.pixelInset.width) + mBackground.pixelInset.width;
		float pixelOfsetY = (Camera.main.pixelHeight/2 + mButtonTabR.pixelInset.height/2) + mButtonTabR.pixelInset.y;
		Vector3 newCorner1 = new Vector3(pixelOfsetX, pixelOfsetY, 0);
		Vector3 newCorner2 = new Vector3(pixelOfsetX, pixelOfsetY + mButtonTabR.pixelInset.height/2, 0);
		Vector3 newCorner3 = new Vector3(Camera.main.pixelWidth, pixelOfsetY, 0);
		Vector3 tabCentre = Camera.main.ScreenToWorldPoint(newCorner1);
		Vector3 tabTop = Camera.main.ScreenToWorldPoint(newCorner2);
		Vector3 tabRightEdge = Camera.main.ScreenToWorldPoint(newCorner3 );
		mTinyHadronColliderPosition = new Vector3(tabCentre.x, tabCentre.y, -9);
		mTinyHadronColliderScale = new Vector3(Vector3.Distance(tabCentre, tabRightEdge) * 3,
		                                        Vector3.Distance(tabCentre, tabTop) * 3, 1);
		// The box is never rendered; only its position and scale are switched between the large
		// and small values later.
		ColliderBox.renderer.enabled = false;
	}

	private void InteractiveControl(Vector3 position) {
		// Tabs are tested first, so a point over both a tab and another button only toggles the
		// menu.
		if (mButtonTabR.HitTest(position)||mButtonTabL.HitTest(position)) {
			OnTapButtonTab();
		} else if (mButtonPlay.HitTest(position)) {
			// The reading timer is named after the current sheet, numbered from one with two
			// digits, e.g. sheet index 0 gives Sheet01_Reading. It is ended before leaving the
			// scene. Without a sheet controller there is no reading timer.
			if (currentController != null) {
				FlurryAnalytics.Instance().EndTimedEvent("Sheet" + (((int)currentController.CurrentSheet)+1).ToString("00") +"_Reading");
			}
			OnTapButtonPlay();
		} else if (mButtonHome.HitTest(position)) {
			if (currentController != null) {
				FlurryAnalytics.Instance().EndTimedEvent("Sheet" + (((int)currentController.CurrentSheet)+1).ToString("00") +"_Reading");
			}
			OnTapButtonHome();
		}
	}

	void Update() {
		// Runs the transition once on any state change and then every frame while Hiding or
		// Showing; Shown and Hidden stay still.
		if (mCurrState != mPrevState) {
			mPrevState = mCurrState;
			UpdateTransition();
		} else if (mCurrState != mPrevState || mCurrState == SideMenuState.Hiding || mCurrState == SideMenuState.Showing) {
			UpdateTransition();
		}
		if (manager != null) {
			// Touch devices react only to the first touch as it begins; other devices react to a
			// left mouse press. Nothing happens before the manager is set.
			if (manager.IsTouchDevice && (Input.touchCount > 0)) {
				Touch touch = Input.touches[0];
				if (touch.phase == TouchPhase.Began) {
					InteractiveControl(touch.position);
				}
			} else if (!manager.IsTouchDevice && Input.GetMouseButtonDown(0)) {
				InteractiveControl(Input.mousePosition);
			}
		}
	}

	/// <summary>
	/// Sine ease-out: fraction 0 gives 0, 0.5 gives about 0.71 and 1 gives 1, so the slide starts
	/// fast and slows down.
	/// </summary>
	private float curvedProgress(float fraction) {
		return Mathf.Sin(quarterTurn*fraction);
    }

	private void UpdateTransition() {
		switch (mCurrState) {
			case SideMenuState.Hiding:
				ColliderBox.transform.position = mLargeHadronColliderPosition;
				ColliderBox.transform.localScale = mLargeHadronColliderScale;
				mDeltaTime += Time.deltaTime;
				// The fraction can pass 1 on the last frame, but then the branch below snaps to
				// the end positions instead of using it.
				float progress = curvedProgress(mDeltaTime/HideTransitionDuration);
				if (mDeltaTime < HideTransitionDuration) {
					for (int i = 0; i < mSideMenu.Length; i++) {
						Rect inset = mSideMenu[i].pixelInset;
						mSideMenu[i].pixelInset = new Rect(Mathf.Lerp(mPixelInsetShown[i] , mPixelInsetShown[i] + mPixelOffsetHidden, progress), inset.y, inset.width, inset.height);
					}
					if (mTextHome != null) {
						mTextHome.pixelOffset = Vector2.Lerp(mTextOffsetShown, mTextOffsetHidden, progress);
					}
				} else {
					// Once hidden, the right tab fades out and the left tab fades in; showing does
					// the reverse.
					mButtonTabR.gameObject.GetComponent<SCFade>().StartFadeOut(0.1f);
					mButtonTabL.gameObject.GetComponent<SCFade>().StartFadeIn(0.1f);
					for (int i = 0; i < mSideMenu.Length; i++) {
						Rect inset = mSideMenu[i].pixelInset;
						mSideMenu[i].pixelInset = new Rect(mPixelInsetShown[i] + mPixelOffsetHidden, inset.y, inset.width, inset.height);
					}
					if (mTextHome != null) {
						mTextHome.pixelOffset = mTextOffsetHidden;
					}
					mDeltaTime = 0f;
					mCurrState = SideMenuState.Hidden;
					// While Hidden the box shrinks to the tab area; during either slide and while
					// Shown it covers the whole menu.
					ColliderBox.transform.position = mTinyHadronColliderPosition;
					ColliderBox.transform.localScale = mTinyHadronColliderScale;
				}
				break;
			case SideMenuState.Showing:
				ColliderBox.transform.position = mLargeHadronColliderPosition;
				ColliderBox.transform.localScale = mLargeHadronColliderScale;
				mDeltaTime += Time.deltaTime;
				if (mDeltaTime < ShowTransitionDuration) {
					float showProgress = curvedProgress (mDeltaTime / ShowTransitionDuration);

					for (int i = 0; i < mSideMenu.Length; i++) {
						Rect inset = mSideMenu[i].pixelInset;
						mSideMenu[i].pixelInset = new Rect (Mathf.Lerp (mPixelInsetShown [i] + mPixelOffsetHidden, mPixelInsetShown [i], showProgress), inset.y, inset.width, inset.height);
					}
					if (mTextHome != null) {
						mTextHome.pixelOffset = Vector2.Lerp (mTextOffsetHidden, mTextOffsetShown, showProgress);
					}
				} else {
					mButtonTabL.gameObject.GetComponent<SCFade>().StartFadeOut(0.1f);
					mButtonTabR.gameObject.GetComponent<SCFade>().StartFadeIn(0.1f);
					for (int i = 0; i < mSideMenu.Length; i++) {
						Rect inset = mSideMenu[i].pixelInset;
						mSideMenu[i].pixelInset = new Rect(mPixelInsetShown[i], inset.y, inset.width, inset.height);
					}
					if (mTextHome != null) {
						mTextHome.pixelOffset = mTextOffsetShown;
					}
					mDeltaTime = 0f;
					mCurrState = SideMenuState.Shown;
				}
				break;
		}
	}

	public void OnTapButtonTab() {
		manager.PlayButtonClickSound();
		switch (mCurrState) {
		case SideMenuState.Showing:
			// Reversing mid-slide starts the new slide with the time the old one had left, e.g.
			// 0.3 s into a 1 s show becomes 0.7 s into the hide; the hide duration is used both
			// ways.
			mDeltaTime = (HideTransitionDuration - mDeltaTime);
			mCurrState = SideMenuState.Hiding;
			break;
		case SideMenuState.Shown:
			mCurrState = SideMenuState.Hiding;
			break;
		case SideMenuState.Hiding:
			mDeltaTime = (HideTransitionDuration - mDeltaTime);
			mCurrState = SideMenuState.Showing;
			break;
		case SideMenuState.Hidden:
			mCurrState = SideMenuState.Showing;
			break;
		default:
			break;
		}
	}

	public void OnTapButtonHome() {
		manager.PlayButtonClickSound();
		Debug.Log("OnTapButtonHome");
		mCurrState = SideMenuState.Hiding;
		// The state is set to Hiding before the level loads, so the menu begins sliding out if
		// this object still receives updates.
		manager.LoadLevel(manager.Descriptor.LevelHomeMenu);
	}

	public void OnTapButtonRead() {
		manager.PlayButtonClickSound();
		Debug.Log("OnTapButtonDraw");
		mCurrState = SideMenuState.Hiding;
		string level;
		// A drawing sheet on the sheet controller leads to the draw level, a controller without
		// one to the sheet submenu, and no controller to the draw menu.
		if (currentController != null) {
			if (currentController.DrawingSheet != null) {
				level = manager.Descriptor.LevelPlayDraw;
			} else {
				level = manager.Descriptor.LevelPlayDrawSubmenuSheets;
			}
		} else {
			level = manager.Descriptor.LevelPlayDrawMenu;
		}
		manager.LoadLevel(level);
	}
	public void OnTapButtonPlay() {
		manager.PlayButtonClickSound();
		Debug.Log("OnTapButtonPlay");
		mCurrState = SideMenuState.Hiding;
		manager.LoadLevel(manager.Descriptor.LevelGameMenu);
	}

	/// <summary>
	/// Snaps the menu to an end position with no animation, resetting the slide timer and placing
	/// the collider box for that state.
	/// </summary>
	public void SetHidden(bool hidden) {
		if (hidden) {
			for (int i = 0; i < mSideMenu.Length; i++) {
				Rect inset = mSideMenu[i].pixelInset;
				mSideMenu[i].pixelInset = new Rect (mPixelInsetShown [i] + mPixelOffsetHidden, inset.y, inset.width, inset.height);
			}
			if (mTextHome != null) {
				mTextHome.pixelOffset = mTextOffsetHidden;
			}
			mDeltaTime = 0f;
			mCurrState = SideMenuState.Hidden;
			// Setting the previous state too keeps Update from treating this as a state change and
			// running a transition.
			mPrevState = SideMenuState.Hidden;
			ColliderBox.transform.position = mTinyHadronColliderPosition;
			ColliderBox.transform.localScale = mTinyHadronColliderScale;
		} else {
			for (int i = 0; i < mSideMenu.Length; i++) {
				Rect inset = mSideMenu[i].pixelInset;
				mSideMenu[i].pixelInset = new Rect(mPixelInsetShown[i], inset.y, inset.width, inset.height);
			}
			if (mTextHome != null) {
				mTextHome.pixelOffset = mTextOffsetShown;
			}
			mDeltaTime = 0f;
			mPrevState = SideMenuState.Shown;
			mCurrState = SideMenuState.Shown;
			ColliderBox.transform.position = mLargeHadronColliderPosition;
			ColliderBox.transform.localScale = mLargeHadronColliderScale;
		}
	}

}
