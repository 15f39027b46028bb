// Stand-in for UnityEngine.Resources: a text file of Application.dataPath as a TextAsset, a prefab the host
// registered under that path, else a blank placeholder of the type asked (missing art).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, null); }

		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type;
			if (cache.TryGetValue(key, out Object found)) return found;
			string file = Path.Combine(Application.dataPath, path + ".txt");
			// A path with no registered prefab and no text file gives a blank object of the asked
			// type and never null. Unity's Resources.Load returns null for a missing asset.
			if (Engine.Prefabs.TryGetValue(path, out Object prefab)) found = prefab;
			else if ((type == null || type == typeof(TextAsset)) && File.Exists(file)) found = new TextAsset(File.ReadAllText(file));
			else found = Placeholder(path, type);
			found.name = Path.GetFileName(path);
			cache[key] = found;
			return found;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		/// <summary>The prefabs the host registered in that folder.</summary>
		public static Object[] LoadAll(string path, Type type)
		{
			List<Object> found = new List<Object>();
			foreach (KeyValuePair<string, Object> p in Engine.Prefabs)
				if (p.Key.StartsWith(path + "/") && type.IsInstanceOfType(p.Value)) found.Add(p.Value);
			return found.ToArray();
		}

		static Object Placeholder(string path, Type type)
		{
			if (type == null)
			{
				if (path.StartsWith("Sound/") || path.StartsWith("Music/")) type = typeof(AudioClip);
				else if (path.Contains("Materials/") || path.EndsWith("_mat")) type = typeof(Material);
				else if (path.StartsWith("GUI/GUISkin")) type = typeof(GUISkin);
				else if (path.StartsWith("Icons/") || path.StartsWith("GUI/") || path.Contains("Textures/") || path.StartsWith("Farm/") || path.StartsWith("Bush/") || path.StartsWith("InsideBuilding/") || path.StartsWith("Horses/")) type = typeof(Texture2D);
				else type = typeof(GameObject);
			}
			if (type == typeof(Texture)) type = typeof(Texture2D);
			if (type == typeof(GameObject) || type == typeof(Object)) { GameObject g = new GameObject(Path.GetFileName(path)); Engine.MakeAsset(g); return g; }
			return (Object)Activator.CreateInstance(type);
		}
	}
}
