/*
 * Rewraps a GUIText's space-separated words in place, measuring its screen rect after each added
 * word and starting a new line once maxAreaWidth is exceeded.
 */
using UnityEngine;

public static class StringUtilities
{

	public static void WrappingGuiText( GUIText guiText, float maxAreaWidth ) 
	{
		string[] words = guiText.text.Split(' ');
		string text = string.Empty;
		Rect rectText = new Rect();
		
		for (int i = 0; i < words.Length; i++) {
			
			guiText.text = text + words[i]+" ";
			
			rectText = guiText.GetScreenRect();
			
			if (rectText.width > maxAreaWidth) {
				text += "\n" + words[i]+" ";	
			} else {
				text = guiText.text;
			}
		}

		guiText.text = text;
	}

}
