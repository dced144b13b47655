/*
 * Bundles a texture, text and audio clip assigned by its constructor.
 */
using UnityEngine;

public class CardData 
{
	public Texture Texture;
	public string Text;
	public AudioClip AudioFile;
	
	public CardData( Texture texture, string text, AudioClip audio )
	{
		Texture = texture;
		Text = text;
		AudioFile = audio;
	}
}
