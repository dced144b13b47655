/*
 * Runs a front-facing camera screen that previews the live feed, counts down, captures a still,
 * and lets the user save it as the avatar photo or discard it. Update drives a state machine: the
 * first frame in a state calls its Set method, later frames its Update method, and those methods
 * move mCurrentState on. Touches arrive through InteractiveControl and only set flags or states
 * that Update then acts on. The preview scales in on start and out on finishing, after which the
 * Invalid state loads the avatar menu level.
 */
using System.IO;
using UnityEngine;

public class WebCameraScript : MenuCommon
{

	public GUIText TextPrepareToTakePicture;
	public GUIText TextAcceptPicture;
	public GUIText TextDiscardPicture;

	public Texture2D CameraNormal;
	public Texture2D CameraPressed;
	public GUITexture ButtonAcceptPicture;
	public GUITexture IconAcceptPicture;
	public GUITexture ButtonDiscardPicture;
	public GUITexture IconDiscardPicture;
	public GUITexture ButtonTakePicture;

	/// <summary>
	/// mPreviousState lags mCurrentState by one Update, so a mismatch marks the first frame in a
	/// new state.
	/// </summary>
	private CameraState mPreviousState	= CameraState.Invalid;
	private CameraState mCurrentState	= CameraState.Invalid;

	public Uni2DSprite CameraMask;

	/// <summary>
	/// Set true only in Idle; it gates both the take-picture button and TakeSnapshot, so a
	/// countdown can't restart while it runs.
	/// </summary>
	private bool mTakePhotoEnabled;

	private bool mPictureAccepted	= false;
	private bool mPictureRejected	= false;
	/// <summary>
	/// Seconds elapsed in the current timed phase (scale-in, countdown, scale-out); each phase's
	/// Set method resets it to zero.
	/// </summary>
	private float mCounter = 0;

	private WebCamTexture	mCameraTexture;
	private Texture2D		mCameraCapture;

	private CameraOrientation camOrientation;


	public string TextPrepare3 = "3...";
	public string TextPrepare2 = "2...";
	public string TextPrepare1 = "1...";
	public string TextPrepareSmile = "SMILE!";

	/// <summary>
	/// Cleared by the back button so accept, discard and take-picture touches are ignored from then
	/// on; nothing sets it back to true.
	/// </summary>
	private bool mGuiEnabled = true;

	/// <summary>
	/// Requested camera size. The camera may deliver another, so AcceptPicture saves the capture at
	/// the size it came back.
	/// </summary>
	public static readonly int TextureHeight	= 480;
	public static readonly int TextureWidth	= 640;
	

	private static readonly float FADEIN_TIME	= 0.5f;
	private static readonly float FADEOUT_TIME	= 0.333f;
	private static readonly float SHOW_TIME		= 4.0f;

	
	public static bool IsFrontFacingCameraAvailable()
	{
		if (WebCamTexture.devices.Length > 0)
		{
			for(int i=0; i < WebCamTexture.devices.Length; i++)
			{
				if (WebCamTexture.devices[i].isFrontFacing)
				{
					return true;
				}
			}
		}
		return false;
	}


	/// <summary>
	/// States run Starting, Idle, PreTakingPicture, TakingPicture, PostTakingPicture, then back to
	/// Idle or on to Finishing and finally Invalid, which leaves the screen.
	/// </summary>
	private enum CameraState
	{
		Invalid,
		Starting,
		Idle,
		PreTakingPicture,
		TakingPicture,
		PostTakingPicture,
		Finishing
	}

	/// <summary>
	/// Which landscape side the device was held on, so AcceptPicture can store the matching flip
	/// with the saved photo.
	/// </summary>
	private enum CameraOrientation
	{
		Left,
		Right
	}



	// Use this for initialization
	void Awake()
	{
		base.Awake();

		CyraBexUI.Instance.SetLocalizedText( CyraBexUI.TextProfile.SetAvatar );

		// Only the accept and discard labels are localized here; Chinese shares the Spanish labels
		// and any other language gets English.
		switch ( SCTaleManager.Instance.GetLanguage())
		{
	        case SCTaleManager.Language.French:             
	            TextAcceptPicture.text = "J'aime";
	            TextDiscardPicture.text = "Je n'aime\n pas ça";
	            break;

			case SCTaleManager.Language.Catalan:
	            TextAcceptPicture.text = "M'agrada";
	            TextDiscardPicture.text = "No m'agrada";
	            break;

			case SCTaleManager.Language.Spanish:
			case SCTaleManager.Language.Chinese:	 
	            TextAcceptPicture.text = "Me gusta";
	            TextDiscardPicture.text = "No me gusta";
				break;

	        default:             
	            TextAcceptPicture.text = "I like it";
	            TextDiscardPicture.text = "I don't like it";
	            break;
		}
	}
	
