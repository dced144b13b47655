/*
 * Holds one card's image name, ID, imgIndex and face-up, matched and pair flags; the two-argument
 * constructor leaves imgIndex 0 and IsPair false.
 */
using UnityEngine;

public class Card {

	public Card(string img, int id)
	{
		Image = img;
		ID = id;
	}
	
	public Card(string img, int id, int cardIndex, bool pair)
	{
		Image = img;
		ID = id;
		imgIndex = cardIndex;
		IsPair = pair;
	}
	
	public bool IsFaceUp{get;set;}
	public bool IsMatched{get;set;}
	public bool IsPair{get;set;}
	public string Image{get;set;}
	public int ID{get;set;}
	public int imgIndex{get;set;}
}
