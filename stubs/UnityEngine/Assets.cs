// Stand-ins for Unity's assets: blank textures, silent clips of 1 s, text assets, materials and GUI skins.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 64;
		public int height = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset(string text) { content = text; }

		public string text { get { return content; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material() { }

		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }

		public void SetTexture(string property, Texture texture) { if (property == "_MainTex") mainTexture = texture; }
	}

	public class Font : Object { }

	public class GUIStyleState
	{
		public Color textColor = Color.white;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();

		public GUIStyle() { }

		public GUIStyle(GUIStyle other) { name = other.name; fontSize = other.fontSize; wordWrap = other.wordWrap; }

		public static implicit operator GUIStyle(string name)
		{
			return GUI.skin != null ? GUI.skin.GetStyle(name) : new GUIStyle { name = name };
		}

		public Vector2 CalcSize(GUIContent content)
		{
			int size = fontSize > 0 ? fontSize : 20;
			return new Vector2((content.text ?? string.Empty).Length * size * 0.5f, size * 1.2f);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			Vector2 size = CalcSize(content);
			return size.y * Mathf.Max(1, Mathf.CeilToInt(size.x / Mathf.Max(1, width)));
		}
	}

	public class GUIContent
	{
		public string text = string.Empty;
		public Texture image;
		public string tooltip = string.Empty;

		public GUIContent() { }
		public GUIContent(string text) { this.text = text ?? string.Empty; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text ?? string.Empty; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text ?? string.Empty; this.tooltip = tooltip; }
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		public Font font;

		public GUIStyle GetStyle(string name)
		{
			if (!styles.TryGetValue(name, out GUIStyle style)) styles[name] = style = new GUIStyle { name = name };
			return style;
		}

		public GUIStyle FindStyle(string name) { return GetStyle(name); }

		public GUIStyle label { get { return GetStyle("label"); } }
		public GUIStyle button { get { return GetStyle("button"); } }
		public GUIStyle box { get { return GetStyle("box"); } }
		public GUIStyle toggle { get { return GetStyle("toggle"); } }
		public GUIStyle textField { get { return GetStyle("textfield"); } }
		public GUIStyle window { get { return GetStyle("window"); } }
		public GUIStyle horizontalSlider { get { return GetStyle("horizontalslider"); } }
		public GUIStyle horizontalSliderThumb { get { return GetStyle("horizontalsliderthumb"); } }
	}
}
