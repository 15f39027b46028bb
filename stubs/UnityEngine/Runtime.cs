// Stand-ins for the engine's services: Time (a fixed 1/30 s frame), Application, Screen, Debug, Random,
// QualitySettings, RenderSettings, the editor's Gizmos (never drawn in a player) and the yield instructions of coroutines.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameLength = 1f / 30f;
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>
		/// This is a fixed 1/30 s a frame (1/60 s inside a physics step) times timeScale, however
		/// much time really passes. Unity measures each frame's real time.
		/// </summary>
		public static float deltaTime { get { return (InFixedStep ? Physics.FixedStep : FrameLength) * timeScale; } }
		internal static bool InFixedStep;

		internal static void Advance()
		{
			frameCount++;
			time += deltaTime;
		}
	}

	public static class Application
	{
		public static string dataPath = ".";
		public static string persistentDataPath = ".";
		public static string loadedLevelName = string.Empty;
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		/// <summary>This machine's network: the services' stand-ins are local, so it is always there.</summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void Quit() { Engine.QuitRequested = true; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool showCursor = true;
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Log.Add("[warning] " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Log.Add("[error] " + message); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run gives the same numbers until seed is set. Unity seeds its
		/// generator differently at each start.
		/// </summary>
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
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogDensity = 0.01f;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}
}
