/*
 * Records a voice clip for one dialog screen of a sheet, plays it back, saves it as a WAV file or
 * deletes it. It uses Unity's Microphone class and SavWav. Awake takes the sheet and screen ids
 * from SCTaleManager, builds the storage name and checks for an existing file, which Start then
 * loads after probing the microphone. OnGUI runs a state machine: on each state change it runs
 * one-time entry actions, then draws the Idle, Record or Play controls every pass. While
 * recording, the dialog plays from the edited screen, and the reading mode is stored in
 * PlayerPrefs and restored when recording ends or Home is pressed.
 */
using System;
using UnityEngine;
using TaleConfig;

/*
 *  Script to:.
 *  - generate sound dialog audioClip in wav file
 *	- play inner sound dialog of the sheet
 * 
 *	The script use a an original mic implementation using Unity Microphone class.
 * 
 * The information about the best practices the reader find at https://www.fmod.org/questions/question/forum-17609
 * 
 * */
[RequireComponent(typeof(AudioSource))]
public class SingleMicrophoneCapture : MonoBehaviour
{
	
	
	/// <summary>
	/// Also the clip length passed to Microphone.Start; onRecordGUI stops the recording once this
	/// many seconds pass.
	/// </summary>
	public static readonly float MAX_REC_TIME_SEC = 30f; // 30 second
	
	/// <summary>
	/// Inspector-set labels; StringScene and StringDialog are prefixed to the two-digit sheet and
	/// screen numbers.
	/// </summary>
	public string StringScene = "Scene";
	public string StringDialog = "Dialog";
	public string StringRecord = "Record";
	public string StringRecording = "Recording...";
	public string StringPlay = "Play";
	public string StringStop = "Stop";
	public string StringSave = "Save";
	public string StringDelete = "Delete";
	public string StringInsuficcientSpace = "Insufficient space available";
	
	
	
	private static readonly bool USE_VOICE_SWITCHER = true;
	
	// GUI properties
	// Background screen container
	public Transform BgCommon;
	
	//Low level setting document icon
	public GUITexture imageSheet;
	
	
	//Scene and Dialog number
	public GUIText textSceneNumber;
	public GUIText textDialogNumber;
	
	//To fo back to track selection scene
	private GUITexture mButtonHome = null;
	
	// set up on the editor
	public GUIStyle buttonRecord;
	public GUIStyle buttonDelete;
	public GUIStyle buttonPlay;
	public GUIStyle buttonSave;
	
	
	//-----------------------------------
	// const
	private static readonly int lblMarginTop = 32;
	private static readonly int imgMarginTop = 32;
	/// <summary>
	/// Buttons are square and 20% of the screen height, e.g. 216 px on a 1080 px screen, with half
	/// size 108. Being static readonly, these use the screen height at class initialisation.
	/// </summary>
	private static readonly int buttonHeight = (int)Mathf.Ceil (Screen.height *.2f);
	private static readonly int buttonWidth = buttonHeight;
	private static readonly int halfButtonHeight = buttonHeight / 2;
	private static readonly int halfButtonWidth = buttonWidth / 2;
	private static readonly int imgHeight = 160;
	private static int imgWidth = imgHeight;
	/// <summary>
	/// PlayerPrefs key holding the reading mode in force before recording began.
	/// </summary>
	private static readonly string RECOVER_READ_MODE = "RECOVER_READ_MODE";
	/// <summary>
	/// Pads whole numbers to two digits, so 4 becomes "04".
	/// </summary>
	private static readonly string twoDigitFormat = "{0:00.##}";
	
	/// <summary>
	/// Set only when at least one microphone exists; without it OnGUI shows just the red notice.
	/// </summary>
	private bool micConnected = false;
	private bool hasMicrophone;
	
	//recorded audio format
	private int minFreq;
	/// <summary>
	/// maxFreq becomes the recording sample rate, with 44100 Hz used when the device reports 0 for
	/// both limits.
	/// </summary>
	private int maxFreq;
	
	private AudioSource goAudioSource;
	private DialogController dialogToEdit;
	
