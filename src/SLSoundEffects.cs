using UnityEngine;
using System.Collections;

/// <summary>
/// Plays one of its clips, chosen by index, after a delay.
/// </summary>
public class SLSoundEffects : MonoBehaviour
{
	public AudioClip[] Clips;

	public void playByIndexDelayed(int index, float delay = 0)
	{
		StartCoroutine(PlayDelayed(Clips[index], delay));
	}

	private IEnumerator PlayDelayed(AudioClip clip, float delay)
	{
		yield return new WaitForSeconds(delay);
		AudioSource.PlayClipAtPoint(clip, transform.position);
	}
}