	void Start()
	{
		manager.SetButtonClickSound();

		// Takes the first front-facing device at the requested 640x480; without one mCameraTexture
		// stays null, which ShowCamera and HideCamera check for.
		foreach( WebCamDevice device in WebCamTexture.devices )
		{
			if (device.isFrontFacing)
			{
				mCameraTexture = new WebCamTexture( device.name, TextureWidth, TextureHeight );
				break;
			}
		}

		CameraMask.renderer.material.mainTexture		= mCameraTexture;
		CameraMask.transform.localScale					= new Vector3( 0.0f, 0.0f, 1.0f );

		
		// Setting both states to Invalid and then letting ShowCamera set Starting makes the first
		// Update see a change and call SetCameraStarting.
		mPreviousState	= CameraState.Invalid;

		mCurrentState	= CameraState.Invalid;
		
		this.TextPrepareToTakePicture.text	= string.Empty;
		
		ShowCamera();
	}
	
	/// <summary>
	/// Saves the capture as a PNG, records in SCTaleManager that a custom photo exists together
	/// with the flip for the orientation it was taken in, and moves to Finishing.
	/// </summary>
	public void AcceptPicture()
	{
		mPictureAccepted = true;
		mPictureRejected = false;

		// SetPixels needs the source array to match the texture's size exactly.
		Texture2D captureToSave = new Texture2D( mCameraCapture.width, mCameraCapture.height );

		captureToSave.SetPixels( mCameraCapture.GetPixels() );

		File.WriteAllBytes( 
			SCTaleManager.Instance.GetFilePath("customAvatar.png"), 
			captureToSave.EncodeToPNG() );


		SCTaleManager.Instance.CustomAvatarPhoto = true;

		// These scales match the ones Update gives CameraMask for each landscape side, so the
		// saved photo is flipped the way it was previewed.
		if ( camOrientation == CameraOrientation.Left )
		{
			SCTaleManager.Instance.CustomAvatarPhotoScale = new Vector3( -1, 1, 1 );
		}
		else if ( camOrientation == CameraOrientation.Right )
		{
			SCTaleManager.Instance.CustomAvatarPhotoScale = new Vector3( 1, -1, 1 );
		}
		
		mCurrentState = CameraState.Finishing;
	}
	
	public void DiscardPicture()
	{
		mPictureAccepted = false;
		mPictureRejected = true;
	}
	
	public void ShowCamera()
	{
		if (mCameraTexture != null)
		{
			mCameraTexture.Play();
		}

		mCurrentState = CameraState.Starting;
	}
	
	public void HideCamera()
	{
		if (mCameraTexture != null)
		{
			mCameraTexture.Stop();
		}

		mCurrentState = CameraState.Finishing;
	}
	
	public void TakeSnapshot()
	{
		if (mTakePhotoEnabled)
		{
			mCurrentState = CameraState.PreTakingPicture;
		}
	}

	/// <summary>
	/// A hit on mBtBack wins over all other buttons and works even with the GUI disabled, but only
	/// once, since it is ignored when already Finishing.
	/// </summary>
	protected override void InteractiveControl( Vector3 position )
	{
		Debug.Log(">>>>> InteractiveControl");

		if ( mBtBack != null && mBtBack.HitTest(position) )
		{
			if ( mCurrentState != CameraState.Finishing )
			{
				manager.PlayButtonClickSound();

				mGuiEnabled = false;
				mCurrentState = CameraState.Finishing;
			}
		}
		else if ( mGuiEnabled )
		{
			if ( isButtonTouched( ButtonAcceptPicture, position ) )
			{
				manager.PlayButtonClickSound();

				AcceptPicture();
			}
			else 
			if ( isButtonTouched( ButtonDiscardPicture, position ) )
			{
				manager.PlayButtonClickSound();

				DiscardPicture();
			}
			else 
			if ( isButtonTouched( ButtonTakePicture, position ) )
			{
				if ( mTakePhotoEnabled )
				{
					manager.PlayButtonClickSound();

					ButtonTakePicture.texture = CameraPressed;
					TakeSnapshot();
				}
			}
		}
	}

