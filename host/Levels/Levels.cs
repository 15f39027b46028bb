using System.IO;
using UnityEngine;

namespace Host
{
	/// <summary>Creates a level's objects as loading its scene would: the objects its scripts look up, with their inspector fields.</summary>
	public static partial class Levels
	{
		public static bool Build(string level)
		{
			switch (level)
			{
				case "TitleMenu": TitleMenu(); return true;
				default: return false;
			}
		}

		static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.SetActive(active);
			return go;
		}

		static Texture2D Tex(string name)
		{
			return new Texture2D { name = name };
		}

		static GUISkin Skin(string name)
		{
			return new GUISkin { name = name };
		}

		static TextAsset Text(string file)
		{
			return new TextAsset(File.ReadAllText(Path.Combine(Application.dataPath, file))) { name = Path.GetFileNameWithoutExtension(file) };
		}

		static AudioSource Audio(GameObject go, string clip)
		{
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = new AudioClip { name = clip };
			return source;
		}
	}
}