	private int screenId;
	private int sheetId;
	
	
	/// <summary>
	/// Reset, Save and CustomDefault are transient: their entry actions in OnGUI move straight on
	/// to another state.
	/// </summary>
	private enum RecordingState
	{
		Invalid,
		Idle,
		Reset,
		Record,
		Play,
		Save,
		CustomDefault
	}
	
	
	private static string prefix;
	private string file;
	
	//Tale theme music player
	private SCTaleManager manager;
	
	
	private void Awake ()
	{		
		manager = SCTaleManager.Instance;
		//mute music from track selection
		GameObject taleMusic = GameObject.Find ("UI_TaleMusic");
		if (taleMusic != null) {
			taleMusic.GetComponent<AudioSource> ().volume = 0.0f;
		}
		
		//Get home button control
		mButtonHome = GameObject.Find ("ButtonHome").GetComponent<GUITexture> ();
		
		// prevState starts unlike currState, so the first OnGUI pass runs the Idle entry actions.
		prevState = RecordingState.Invalid;
		
		currState = RecordingState.Idle;
	
		prefix = "tale01Sheet";

		screenId = SCTaleManager.Instance.ScreenToEdit;
		
		sheetId = SCTaleManager.Instance.SceneToEdit;
		
		if (SCTaleManager.Instance.SceneImage != null)
			imageSheet.texture = SCTaleManager.Instance.SceneImage;
		
		CyraBexUI.Instance.SetLocalizedText (CyraBexUI.TextProfile.RecordAudio);
		
		// E.g. sheetId 4 shows "Scene 04".
		textSceneNumber.text = string.Format (this.StringScene + " " + twoDigitFormat, sheetId);
		
		textDialogNumber.text = string.Format (this.StringDialog + " " + twoDigitFormat, screenId);
		
		initGUI ();
		
		file = SCTaleManager.Instance.GetDialogAudioFilename (sheetId, screenId, true);
											  
		
		Debug.Log ("assigned file for storage is " + file);
		
		//check if a storage file with desired name exists
		existingRecordingPresent = SavWav.Exists (file);

		DialogUI.API_StopAllDialogs ();
		Instantiate (BgCommon);
	}
	
	/// <summary>
	/// Each call makes a fresh copy of the dialog prefab; Update calls it only while dialogToEdit
	/// is null.
	/// </summary>
	private DialogController getDialog ()
	{
		return (DialogController)Instantiate (SCTaleManager.Instance.DialogToEdit);
	}
	
	/// <summary>
	/// Only the Home button reacts. It restores a reading mode left from recording, if any, before
	/// leaving for track selection.
	/// </summary>
	private void InteractiveControl (Vector3 position)
	{
		

		if (mButtonHome != null && mButtonHome.HitTest (position)) {
			manager.PlayButtonClickSound ();
			if (PlayerPrefs.HasKey (RECOVER_READ_MODE)) {
				
				
				//Recover recordmode from player preferences on home destination
				//and delete the key
				SCTaleManager.ReadingMode _readMode = (SCTaleManager.ReadingMode)PlayerPrefs.GetInt (RECOVER_READ_MODE, (int)SCTaleManager.ReadingMode.NarrationOffWithoutInteraction);
				manager.SetReadingMode (_readMode);
				
				PlayerPrefs.DeleteKey (RECOVER_READ_MODE);
			}
			
			manager.BroadcastIngameNavigationStarted ();
			manager.LoadLevel (manager.Descriptor.LevelTrackSelection);
			return;
		}
	}
	