	private bool isButtonTouched( GUITexture button, Vector3 position )
	{
		return ( button != null && button.HitTest( position ) );
	}

	// Update is called once per frame
	override protected void Update()
	{
		base.Update();

		// Orientation is tracked every frame except while the captured still is on screen, so
		// turning the device then neither flips the still nor changes the orientation
		// AcceptPicture saves.
		if ( mCurrentState != CameraState.PostTakingPicture )
		{
			if (Screen.orientation == ScreenOrientation.LandscapeLeft)
			{
				camOrientation = CameraOrientation.Left;
				CameraMask.transform.localScale			= new Vector3( -1.0f, 1.0f, 1.0f );
			}
			else 
			if (Screen.orientation == ScreenOrientation.LandscapeRight)
			{
				camOrientation = CameraOrientation.Right;
				CameraMask.transform.localScale			= new Vector3( 1.0f, -1.0f, 1.0f );
			}
		}
		
		bool bFirstTime = false;
		
		// bFirstTime is true for exactly one Update after each state change, whichever code made
		// that change.
		if (  mCurrentState != mPreviousState )
		{
			bFirstTime = true;
			Debug.Log( mPreviousState + " -> " + mCurrentState );
			mPreviousState = mCurrentState;
		}


		switch ( mCurrentState )
		{
			// Reached after the scale-out hides the camera, and this loads the avatar menu level.
			case CameraState.Invalid:
				mCounter = 0.0f;
				
				SCTaleManager.Instance.LoadLevel( SCTaleManager.Instance.Descriptor.LevelSetAvatarMenu );

				break;

			case CameraState.Starting:
				if ( bFirstTime ) 
				{
					SetCameraStarting();
				}
				else
				{
					UpdateCameraStarting();
				}
				break;


			case CameraState.Idle:
				if ( bFirstTime ) 
				{
					SetCameraIdle();
				}
				else
				{
					UpdateCameraIdle();
				}
				break;

			case CameraState.PreTakingPicture:
				if ( bFirstTime ) 
				{
					SetPreTakingPicture();
				}
				else
				{
					UpdatePreTakingPicture();
				}
				break;
				
			case CameraState.TakingPicture:
				SetTakingPicture();
				break;

			case CameraState.PostTakingPicture:
				if ( bFirstTime ) 
				{
					SetPostTakingPicture();
				}
				else
				{
					UpdatePostTakingPicture();
				}
				break;

			case CameraState.Finishing:
				if ( bFirstTime ) 
				{
					SetCameraFinishing();
				}
				else
				{
					UpdateCameraFinishing();
				}
				break;
		}

	}

	private void SetCameraStarting()
	{
		mTakePhotoEnabled = false;
		mCounter = 0.0f;

		ButtonTakePicture.enabled		= false;
		
		ButtonAcceptPicture.enabled		= false;
		IconAcceptPicture.enabled		= false;
		ButtonDiscardPicture.enabled	= false;
		IconDiscardPicture.enabled		= false;
		
		TextAcceptPicture.enabled		= false;
		TextDiscardPicture.enabled		= false;
	}

	private void UpdateCameraStarting()
	{
		// Example with 0.016 s frames: the mask grows over about 32 frames; y uses progress
		// squared, so at 0.25 s the mask is 0.5 wide and 0.25 tall.
		if ( mCounter < FADEIN_TIME )
		{
			mCounter += Time.deltaTime;
			
			float progress = Mathf.Lerp( 0.0f, 1.0f, mCounter / FADEIN_TIME );
			
			CameraMask.transform.localScale = new Vector3( progress, progress * progress, 1.0f );
		}
		else
		{
			mCurrentState = CameraState.Idle;
			
			CameraMask.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		}
	}

	/// <summary>
	/// Entered after the scale-in and after a discard; it puts the live feed back on the mask if a
	/// still is showing.
	/// </summary>
	private void SetCameraIdle()
	{
		mTakePhotoEnabled	= true;
		mPictureAccepted	= false;
		mPictureRejected	= false;

		if ( CameraMask.renderer.material.mainTexture != mCameraTexture )
		{
			CameraMask.renderer.material.mainTexture = mCameraTexture;
		}

		ButtonTakePicture.enabled		= true;

		ButtonAcceptPicture.enabled		= false;
		IconAcceptPicture.enabled		= false;
		ButtonDiscardPicture.enabled	= false;
		IconDiscardPicture.enabled		= false;
		
		TextAcceptPicture.enabled		= false;
		TextDiscardPicture.enabled		= false;
	}

