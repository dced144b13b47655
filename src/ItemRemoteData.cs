/*
 * Plain record of an image reference, a description and two store links, filled once by the
 * constructor.
 */
using UnityEngine;

 public class ItemRemoteData {
	public string image;
	public string description;
	public string linkAppStore;
	public string linkGooglePlay;
	
	 public ItemRemoteData (string lImage, string lDescription, string lLinkAppStore, string lLinkGooglePlay) {
		image				= lImage;
		description			= lDescription;
		linkAppStore		= lLinkAppStore;
		linkGooglePlay		= lLinkGooglePlay;
	}
}
