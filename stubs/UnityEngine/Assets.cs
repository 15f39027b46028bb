// Stand-ins for Unity's assets: blank textures, silent clips of 1 s, text assets, materials and GUI skins.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 64;
		public int height = 64;
	}

	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture2D : Texture
	{
		Color[] pixels = new Color[0];

		public Texture2D() { }

		/// <summary>
		/// Unlike Unity's, this constructor leaves the pixel array empty rather than allocating
		/// width × height pixels.
		/// </summary>
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { pixels = new Color[width * height]; }

		/// <summary>Copies the active render texture's picture (one colour: nothing is rendered) into this texture.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			// Ignores both the rectangle and the position: every pixel takes the active render
			// texture's one colour, or black when none is active, unlike Unity, which copies that
			// rectangle to that spot.
			for (int i = 0; i < pixels.Length; i++) pixels[i] = RenderTexture.active != null ? RenderTexture.active.color : Color.black;
		}

		public void Apply() { }

		/// <summary>A real PNG of the texture's pixels (8-bit RGB).</summary>
		public byte[] EncodeToPNG()
		{
			System.IO.MemoryStream raw = new System.IO.MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				// Each row opens with filter byte 0, and pixels are written as RGB only, so alpha
				// is dropped even for ARGB32, where Unity would keep it.
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					raw.WriteByte((byte)(Mathf.Clamp01(c.r) * 255));
					raw.WriteByte((byte)(Mathf.Clamp01(c.g) * 255));
					raw.WriteByte((byte)(Mathf.Clamp01(c.b) * 255));
				}
			}
			System.IO.MemoryStream packed = new System.IO.MemoryStream();
			using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(packed, System.IO.Compression.CompressionLevel.Optimal, true)) raw.WriteTo(z);
			System.IO.MemoryStream png = new System.IO.MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", new byte[] { (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width, (byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height, 8, 2, 0, 0, 0 });
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(System.IO.Stream s, string type, byte[] data)
		{
			byte[] head = System.Text.Encoding.ASCII.GetBytes(type);
			Big(s, (uint)data.Length);
			s.Write(head, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in head.Concat(data))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			Big(s, crc ^ 0xFFFFFFFF);
		}

		static void Big(System.IO.Stream s, uint v)
		{
			s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);
		}
	}

	/// <summary>A picture a camera renders into: it holds the one colour a render gives it.</summary>
	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		internal Color color = Color.black;

		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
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

	/// <summary>A material's named properties (textures, floats, colours), as its shader would hold them.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			foreach (KeyValuePair<string, Texture> p in source.textures) textures[p.Key] = p.Value;
			foreach (KeyValuePair<string, float> p in source.floats) floats[p.Key] = p.Value;
			foreach (KeyValuePair<string, Color> p in source.colors) colors[p.Key] = p.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
		public Texture GetTexture(string property) { textures.TryGetValue(property, out Texture t); return t; }
		public void SetFloat(string property, float value) { floats[property] = value; }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
		/// <summary>
		/// True only for a property set here or copied from a source material, unlike Unity, which
		/// asks the shader.
		/// </summary>
		public bool HasProperty(string property) { return textures.ContainsKey(property) || floats.ContainsKey(property) || colors.ContainsKey(property); }

		/// <summary>What a player sees of it: its name, textures, blend values and colours.</summary>
		public override string ToString()
		{
			List<string> parts = new List<string> { name };
			foreach (KeyValuePair<string, Texture> p in textures) parts.Add(p.Key + "=" + (p.Value != null ? p.Value.name : "none"));
			foreach (KeyValuePair<string, float> p in floats) parts.Add(p.Key + "=" + p.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
			foreach (KeyValuePair<string, Color> p in colors) parts.Add(p.Key + "=" + p.Value);
			return string.Join(" ", parts);
		}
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
			// Gives 10 per character by 24 whatever the font or padding, unlike Unity, which
			// measures the content: "Play" gives 40 × 24.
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