	private void UpdateCameraIdle()
	{
	}


	private void SetPreTakingPicture()
	{
		this.TextPrepareToTakePicture.text	= string.Empty;
		
		mTakePhotoEnabled	= false;	
		mCounter = 0.0f;
		
		ButtonTakePicture.enabled		= true;
		
		ButtonAcceptPicture.enabled		= false;
		IconAcceptPicture.enabled		= false;
		ButtonDiscardPicture.enabled	= false;
		IconDiscardPicture.enabled		= false;
		
		TextAcceptPicture.enabled		= false;
		TextDiscardPicture.enabled		= false;
	}

	/// <summary>
	/// The 4-second countdown splits into quarters: up to 1 s shows TextPrepare3, up to 2 s
	/// TextPrepare2, up to 3 s TextPrepare1, then TextPrepareSmile until 4 s.
	/// </summary>
	private void UpdatePreTakingPicture()
	{
		if ( mCounter < SHOW_TIME )
		{
			mCounter += Time.deltaTime;
			
			float progress = Mathf.Lerp( 0.0f, 1.0f, mCounter / SHOW_TIME );
			
			if ( progress <= 0.25f )
			{
				this.TextPrepareToTakePicture.text	= TextPrepare3;
			}
			else if ( progress <= 0.5f )
			{
				this.TextPrepareToTakePicture.text	= TextPrepare2;
			}
			else if ( progress <= 0.75f )
			{
				this.TextPrepareToTakePicture.text	= TextPrepare1;
			}
			else
			{
				this.TextPrepareToTakePicture.text	= TextPrepareSmile;
			}
		}
		else
		{
			this.TextPrepareToTakePicture.text	= string.Empty;

			mCurrentState = CameraState.TakingPicture;
		}
	}

	
	/// <summary>
	/// Copies the current camera frame into a new texture at whatever size the camera delivers,
	/// shows it on the mask in place of the live feed, and moves on within the same frame.
	/// </summary>
	private void SetTakingPicture()
	{
		mCameraCapture = new Texture2D( mCameraTexture.width, mCameraTexture.height, TextureFormat.ARGB32, false);
		mCameraCapture.SetPixels32( mCameraTexture.GetPixels32() );
		mCameraCapture.Apply();

		CameraMask.renderer.material.mainTexture = mCameraCapture;

		mCurrentState = CameraState.PostTakingPicture;
	}

	private void SetPostTakingPicture()
	{
		ButtonTakePicture.texture = CameraNormal;

		ButtonTakePicture.enabled		= false;

		ButtonAcceptPicture.enabled		= true;
		IconAcceptPicture.enabled		= true;
		ButtonDiscardPicture.enabled	= true;
		IconDiscardPicture.enabled		= true;
		
		TextAcceptPicture.enabled		= true;
		TextDiscardPicture.enabled		= true;
	}

	private void UpdatePostTakingPicture()
	{
		if ( mPictureAccepted )
		{
			mCurrentState = CameraState.Idle;
		}
		else if ( mPictureRejected )
		{
			// Discarding destroys the capture; SetCameraIdle then restores the live feed and clears
			// both flags.
			Destroy( mCameraCapture );
			mCameraCapture	= null;

			mCurrentState = CameraState.Idle;
		}
	}


	/// <summary>
	/// Disables taking photos and resets the timer for the scale-out; the camera keeps playing
	/// until the scale-out ends.
	/// </summary>
	private void SetCameraFinishing()
	{
		mCameraCapture	= null;
		mTakePhotoEnabled	= false;	
		mCounter			= 0.0f;
	}
	
	/// <summary>
	/// Mirrors the scale-in over 0.333 s, with x as progress squared, so the mask narrows faster
	/// than it flattens.
	/// </summary>
	private void UpdateCameraFinishing()
	{
		if ( mCounter < FADEOUT_TIME )
		{
			mCounter += Time.deltaTime;
			
			float progress = Mathf.Lerp( 1.0f, 0.0f, mCounter / FADEOUT_TIME );
			
			CameraMask.transform.localScale = new Vector3(  progress * progress, progress, 1.0f );
		}
		else
		{
			mCounter = 0.0f;
			
			CameraMask.transform.localScale = new Vector3( 0.0f, 0.0f, 1.0f );

			// HideCamera stops the feed and sets Finishing again, so the Invalid assignment below
			// must come after it.
			HideCamera();

			mCurrentState = CameraState.Invalid;
		}
	}

}
