// Stand-in for the Unity engine (UnityEngine.GUI, GUILayout, GUIStyle, GUISkin): immediate-mode
// controls. As in Unity, OnGUI runs twice a frame: a layout pass that only measures GUILayout
// controls, then an event pass where a button answers true when the frame's release falls in its
// rectangle. Rectangles are in GUI pixels, origin top left. Nothing is drawn: what the event
// pass shows is kept in Host.GuiShown for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize;
			normal.textColor = other.normal.textColor;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static bool enabled = true;
		public static Color contentColor = Color.white;
		public static GUISkin skin = new GUISkin();

		internal static bool layoutPass;
		private static readonly Stack<Vector2> groups = new Stack<Vector2>();

		internal static void BeginPass(bool layout)
		{
			layoutPass = layout;
			groups.Clear();
			enabled = true;
			GUILayout.BeginPass(layout);
		}

		internal static Rect Place(Rect position)
		{
			foreach (Vector2 origin in groups)
			{
				position.x += origin.x;
				position.y += origin.y;
			}
			return position;
		}

		/// <summary>True in the event pass when the pointer is released inside the rectangle.</summary>
		internal static bool Pressed(Rect position, string label)
		{
			if (layoutPass) return false;
			position = Place(position);
			Host.GuiShown.Add("button " + position + " " + label);
			if (!enabled || !Input.GetMouseButtonUp(0)) return false;
			Vector3 m = Input.mousePosition;
			return position.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		public static bool Button(Rect position, string text) { return Pressed(position, text); }

		public static bool Button(Rect position, Texture image) { return Pressed(position, image != null ? image.name : ""); }

		public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(position, text); }

		public static void Label(Rect position, string text) { Shown("label", position, text); }

		public static void Label(Rect position, string text, GUIStyle style) { Shown("label", position, text); }

		public static void Box(Rect position, string text) { Shown("box", position, text); }

		private static void Shown(string kind, Rect position, string text)
		{
			if (!layoutPass) Host.GuiShown.Add(kind + " " + Place(position) + " " + text);
		}

		public static void BeginGroup(Rect position) { groups.Push(new Vector2(position.x, position.y)); }

		public static void EndGroup() { groups.Pop(); }
	}

	public sealed class GUILayoutOption
	{
		internal readonly bool width;
		internal readonly float value;

		internal GUILayoutOption(bool width, float value)
		{
			this.width = width;
			this.value = value;
		}
	}

	/// <summary>
	/// Areas, rows and columns: the layout pass records each call as an entry, then sizes them,
	/// and the event pass takes the entries back in the same order. Flexible spaces share what
	/// is left of their row or column.
	/// </summary>
	public static class GUILayout
	{
		private class Entry
		{
			public bool group, vertical, flexible;
			public float width, height;
			public Rect rect;
			public readonly List<Entry> children = new List<Entry>();
		}

		private static readonly List<Entry> entries = new List<Entry>();
		private static readonly Stack<Entry> open = new Stack<Entry>();
		private static int cursor;

		internal static void BeginPass(bool layout)
		{
			if (layout) entries.Clear();
			open.Clear();
			cursor = 0;
		}

		private static Entry Next(Entry created)
		{
			if (GUI.layoutPass)
			{
				if (open.Count > 0) open.Peek().children.Add(created);
				entries.Add(created);
				return created;
			}
			return cursor < entries.Count ? entries[cursor++] : created;
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(true, width); }

		public static GUILayoutOption Height(float height) { return new GUILayoutOption(false, height); }

		public static void BeginArea(Rect screenRect)
		{
			Entry area = Next(new Entry { group = true, vertical = true, rect = screenRect, width = screenRect.width, height = screenRect.height });
			open.Push(area);
		}

		public static void EndArea()
		{
			Entry area = open.Pop();
			if (GUI.layoutPass) Arrange(area, area.rect);
		}

		public static void BeginVertical() { open.Push(Next(new Entry { group = true, vertical = true })); }

		public static void EndVertical() { open.Pop(); }

		public static void BeginHorizontal() { open.Push(Next(new Entry { group = true })); }

		public static void EndHorizontal() { open.Pop(); }

		public static void FlexibleSpace() { Next(new Entry { flexible = true }); }

		public static bool Button(Texture image, params GUILayoutOption[] options)
		{
			Entry e = new Entry { width = 64, height = 64 };
			foreach (GUILayoutOption o in options)
				if (o.width) e.width = o.value; else e.height = o.value;
			e = Next(e);
			return GUI.Pressed(e.rect, image != null ? image.name : "");
		}

		private static bool Grows(Entry e) { return e.flexible || (e.group && e.children.Exists(Grows)); }

		private static float Size(Entry e, bool vertical)
		{
			if (!e.group) return vertical ? e.height : e.width;
			float size = 0;
			foreach (Entry child in e.children)
				size = e.vertical == vertical ? size + Size(child, vertical) : Mathf.Max(size, Size(child, vertical));
			return size;
		}

		/// <summary>Places a group's children in its rectangle; growing ones share the room left.</summary>
		private static void Arrange(Entry e, Rect rect)
		{
			e.rect = rect;
			if (!e.group) return;
			float room = (e.vertical ? rect.height : rect.width) - Size(e, e.vertical);
			int growing = e.children.FindAll(Grows).Count;
			float share = growing > 0 ? Mathf.Max(0, room) / growing : 0;
			float at = e.vertical ? rect.y : rect.x;
			foreach (Entry child in e.children)
			{
				float along = Size(child, e.vertical) + (Grows(child) ? share : 0);
				float across = child.group && Grows(child) ? (e.vertical ? rect.width : rect.height) : Size(child, !e.vertical);
				Arrange(child, e.vertical ? new Rect(rect.x, at, across, along) : new Rect(at, rect.y, along, across));
				at += along;
			}
		}
	}
}
