// Stand-in for the Dialog UI plugin (DialogController): a dialog, made of the DialogScreens on its
// object and its children; Play hands it to DialogUI, which shows its screens in that order.
using System.Collections.Generic;
using UnityEngine;

public class DialogController : MonoBehaviour
{
	/// <summary>The dialogID of the screen Play starts at; 0 starts at the first screen.</summary>
	public int startID;

	/// <summary>The dialogID of the screen after the one showing; 0 when the dialog ends after it.</summary>
	public int nextID;

	[System.NonSerialized]
	public DialogScreen currentScreen;

	public void Play()
	{
		DialogUI.dui.Begin(this);
	}

	/// <summary>Its own screens, then those of its children, depth first.</summary>
	internal List<DialogScreen> Screens()
	{
		List<DialogScreen> list = new List<DialogScreen>();
		Collect(transform, list);
		return list;
	}

	private static void Collect(Transform t, List<DialogScreen> list)
	{
		list.AddRange(t.GetComponents<DialogScreen>());
		foreach (Transform child in t)
			Collect(child, list);
	}
}
