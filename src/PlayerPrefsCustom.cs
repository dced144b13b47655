/*
 * Saves arrays in PlayerPrefs as single delimited strings and parses them back. Numbers and bools
 * are joined with '|', and strings with a chosen separator that defaults to newline. Vector3 is
 * stored as a three-float array. Setters return false for an empty array or when PlayerPrefs
 * throws. Plain getters return an empty array for a missing key. Overloads with defaults instead
 * build defaultSize copies of defaultValue.
 */
using System.Text;
using System;
using UnityEngine;

public static class PlayerPrefsCustom {
	
	/************
	 * Vector3 methods
	 */
	public static bool SetVector3(string key, Vector3 vector) {
		// Stored as "x|y|z" under the same key format as any float array.
		return SetFloatArray(key, new float[] {vector.x, vector.y, vector.z});
	}

	public static Vector3 GetVector3(string key) {
		float[] floatArray = GetFloatArray(key);
		
		// A missing key yields an empty array, so both missing keys and short saved arrays read
		// back as Vector3.zero.
		if (floatArray.Length < 3) {
			return Vector3.zero;
		}
		else {
			return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
		}
	}
	
	/**********
	 * Bool array methods
	 */
	public static bool SetBoolArray(string key, params bool[] boolArray) {
		// An empty array is never written, so any previous value under the key stays in place.
		if (boolArray.Length == 0) {
			return false;
		}
		
		StringBuilder boolString = new StringBuilder(); 
		// Stops one short so no trailing '|' is written; {true, false} becomes "True|False".
		for (int i = 0; i < boolArray.Length - 1; i++)
		{
			boolString.Append(boolArray[i]).Append("|");
		}
		boolString.Append(boolArray[boolArray.Length - 1]);
		try {
			PlayerPrefs.SetString(key, boolString.ToString());
		}
		catch (Exception) {
			return false;
		}
		return true; 
	}
		
	public static bool[] GetBoolArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] boolStringArray = PlayerPrefs.GetString(key).Split('|');
			bool[] boolArray = new bool[boolStringArray.Length];
			for (int i = 0; i < boolStringArray.Length; i++)
			{
				// Reads back the "True"/"False" text that Append writes; any other token makes
				// Convert.ToBoolean throw.
				boolArray[i] = Convert.ToBoolean(boolStringArray[i]);
			}
	        
			return boolArray;
		}
		return new bool[0]; 
	}	

	
	/// <summary>
	/// Defaults apply only to a missing key; a stored array is returned even if its length differs
	/// from defaultSize.
	/// </summary>
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetBoolArray(key);
		}
		bool[] boolArray = new bool[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			boolArray[i] = defaultValue;
		}
		return boolArray; 
		
	}
		
	/*
	 * int array methods
	 */	
		
	public static bool SetIntArray(string key, params int[] intArray)
	{
		if (intArray.Length == 0) {
			return false;
		}
		
		StringBuilder intString = new StringBuilder();
		for (int i = 0; i < intArray.Length - 1; i++)
		{
			intString.Append(intArray[i]).Append("|");
		}
		intString.Append(intArray[intArray.Length - 1]);
		try {
			PlayerPrefs.SetString(key, intString.ToString());
		} catch (Exception) {
			return false;
		}
		return true;
	}
	
	public static int[] GetIntArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] intStringArray = PlayerPrefs.GetString(key).Split('|');
			int[] intArray = new int[intStringArray.Length];
			for (int i = 0; i < intStringArray.Length; i++)
			{
				// A token that is not an integer makes Convert.ToInt32 throw, and so does the
				// whole read.
				intArray[i] = Convert.ToInt32(intStringArray[i]);
			}
			return intArray;
		}
		return new int[0];		
	}
	
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetIntArray(key);
		}
		int[] intArray = new int[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			intArray[i] = defaultValue;
		}
		return intArray;		
	
	}
		
	/*
	 * float array methods
	 */	
		
	public static bool SetFloatArray(string key, params float[] floatArray)	{
		if (floatArray.Length == 0) {
			return false;
		}
		StringBuilder floatString = new StringBuilder();
		for (int i = 0; i < floatArray.Length - 1; i++)
		{
			// Append formats with the current culture and Convert.ToSingle parses with it, so
			// values read back only under the same culture settings.
			floatString.Append(floatArray[i]).Append("|");
		}
		floatString.Append(floatArray[floatArray.Length - 1]);
		try {
			PlayerPrefs.SetString(key, floatString.ToString());
		} catch (Exception) {
			return false;
		}		
		return true;
	}
	
	public static float[] GetFloatArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] floatStringArray = PlayerPrefs.GetString(key).Split('|');
			float[] floatArray = new float[floatStringArray.Length];
			for (int i = 0; i < floatStringArray.Length; i++)
			{
				floatArray[i] = Convert.ToSingle(floatStringArray[i]);
			}
			return floatArray;
		}
		return new float[0];		
	}
	
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetFloatArray(key);
		}
		float[] floatArray = new float[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			floatArray[i] = defaultValue;
		}
		return floatArray;		
	
	}
	
	/**********************
	 * String methods
	 */
	
	public static bool SetStringArray(string key, char separator, params string[] stringArray) {
		if (stringArray.Length == 0) {
			return false;
		}
		try {
			// An element containing the separator comes back as extra elements when split.
			PlayerPrefs.SetString(key, String.Join (separator.ToString(), stringArray));
		}
		catch (Exception) {
			return false;
		}
		
		return true;
	}

	public static bool SetStringArray(string key, params string[] stringArray) {
		// Newline matches the separator used by the one-argument GetStringArray.
		if (!SetStringArray(key, '\n', stringArray)) {
			return false;
		}
		return true;
	}
	
	public static string[] GetStringArray(string key, char separator) {
		if (PlayerPrefs.HasKey(key)) {
			// Split always returns at least one element, so a stored {""} reads back as one empty
			// string.
			return PlayerPrefs.GetString(key).Split(separator);
		}
		return new string[0];
	}
	
	public static string[] GetStringArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split('\n');
		}
		return new string[0];
	}
	
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
		}
		string[] stringArray = new string[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			stringArray[i] = defaultValue; 
		}
		return stringArray;		
	}
	
	/// <summary>
	/// Uses newline, matching the default used by SetStringArray.
	/// </summary>
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) {
		return GetStringArray(key, '\n', defaultValue, defaultSize);
	}
	
}
