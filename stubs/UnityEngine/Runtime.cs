// Stand-ins for the engine's services: Time (a fixed 1/30 s frame), Application, Screen, Debug, Random,
// QualitySettings, RenderSettings and the yield instructions of coroutines.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameLength = 1f / 30f;
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float deltaTime { get { return FrameLength * timeScale; } }
		public static float fixedDeltaTime = 0.02f;

		internal static void Advance()
		{
			frameCount++;
			time += deltaTime;
			realtimeSinceStartup += FrameLength;
		}
	}

	public static class Application
	{
		public static string dataPath = ".";
		public static string persistentDataPath = ".";
		public static string loadedLevelName = string.Empty;
		public static bool isEditor { get { return false; } }
		public static int loadedLevel { get { return Engine.LevelIndex; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void Quit() { Engine.QuitRequested = true; }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool showCursor = true;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Log.Add("[warning] " + message); }
		public static void LogError(object message) { Engine.Log.Add("[error] " + message); }
		public static void LogException(System.Exception ex) { Engine.LogException(ex); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
	}

	public static class Random
	{
		static System.Random rng = new System.Random(0);
		static int seedValue;

		public static int seed
		{
			get { return seedValue; }
			set { seedValue = value; rng = new System.Random(value); }
		}

		public static int Range(int min, int max) { return max <= min ? min : min + rng.Next(max - min); }

		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		public static float value { get { return (float)rng.NextDouble(); } }

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1) return v;
				}
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.magnitude <= 1) return v;
				}
			}
		}
	}

	public static class QualitySettings
	{
		/// <summary>The project's quality levels; the host sets them as the project's settings do.</summary>
		public static string[] names = new string[0];
		static int level;

		public static int GetQualityLevel() { return level; }

		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }

		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { SetQualityLevel(index); }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f;
		public static float fogStartDistance, fogEndDistance = 300f;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}
}
