/*
 * Fades an InputField's normal and highlighted colors to transparent over a given number of
 * seconds, as a coroutine started by name from StartFadeOut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InputFieldFade : MonoBehaviour {

	private InputField mInputField;

	void Start () {
		mInputField = gameObject.GetComponent<InputField> ();
	}
	
	public void StartFadeOut(float duration){
		StartCoroutine ("FadeOut", duration);
	}
	
	private IEnumerator FadeOut(float duration){
		float lDelta = 1 / duration;
		float lTime = 0;
		ColorBlock lColors = mInputField.colors;
		
		while (lTime < duration) {
			lTime += Time.deltaTime;
			
			// Alpha falls linearly with elapsed time; e.g. duration 2 and lTime 0.5 give 0.75.
			// lTime can pass duration on the last frame, so the lines after the loop set alpha to
			// exactly 0.
			lColors.normalColor = new Color (lColors.normalColor.r, lColors.normalColor.g, lColors.normalColor.b, 1 - lTime / duration);
			lColors.highlightedColor = new Color(lColors.highlightedColor.r, lColors.highlightedColor.g, lColors.highlightedColor.b, 1 - lTime / duration);
			mInputField.colors = lColors;
			
			yield return null;
		}
		
		lColors.normalColor = new Color (lColors.normalColor.r, lColors.normalColor.g, lColors.normalColor.b, 0);
		lColors.highlightedColor = new Color(lColors.highlightedColor.r, lColors.highlightedColor.g, lColors.highlightedColor.b, 0);
		mInputField.colors = lColors;
	}
}
