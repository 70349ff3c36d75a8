// Stand-in for the Unity engine: immediate-mode GUI that records what it draws and answers the host's clicks,
// keyboard focus and typing.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>One control or drawing of the last OnGUI pass, in screen space.</summary>
	public class GUIRecord
	{
		public string Kind, Text, Name;
		public Rect Rect;
		public Texture Image;
		public bool Focused { get { return Name != string.Empty && Name == GUI.focused; } }
		public override string ToString()
		{
			return (Focused ? "> " : "  ") + Kind + " " + Rect + (Text != string.Empty ? " \"" + Text.Replace("\n", "\\n") + "\"" : "")
				+ (Image != null ? " [" + Image.name + "]" : "") + (Name != string.Empty ? " #" + Name : "");
		}
	}

	public static class GUI
	{
		internal static List<GUIRecord> drawn = new List<GUIRecord>();
		internal static string focused = string.Empty;
		internal static Vector2? click;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static string nextName = string.Empty;

		/// <summary>
		/// Stored but read by nothing in this GUI, whereas Unity styles every control with it.
		/// </summary>
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;

		internal static void BeginFrame()
		{
			drawn = new List<GUIRecord>();
			groups.Clear();
			matrix = Matrix4x4.identity;
			nextName = string.Empty;
		}

		static GUIRecord Record(string kind, Rect r, string text, Texture image)
		{
			Vector2 offset = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x + offset.x, r.y + offset.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.x + r.width + offset.x, r.y + r.height + offset.y, 0));
			GUIRecord record = new GUIRecord { Kind = kind, Rect = new Rect(a.x, a.y, b.x - a.x, b.y - a.y), Text = text ?? string.Empty, Image = image, Name = nextName };
			nextName = string.Empty;
			drawn.Add(record);
			return record;
		}

		/// <summary>True when this frame's click falls inside; the click is then used up.</summary>
		static bool Clicked(GUIRecord record)
		{
			if (click == null || !record.Rect.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		/// <summary>
		/// A single host click inside the button answers it in that frame. Unity's button fires on
		/// a mouse release that follows a press inside it.
		/// </summary>
		public static bool Button(Rect position, string text) { return Clicked(Record("Button", position, text, null)); }
		public static bool Button(Rect position, Texture image) { return Clicked(Record("Button", position, null, image)); }
		public static void Box(Rect position, string text) { Record("Box", position, text, null); }
		public static void Label(Rect position, string text) { Record("Label", position, text, null); }
		/// <summary>
		/// The style is ignored here; Unity draws the label with it.
		/// </summary>
		public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", position, null, image); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, null, image); }

		public static bool Toggle(Rect position, bool value, string text)
		{
			GUIRecord r = Record("Toggle", position, text, null);
			if (Clicked(r)) value = !value;
			r.Text = (value ? "[x] " : "[ ] ") + r.Text;
			return value;
		}

		/// <summary>A click inside takes the value at the click.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			GUIRecord r = Record("Slider", position, null, null);
			Vector2? at = click;
			if (Clicked(r)) value = leftValue + (at.Value.x - r.Rect.x) / r.Rect.width * (rightValue - leftValue);
			r.Text = value.ToString("0.00");
			return value;
		}

		/// <summary>Adds the typed text while focused, keeps to maxLength, takes backspace; a click focuses it.</summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			GUIRecord r = Record("TextField", position, null, null);
			if (Clicked(r)) focused = r.Name;
			text = text ?? string.Empty;
			if (r.Focused)
				foreach (char ch in Input.inputString)
				{
					if (ch == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
					else if (text.Length < maxLength) text += ch;
				}
			r.Text = text;
			return text;
		}

		public static void BeginGroup(Rect position)
		{
			Vector2 offset = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
			groups.Push(new Vector2(offset.x + position.x, offset.y + position.y));
		}
		public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }

		public static void SetNextControlName(string name) { nextName = name; }
		public static void FocusControl(string name) { focused = name ?? string.Empty; }
		public static string GetNameOfFocusedControl() { return focused; }

		internal static void Reset()
		{
			BeginFrame();
			focused = string.Empty;
			click = null;
			skin = null;
			depth = 0;
		}
	}
}
