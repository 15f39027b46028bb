// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIUtility, Graphics.DrawTexture): nothing is drawn;
// each control of a frame is recorded (its text, or its style where it has none, and whether GUI.enabled was on),
// and the host's click, slide and typing land on the control they name in the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIControl
	{
		public string kind, text, style, image;
		public bool enabled;
		public Rect rect;
		public float value;

		/// <summary>What a player reads on it: its text, or its style where it has no text.</summary>
		public string Label { get { return string.IsNullOrEmpty(text) ? style : text; } }

		/// <summary>A player names a control by what it shows: its text, its style, or its picture.</summary>
		public bool Shows(string what) { return Label == what || image == what; }

		public override string ToString()
		{
			if (kind == "texture") return "[texture] " + image + " " + rect.width.ToString("0", System.Globalization.CultureInfo.InvariantCulture) + "x" + rect.height.ToString("0", System.Globalization.CultureInfo.InvariantCulture);
			string t = string.IsNullOrEmpty(text) ? "[" + kind + ":" + style + "]" : "[" + kind + "] " + text.Replace("\n", " / ");
			if (image != null) t += " image:" + image;
			if (kind == "toggle") t += value > 0 ? " = on" : " = off";
			if (kind == "slider") t += " = " + value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
			return enabled ? t : t + " (disabled)";
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static bool enabled = true;
		public static bool changed;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static string tooltip = string.Empty;

		/// <summary>The controls of the last frame, in the order drawn.</summary>
		public static List<GUIControl> Controls = new List<GUIControl>();
		static List<GUIControl> drawing = new List<GUIControl>();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;

		/// <summary>Where the current group begins: GUI coordinates inside it are relative to it.</summary>
		internal static Vector2 Offset { get { return offset; } }
		static string clickTarget;
		static GUIControl clickAt;
		static int clickIndex, clickSeen, sliderIndex = -1, slidersSeen;
		static float sliderValue;
		static string typed;
		static bool typedDone;

		/// <summary>The host's click on the Nth (1-based) control showing that text or picture, or of that style where it has no text:
		/// it lands on the control drawn where that one was, though its picture may change under the mouse.</summary>
		public static void Click(string label, int n, GUIControl at) { clickTarget = label; clickIndex = n; clickSeen = 0; clickAt = at; }

		/// <summary>True while the host's click has not yet landed.</summary>
		public static bool ClickPending { get { return clickTarget != null; } }

		public static void CancelClick() { clickTarget = null; }

		/// <summary>The host drags the Nth (1-based) slider drawn to a value.</summary>
		public static void Slide(int n, float value) { sliderIndex = n; sliderValue = value; }

		/// <summary>The host types into the first text field drawn.</summary>
		public static void Type(string text) { typed = text; }

		internal static void BeginFrame()
		{
			drawing = new List<GUIControl>();
			slidersSeen = 0;
			typedDone = false;
		}

		internal static void BeginBehaviour()
		{
			groups.Clear();
			offset = Vector2.zero;
			skin = null;
			matrix = Matrix4x4.identity;
			enabled = true;
			color = backgroundColor = contentColor = Color.white;
			depth = 0;
			changed = false;
		}

		internal static void EndFrame()
		{
			Controls = drawing;
			sliderIndex = -1;
			if (typedDone) typed = null;
		}

		static GUIControl Record(string kind, Rect r, string text, GUIStyle style)
		{
			GUIControl c = new GUIControl { kind = kind, text = text ?? string.Empty, style = style != null ? style.name : kind, enabled = enabled, rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height) };
			drawing.Add(c);
			return c;
		}

		static bool Clicked(GUIControl c)
		{
			if (clickTarget == null) return false;
			Rect r = clickAt.rect;
			bool under = c.kind == clickAt.kind && c.style == clickAt.style && c.rect.x == r.x && c.rect.y == r.y && c.rect.width == r.width && c.rect.height == r.height;
			if (!under && (!c.Shows(clickTarget) || ++clickSeen != clickIndex)) return false;
			clickTarget = null;
			if (!c.enabled) return false;
			changed = true;
			return true;
		}

		static GUIStyle Style(string name) { return name; }

		public static void BeginGroup(Rect r)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + r.x, offset.y + r.y);
		}

		public static void BeginGroup(Rect r, GUIStyle style) { BeginGroup(r); }

		public static void BeginGroup(Rect r, string text, GUIStyle style) { BeginGroup(r); }

		public static void EndGroup() { offset = groups.Count > 0 ? groups.Pop() : Vector2.zero; }

		public static void Label(Rect r, string text) { Label(r, text, Style("label")); }
		public static void Label(Rect r, string text, GUIStyle style) { Record("label", r, text, style); }
		public static void Label(Rect r, Texture image) { Label(r, image, Style("label")); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Record("label", r, string.Empty, style).image = image != null ? image.name : null; }
		public static void Label(Rect r, GUIContent content) { Label(r, content, Style("label")); }
		public static void Label(Rect r, GUIContent content, GUIStyle style) { Record("label", r, content.text, style); }

		public static void Box(Rect r, string text) { Box(r, text, Style("box")); }
		public static void Box(Rect r, string text, GUIStyle style) { Record("box", r, text, style); }
		public static void Box(Rect r, Texture image) { Box(r, image, Style("box")); }
		public static void Box(Rect r, Texture image, GUIStyle style) { Record("box", r, string.Empty, style); }
		public static void Box(Rect r, GUIContent content) { Box(r, content, Style("box")); }
		public static void Box(Rect r, GUIContent content, GUIStyle style) { Record("box", r, content.text, style); }

		public static bool Button(Rect r, string text) { return Button(r, text, Style("button")); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Clicked(Record("button", r, text, style)); }
		public static bool Button(Rect r, Texture image) { return Button(r, image, Style("button")); }
		public static bool Button(Rect r, Texture image, GUIStyle style)
		{
			GUIControl c = Record("button", r, string.Empty, style);
			c.image = image != null ? image.name : null;
			return Clicked(c);
		}
		public static bool Button(Rect r, GUIContent content) { return Button(r, content, Style("button")); }
		public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Clicked(Record("button", r, content.text, style)); }

		public static bool Toggle(Rect r, bool value, string text) { return Toggle(r, value, text, Style("toggle")); }
		public static bool Toggle(Rect r, bool value, string text, GUIStyle style)
		{
			GUIControl c = Record("toggle", r, text, style);
			c.value = value ? 1 : 0;
			return Clicked(c) ? !value : value;
		}
		public static bool Toggle(Rect r, bool value, Texture image, GUIStyle style) { return Toggle(r, value, string.Empty, style); }
		public static bool Toggle(Rect r, bool value, GUIContent content) { return Toggle(r, value, content.text); }
		public static bool Toggle(Rect r, bool value, GUIContent content, GUIStyle style) { return Toggle(r, value, content.text, style); }

		public static float HorizontalSlider(Rect r, float value, float left, float right) { return Slider(r, value, left, right, Style("horizontalslider")); }
		public static float HorizontalSlider(Rect r, float value, float left, float right, GUIStyle slider, GUIStyle thumb) { return Slider(r, value, left, right, slider); }

		static float Slider(Rect r, float value, float a, float b, GUIStyle style)
		{
			GUIControl c = Record("slider", r, string.Empty, style);
			c.value = value;
			if (++slidersSeen != sliderIndex || !c.enabled) return value;
			sliderIndex = -1;
			changed = true;
			c.value = Mathf.Clamp(sliderValue, Mathf.Min(a, b), Mathf.Max(a, b));
			return c.value;
		}

		public static string TextField(Rect r, string text) { return TextField(r, text, Style("textfield")); }
		public static string TextField(Rect r, string text, int maxLength) { return TextField(r, text, maxLength, Style("textfield")); }
		public static string TextField(Rect r, string text, GUIStyle style) { return TextField(r, text, int.MaxValue, style); }
		public static string TextField(Rect r, string text, int maxLength, GUIStyle style)
		{
			Record("textfield", r, text, style);
			if (typed == null || typedDone || !enabled) return text;
			typedDone = true;
			changed = true;
			string t = (text ?? string.Empty) + typed;
			return t.Length > maxLength ? t.Substring(0, maxLength) : t;
		}

		/// <summary>A picture, recorded with its size: a bar shows its value by its width.</summary>
		public static void DrawTexture(Rect r, Texture image) { Record("texture", r, string.Empty, null).image = image != null ? image.name : null; }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { DrawTexture(r, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { DrawTexture(r, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { DrawTexture(r, image); }

		public static Rect Window(int id, Rect r, WindowFunction func, string text) { return Window(id, r, func, text, Style("window")); }
		public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content) { return Window(id, r, func, content.text, Style("window")); }
		public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle style)
		{
			if (!string.IsNullOrEmpty(text)) Record("window", r, text, style);
			BeginGroup(r);
			func(id);
			EndGroup();
			return r;
		}
		public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content, GUIStyle style) { return Window(id, r, func, content.text, style); }

		public static void BringWindowToFront(int id) { }
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
		public static void RotateAroundPivot(float angle, Vector2 pivot) { }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect r, Texture image) { }
		public static void DrawTexture(Rect r, Texture image, Material mat) { }
		public static void DrawTexture(Rect r, Texture image, int left, int right, int top, int bottom) { }
		public static void DrawTexture(Rect r, Texture image, Rect source, int left, int right, int top, int bottom) { }
		public static void DrawTexture(Rect r, Texture image, Rect source, int left, int right, int top, int bottom, Color c) { }
	}
}

namespace UnityEngine
{
	/// <summary>GUILayout's labels, one under another in the area begun.</summary>
	public static class GUILayout
	{
		static Rect area;
		static int lines;

		public static void BeginArea(Rect r) { area = r; lines = 0; }

		public static void EndArea() { }

		public static void Label(string text) { GUI.Label(new Rect(area.x, area.y + 20 * lines++, area.width, 20), text); }
	}

	public enum EventType { Layout, Repaint }

	/// <summary>The GUI event being handled: the mouse in GUI coordinates (top-left origin, relative to the current group), as the host set it.</summary>
	public class Event
	{
		public static Event current { get { return new Event(); } }

		public Vector2 mousePosition { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) - GUI.Offset; } }
		// the one OnGUI pass of a frame draws
		public EventType type { get { return EventType.Repaint; } }
	}
}
