// Stand-in for EasyFont (EasyFontTextMesh): a text label; it keeps its text and shows it through the
// TextMesh on its object, when there is one.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	[SerializeField] private string text = "";

	public string Text
	{
		get { return text; }
		set
		{
			text = value;
			TextMesh mesh = GetComponent<TextMesh>();
			if (mesh != null) mesh.text = value;
		}
	}
}
