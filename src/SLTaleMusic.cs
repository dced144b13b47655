using UnityEngine;

/// <summary>
/// The tale's music on UI_TaleMusic: its AudioSource loops for the whole run, at menuVolume in the
/// menus and sheetVolume on the sheets (the screens set the volume), silent while music is off.
/// </summary>
public class SLTaleMusic : MonoBehaviour
{
	public float menuVolume = 1.0f;
	public float sheetVolume = 0.5f;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		AudioSource music = GetComponent<AudioSource>();
		music.loop = true;
		music.volume = SCTaleManager.Instance.Music == SCTaleManager.MusicMode.MusicOn ? menuVolume : 0;
		music.Play();
	}
}
