/*
 * Fetches a URL with Unity's WWW inside a coroutine started by Init, then dispatches DATA_LOADED
 * with the response text, or LOAD_ERROR with no payload when the request reports an error.
 */
using UnityEngine;
using System.Collections;

public class LoadURL : EventDispatcher 
{
	// CONSTANTS
	public const string DATA_LOADED = "dataLoaded";
	public const string LOAD_ERROR = "loadError";

	// Constructor
	public LoadURL(){}

	// Load URL method
	public void Init(string url){
		StartCoroutine(LoadFromWeb(url));	
	}

	// Read WWW URL
	IEnumerator LoadFromWeb( string url ){

		WWW www = new WWW(url);

		// Yielding the WWW suspends the coroutine until the download finishes or fails.
		yield return www;

		if (www.error == null) 
		{
			Debug.Log("Data cargado "+www.data);
			SendData(www.data);

		}else{
			Debug.Log("ERROR: "+ www.error);
			dispatch(LOAD_ERROR);
		}
	}

	// Send Data method
	void SendData(string data){
		dispatch(DATA_LOADED, data);
	}
}
