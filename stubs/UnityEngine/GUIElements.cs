// Stand-in for the Unity engine (UnityEngine.GUIElement, GUITexture, GUIText, TextMesh): screen
// textures and texts placed by their transform (0..1 of the screen) plus pixels, and world texts
// whose renderer is as large as their characters. Sizes of text are estimated: a character is
// half as wide as its line is high.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIElement : Behaviour
	{
		public virtual Rect GetScreenRect() { return new Rect(0, 0, 0, 0); }

		/// <summary>Whether a screen point (pixels, origin bottom left) falls in the element.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			return GetScreenRect().Contains(screenPosition);
		}

		internal static string Visible(string text)
		{
			return Regex.Replace(text ?? "", "</?(b|i|color|size)[^>]*>", "");
		}

		internal static float Widest(string text)
		{
			int widest = 0;
			foreach (string line in Visible(text).Split('\n')) widest = Math.Max(widest, line.Length);
			return widest;
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			return new Rect(
				p.x * Screen.width - s.x * Screen.width / 2f + pixelInset.x,
				p.y * Screen.height - s.y * Screen.height / 2f + pixelInset.y,
				s.x * Screen.width + pixelInset.width,
				s.y * Screen.height + pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Vector2 pixelOffset;
		public int fontSize;
		public Color color = Color.white;
		private Material instance;

		public Material material
		{
			get { return instance ?? (instance = new Material()); }
			set { instance = value; }
		}

		/// <summary>Anchored at its upper left corner.</summary>
		public override Rect GetScreenRect()
		{
			float size = fontSize == 0 ? 16 : fontSize;
			float h = Visible(text).Split('\n').Length * size;
			Vector3 p = transform.position;
			float x = p.x * Screen.width + pixelOffset.x, y = p.y * Screen.height + pixelOffset.y;
			return new Rect(x, y - h, Widest(text) * size / 2f, h);
		}
	}

	public class TextMesh : Component, IMeshSource
	{
		public string text = "";
		public float characterSize = 1f;
		public int fontSize;
		public float lineSpacing = 1f;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public Color color = Color.white;

		Bounds IMeshSource.LocalBounds
		{
			get
			{
				float line = characterSize * (fontSize == 0 ? 13 : fontSize) / 10f;
				int lines = GUIElement.Visible(text).Split('\n').Length;
				Vector3 size = new Vector3(GUIElement.Widest(text) * line / 2f, line * (1 + (lines - 1) * lineSpacing), 0);
				int column = (int)anchor % 3, row = (int)anchor / 3;
				return new Bounds(new Vector3((1 - column) * size.x / 2f, (row - 1) * size.y / 2f, 0), size);
			}
		}
	}
}
