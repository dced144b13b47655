// Stand-in for the Dialog UI plugin (DialogScreen): one screen of a dialog, with its text, the
// resource path of its voice clip and how the dialog goes on after it. dialogIDs start at 1.
using UnityEngine;

public class DialogScreen : MonoBehaviour
{
	public struct Content
	{
		public string dialogText;
		public string soundToLoad;
	}

	public struct Navigation
	{
		/// <summary>The dialog closes after this screen.</summary>
		public bool endDialogAfterThis;

		/// <summary>When the dialog closes after this screen, its controller's object is destroyed.</summary>
		public bool destroyAtEnd;
	}

	public int dialogID;
	public Content screen;
	public Navigation navigation;

	/// <summary>Ends this screen now, if it is showing.</summary>
	public void Skip()
	{
		DialogUI.dui.Skip(this);
	}
}
