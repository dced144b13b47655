using UnityEngine;

/// <summary>
/// Lists the tale's tracks to record, one per dialog screen of each sheet, and shows whether the
/// recorded or the default voices play. Its texts are set by CyraBexUI's RecordAudio profile.
/// </summary>
public class SCTrackSelection : MonoBehaviour
{
	public GUIText StringUsingCustomSounds;
	public GUIText StringUsingDefaultSounds;
	public string StringTrackSelection;
	public string StringTrack;
	public string StringSheet;
}