	private void CheckUserInputOverButtons ()
	{
		// On touch devices a tap counts when the first touch ends; elsewhere it counts on left
		// mouse release.
		if (manager.IsTouchDevice && Input.touchCount > 0) {
			Touch initialTap = Input.touches [0];
			if (initialTap.phase == TouchPhase.Ended) {
				InteractiveControl (initialTap.position);
			}
		} else if (!manager.IsTouchDevice && (Input.GetMouseButtonUp (0))) {
			InteractiveControl (Input.mousePosition);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		//Set button click audio source
		manager.SetButtonClickSound ();
		
		CyraBexUI.Instance.SetLocalizedText (CyraBexUI.TextProfile.RecordAudio);	
		
		if (Microphone.devices.Length <= 0) {
			//Throw a warning message at the console if there isn't	
			Debug.LogWarning ("Microphone not connected!");
			
		} else //At least one microphone is present
		{
			hasMicrophone = true;			
			
			micConnected = true;
			
			
			//Get the default microphone recording capabilities
			Microphone.GetDeviceCaps (null, out minFreq, out maxFreq);
			
			//According to the documentation, if minFreq and maxFreq are zero, the microphone supports any frequency...
			if (minFreq == 0 && maxFreq == 0) {
				//...meaning 44100Hz can be used as the recording sampling rate
				maxFreq = 44100;
			}
			
		}
		
		
		
		//Get the attached AudioSource component, with or without a microphone
		goAudioSource = GetComponent<AudioSource> ();
		if (existingRecordingPresent) {
			
			Debug.Log ("Loading existing audioclip. Fingers crossed...");
			goAudioSource.clip = SavWav.Load (SCTaleManager.Instance.GetDialogAudioFilename (sheetId, screenId, true));
		} 
		
		stringRecordLabel = StringRecord;
		
		DialogUI.dui.SetLocalizedSkin ((int)SCTaleManager.font);
	}
	
	void Update ()
	{
		
		CheckUserInputOverButtons ();
		if (dialogToEdit == null) {
			dialogToEdit = getDialog ();
		}
		
		
		//Check is the dialog to edit is still running
		if (dialogToEdit.currentScreen != null && dialogToEdit.currentScreen.dialogID == screenId) {
			//prevent next dialog
			dialogToEdit.currentScreen.navigation.endDialogAfterThis = true; 
			//prevent last screen to show tip dialog
			dialogToEdit.currentScreen.navigation.destroyAtEnd = true;
		}
		
		
	}
	
	private string ComposeWavName (int sheet, int screen)
	{
		// E.g. sheet 4 and screen 12 give "tale01Sheet04_12_custom".
		return prefix + String.Format (twoDigitFormat, sheet) + "_" + String.Format (twoDigitFormat, screen) + "_custom";
	}
	
	
	private void initGUI ()
	{
		// Four buttons sit side by side, centred at width/2 - 1.5w, -0.5w, +0.5w and +1.5w, each x
		// being that centre minus half a button. With width 1920 and w 216, the record button
		// starts at 960 - 324 - 108 = 528.
		recButton = new Rect (Screen.width / 2 - 1.5f * buttonWidth - halfButtonWidth, Screen.height / 2 - buttonHeight / 4, buttonWidth, buttonHeight);
		playButton = new Rect (Screen.width / 2 - 0.5f * buttonWidth - halfButtonWidth, Screen.height / 2 - buttonHeight / 4, buttonWidth, buttonHeight);
		saveButton = new Rect (Screen.width / 2 + 0.5f * buttonWidth - halfButtonWidth, Screen.height / 2 - buttonHeight / 4, buttonWidth, buttonHeight);
		resetButton = new Rect (Screen.width / 2 + 1.5f * buttonWidth - halfButtonWidth, Screen.height / 2 - buttonHeight / 4, buttonWidth, buttonHeight);
		
		// The sheet image sits above the centre, and subtitle then title stack upward from it,
		// each 64 px high with a 32 px gap.
		sheetImage = new Rect (Screen.width / 2 - imgWidth / 2, Screen.height / 2 - imgHeight - imgMarginTop, imgWidth, imgHeight);
		labelSubtitle = new Rect (Screen.width / 2 - 120, sheetImage.y - 64 - lblMarginTop, 240, 64);
		labelTitle = new Rect (Screen.width / 2 - 120, labelSubtitle.y - 64 - lblMarginTop, 240, 64);
		
	}
	
	
	private Rect recButton;	
	private Rect playButton;	
	private Rect saveButton;	
	private Rect resetButton;	
	private Rect sheetImage;	
	private Rect labelTitle;	
	private Rect labelSubtitle;	
	
	
	
	
	/// <summary>
	/// Clears the clip and file and both flags, so Idle hides Play, Save and Delete until a new
	/// recording exists.
	/// </summary>
	private void deleteRecording ()
	{
		goAudioSource.clip = null;
		if (SavWav.Exists (file)) {
			SavWav.Delete (file);
		}
		existingRecordingPresent = false;
		existingRecordingSaved = false;
	}
	
	
	private RecordingState currState;
	private RecordingState prevState;
	private bool existingRecordingPresent;
	/// <summary>
	/// Once true, Idle hides Save until a new recording or a deletion clears it.
	/// </summary>
	private bool existingRecordingSaved;
	private string stringRecordLabel;
	
	
	/// <summary>
	/// Rechecks free space every pass. With too little space the record button still shows, but
	/// with the warning label, and clicking it does nothing.
	/// </summary>
	private void onIdleGUI ()
	{					
		if (SCTaleManager.Instance.isTrackRecordSpaceAvailable ()) {
			stringRecordLabel = StringRecord;
			canRecord = true;
		} else {
			stringRecordLabel = StringInsuficcientSpace;
			canRecord = false;
		}
		
		if (existingRecordingPresent) {
			if (GUI.Button (playButton, StringPlay, buttonPlay)) {
				manager.PlayButtonClickSound ();				
				currState = RecordingState.Play;
			}
			
			if (!existingRecordingSaved && GUI.Button (saveButton, StringSave, buttonSave)) {
				manager.PlayButtonClickSound ();
				currState = RecordingState.Save;
			}
			
			if (GUI.Button (resetButton, StringDelete, buttonDelete)) {
				manager.PlayButtonClickSound ();
				currState = RecordingState.Reset;
			}
		}	
		if (hasMicrophone && GUI.Button (recButton, stringRecordLabel, buttonRecord)) {
			if (canRecord) {//hasEnoughSpace
				manager.PlayButtonClickSound ();				
				currState = RecordingState.Record;
			}
		}
	}


	/// <summary>
	/// Called on every Idle pass, so a dialog left running is skipped, its start and next ids reset
	/// to 0, and its audio stopped.
	/// </summary>
	private void stopDialog ()
	{
		if (dialogToEdit != null) {
			//Fix for ussue 23233
			if (dialogToEdit.currentScreen) {
				dialogToEdit.currentScreen.Skip ();
			}
			dialogToEdit.nextID = 0;
			dialogToEdit.startID = 0;
			DialogUI.currStatus = DUISTATUS.IDLE;
			DialogUI.screen = null;
		}

		if (DialogUI.dui.audio.isPlaying) {
			DialogUI.dui.audio.Stop ();
		}
	}

	
	float recordStartTime;
	private bool stopPlay = false;
	private bool canRecord; //false if there is not enough space
	private float rec_count;
	
	/// <summary>
	/// Elapsed seconds show only after the first second. Recording ends on a press, after
	/// MAX_REC_TIME_SEC, when the microphone stops, or when the dialog moves to its next dialog.
	/// </summary>
	private void onRecordGUI ()
	{
		float rec_count = Time.time - recordStartTime;
		
		string label = "\n\n\n\n" + StringRecording + "  " + (rec_count > 1? "" + (int)(rec_count) : string.Empty);
		bool isPressing = GUI.Button (recButton, label, buttonRecord);
		if (isPressing) {
			manager.PlayButtonClickSound ();
			
		}
		// stop recording if max
		if (isPressing || rec_count > MAX_REC_TIME_SEC || !Microphone.IsRecording(null) || DialogUI.currStatus == DUISTATUS.NEXT_DIALOG) {
			stopDialog ();
			
			// Microphone.End leaves the clip in place; the Idle entry then trims its silence.
			Microphone.End (null);
			existingRecordingPresent = true;
			currState = RecordingState.Idle;
		}
	}

	
	/// <summary>
	/// Playback ends on a press, when the clip finishes, or when StopDelayed has raised stopPlay.
	/// </summary>
	private void onPlayGUI ()
	{
		bool isPressing = GUI.Button (playButton, StringStop, buttonPlay);
		if (isPressing) {
			manager.PlayButtonClickSound ();
		}	
		// stop playback on press
		if (stopPlay || !goAudioSource.isPlaying || isPressing) {
			stopPlay = false;
			goAudioSource.Stop ();
			currState = RecordingState.Idle;
		}	
	}
	
	/// <summary>
	/// Scheduled for the clip's length at the start of playback; it only raises a flag, and
	/// onPlayGUI does the stopping.
	/// </summary>
	void StopDelayed ()
	{
		if (currState == RecordingState.Play && goAudioSource.isPlaying) {
			stopPlay = true;
		}
	}
	
	void OnGUI ()
	{
		// check for state change
		if (micConnected) {
			
			// prevState is updated before the entry actions, so each action runs once per change;
			// states set inside them are handled on the next pass.
			if (currState != prevState) {
				RecordingState fromState = prevState;
				prevState = currState;
				switch (currState) {
				case RecordingState.Invalid: // dummy line
					break;
				case RecordingState.Idle:
					// Only leaving Record restores the stored reading mode and trims near-silent
					// samples, using a 1e-05 threshold.
					if(fromState == RecordingState.Record) {
						
						SCTaleManager manager = SCTaleManager.Instance;
						SCTaleManager.ReadingMode _readMode = (SCTaleManager.ReadingMode)PlayerPrefs.GetInt (RECOVER_READ_MODE, (int)SCTaleManager.ReadingMode.NarrationOffWithoutInteraction);
						manager.SetReadingMode (_readMode);
						PlayerPrefs.DeleteKey (RECOVER_READ_MODE);
						
						goAudioSource.clip = SavWav.TrimSilence (goAudioSource.clip, 1e-05f);
						
					}
					stopPlay = false;
					break;
					
				case RecordingState.Reset:
					deleteRecording ();
					currState = RecordingState.Idle; 
					break;
					
				case RecordingState.Record:
					
					// Saves the current reading mode and turns narration off. Any old recording is
					// deleted first, because deleteRecording nulls the clip that Microphone.Start
					// is about to supply; then the dialog plays from the edited screen.
					if (canRecord) {
						SCTaleManager manager = SCTaleManager.Instance;
						SCTaleManager.ReadingMode _readMode = manager.GetReadingMode ();

						PlayerPrefs.SetInt (RECOVER_READ_MODE, (int)_readMode);

						manager.SetReadingMode (SCTaleManager.ReadingMode.NarrationOff);
					
						recordStartTime = Time.time;
						stopPlay = false;
						deleteRecording ();
						goAudioSource.clip = Microphone.Start (null, true, (int)MAX_REC_TIME_SEC, maxFreq);
						existingRecordingPresent = true;
						dialogToEdit.startID = screenId;
						DialogUI.API_StopAllDialogs ();
						DialogUI.dui.audio.Stop ();
						dialogToEdit.Play ();
					}
					break;
				case RecordingState.Play:
					goAudioSource.Play ();
					stopPlay = false;
					// Cancelling first stops an earlier pending StopDelayed from ending this
					// playback early.
					CancelInvoke ("StopDelayed");
					Invoke ("StopDelayed", goAudioSource.clip.length);
					break;
					
				case RecordingState.Save:
					SavWav.Save (file, goAudioSource.clip);
					// The saved flag reflects whether the file really exists after writing. If
					// custom audio playback is off, the CustomDefault pass switches it on.
					existingRecordingSaved = SavWav.Exists (file);
					currState = RecordingState.Idle;
					if (SCTaleManager.Instance.PlayCustomAudio == true)
						currState = RecordingState.Idle;
					else
						currState = RecordingState.CustomDefault;
					break;
					
				case RecordingState.CustomDefault:
					
					SCTaleManager.Instance.SetPlayCustomAudio (!SCTaleManager.Instance.PlayCustomAudio);
					currState = RecordingState.Idle;
					break;
				}
			}
			
			switch (currState) {
			case RecordingState.Idle:
				stopDialog ();
				onIdleGUI ();
				break;
			case RecordingState.Record:
				onRecordGUI ();
				break;
			case RecordingState.Play:
				onPlayGUI ();
				break;
			}
		} else {
			// Without a microphone no controls are drawn, only this red notice.
			GUI.contentColor = Color.red;
			GUI.Label (new Rect (Screen.width / 2 - buttonWidth, Screen.height / 2 - halfButtonHeight, buttonWidth, buttonHeight), "Microphone\nnot connected!");	
		}
	}
}
