// Stand-in for the Dialog UI plugin (DialogUI, DUISTATUS, DialogLocalization): plays one dialog at a
// time, screen by screen, with each screen's text on its GUIText and its voice on its AudioSource.
using System.Collections.Generic;
using UnityEngine;

public enum DUISTATUS { IDLE, READY, FINISHED, ON_REQUEST, NEXT_DIALOG, INACTIVE }

public static class DialogLocalization
{
	public static string language;
}

/// <summary>
/// A screen is READY from the frame it shows; it ends (FINISHED, for one frame) when its clip has
/// played to its end or on a tap, but not before the frame after next, so that pollers see READY
/// first; a screen without a clip, or whose clip was stopped, waits for the tap. The dialog then
/// moves on (NEXT_DIALOG, for one frame): the controller's nextID screen shows, or, with nextID 0,
/// the dialog closes: INACTIVE.
/// </summary>
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(GUIText))]
public class DialogUI : MonoBehaviour
{
	public static DUISTATUS currStatus = DUISTATUS.IDLE;
	public static DialogScreen screen;
	public static DialogUI dui;
	public static float backgroundRestY;

	public int skin;

	private DialogController playing;
	private DialogScreen current;
	private int shownFrame;
	private bool ended;

	void Awake()
	{
		dui = this;
		currStatus = DUISTATUS.IDLE;
		screen = null;
		guiText.enabled = false;
	}

	public void SetLocalizedSkin(int skin)
	{
		this.skin = skin;
	}

	public static void SetBackgroundRestY(float y)
	{
		backgroundRestY = y;
	}

	public static void API_StopNow()
	{
		API_StopAllDialogs();
	}

	public static void API_StopAllDialogs()
	{
		if (dui != null) dui.Stop();
		currStatus = DUISTATUS.INACTIVE;
		screen = null;
	}

	/// <summary>Starts a controller's dialog at its startID screen (the first one for 0).</summary>
	internal void Begin(DialogController controller)
	{
		Stop();
		List<DialogScreen> screens = controller.Screens();
		DialogScreen first = controller.startID == 0
			? (screens.Count > 0 ? screens[0] : null)
			: screens.Find(s => s.dialogID == controller.startID);
		if (first == null) return;
		playing = controller;
		Show(first);
	}

	internal void Skip(DialogScreen s)
	{
		if (s == current && !ended) End();
	}

	void Update()
	{
		if (playing == null) return;
		if (!ended)
		{
			if (Time.frameCount <= shownFrame + 1) return;
			bool voiceEnded = audio.clip != null && !audio.isPlaying && audio.time >= audio.clip.length;
			if (!voiceEnded && !Input.GetMouseButtonUp(0)) return;
			End();
		}
		else if (currStatus != DUISTATUS.NEXT_DIALOG)
		{
			// For one frame the dialog moves on from the screen that ended.
			currStatus = DUISTATUS.NEXT_DIALOG;
			screen = null;
		}
		else
		{
			DialogScreen next = playing.nextID == 0 ? null : playing.Screens().Find(s => s.dialogID == playing.nextID);
			if (next != null) Show(next);
			else Close();
		}
	}

	private void Show(DialogScreen s)
	{
		List<DialogScreen> screens = playing.Screens();
		int index = screens.IndexOf(s);
		current = s;
		ended = false;
		shownFrame = Time.frameCount;
		playing.currentScreen = s;
		playing.nextID = s.navigation.endDialogAfterThis || index + 1 >= screens.Count ? 0 : screens[index + 1].dialogID;
		screen = s;
		currStatus = DUISTATUS.READY;
		guiText.text = s.screen.dialogText;
		guiText.enabled = true;
		audio.clip = Resources.Load(s.screen.soundToLoad) as AudioClip;
		audio.Play();
	}

	private void End()
	{
		audio.Stop();
		// endDialogAfterThis may have been set while the screen showed.
		if (current.navigation.endDialogAfterThis) playing.nextID = 0;
		ended = true;
		currStatus = DUISTATUS.FINISHED;
	}

	private void Close()
	{
		DialogController done = playing;
		bool destroy = current.navigation.destroyAtEnd;
		Stop();
		if (destroy) Destroy(done.gameObject);
	}

	private void Stop()
	{
		if (playing != null) playing.currentScreen = null;
		playing = null;
		current = null;
		ended = false;
		screen = null;
		currStatus = DUISTATUS.INACTIVE;
		audio.Stop();
		guiText.enabled = false;
	}
}
