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

	public class GUIStyle
	{
		public string name = string.Empty;

		public GUIStyle() { }

		public static implicit operator GUIStyle(string name)
		{
			return GUI.skin != null ? GUI.skin.GetStyle(name) : new GUIStyle { name = name };
		}

		public Vector2 CalcSize(GUIContent content)
		{
			return new Vector2((content.text ?? string.Empty).Length * 10f, 24f);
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

		public GUIStyle GetStyle(string name)
		{
			if (!styles.TryGetValue(name, out GUIStyle style)) styles[name] = style = new GUIStyle { name = name };
			return style;
		}

		public GUIStyle label { get { return GetStyle("label"); } }
		public GUIStyle button { get { return GetStyle("button"); } }
		public GUIStyle box { get { return GetStyle("box"); } }
		public GUIStyle window { get { return GetStyle("window"); } }
	}
}
