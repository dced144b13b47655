// Stand-in for Unity's UI (UnityEngine.UI.InputField, ColorBlock): nothing is drawn; an input
// field keeps the colours of its states.
namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor;
		public Color highlightedColor;
	}

	public class InputField : Behaviour
	{
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f) };
	}
}
