/*
 * Per-card component of the memory grid. It stores the pair index, caption and voice clip that
 * SLMemoryGame assigns, passes the card's world position to its material's _WorldPos shader
 * parameter, and reports flips to the component on the object named MainScript.
 */
using UnityEngine;

public class SLMemoryCard : MonoBehaviour {

	private SLMemoryGame	mGameScript;

	[SerializeField] AudioClip	mFlipInSound;
	[SerializeField] int		mIndex;
	AudioClip					mAudioClip;
	string 						mText 					= string.Empty;

	// Use this for initialization
	void Start () {

		Vector4 worldPos = new Vector4(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z, 0.0f);
		renderer.material.SetVector("_WorldPos", worldPos);

		// SetCardFlipped relies on this lookup, so it must run before any flip is reported.
		mGameScript = GameObject.Find("MainScript").GetComponent<SLMemoryGame>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetShaderParams () {
		Vector4 worldPos = new Vector4(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z, 0.0f);
		renderer.material.SetVector("_WorldPos", worldPos);
	}

	public void SetIndex (int n)			{ mIndex = n; }
	public int GetIndex ()					{ return mIndex; }

	public void SetText (string text)		{ mText = text; }
	public string GetText ()				{ return mText; }

	public void SetAudio (AudioClip audio)	{ mAudioClip = audio; }
	/// <summary>
	/// Plays at the world origin, not at the card.
	/// </summary>
	public void PlayAudio ()				{ AudioSource.PlayClipAtPoint(mAudioClip, Vector3.zero); }
	
	public void SetCardFlipped () 			{ mGameScript.SetCardFlipped(this); }

	public void PlayFlipInSound ()			{ AudioSource.PlayClipAtPoint(mFlipInSound, Vector3.zero); }
}
