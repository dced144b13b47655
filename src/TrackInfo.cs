using UnityEngine;

/// <summary>
/// Holds a sheet number and a track number; both read zero until SetSheetAndTrackNumber runs.
/// </summary>
public class TrackInfo : MonoBehaviour {

	int sheetNumber, trackNumber;


	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	public void SetSheetAndTrackNumber(int sheet, int track){
		sheetNumber = sheet;
		trackNumber = track;
	}

	public int GetSheetNumber(){
		return sheetNumber;
	}
	public int GetTrackNumber(){
		return trackNumber;
	}
}
