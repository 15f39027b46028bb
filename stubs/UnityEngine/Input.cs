// Stand-in for UnityEngine.Input: keys, mouse and touches as the host's commands set them, for one frame each.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<string> down = new HashSet<string>(), held = new HashSet<string>(), up = new HashSet<string>();
		static readonly bool[] mouseDown = new bool[3], mouseUp = new bool[3];
		static readonly List<Touch> touchList = new List<Touch>();

		public static Vector3 mousePosition;

		/// <summary>The host presses a key (or mouse button "mouse N"): down in this frame, held until Release.</summary>
		public static void Press(string key)
		{
			key = key.ToLowerInvariant();
			if (key.StartsWith("mouse ")) { mouseDown[int.Parse(key.Substring(6))] = true; return; }
			down.Add(key);
			held.Add(key);
		}

		/// <summary>The host lets a key (or mouse button "mouse N") go: up in this frame.</summary>
		public static void Release(string key)
		{
			key = key.ToLowerInvariant();
			if (key.StartsWith("mouse ")) { mouseUp[int.Parse(key.Substring(6))] = true; return; }
			held.Remove(key);
			up.Add(key);
		}

		/// <summary>The host types text on the keyboard: Input.inputString in this frame.</summary>
		public static void Type(string text) { inputString = text; }

		public static string inputString { get; private set; } = string.Empty;

		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }

		/// <summary>The input manager's default buttons: Fire1 is the left mouse button or left ctrl, Jump the space bar.</summary>
		public static bool GetButtonDown(string button)
		{
			switch (button)
			{
				case "Fire1": return mouseDown[0] || GetKeyDown("left ctrl");
				case "Jump": return GetKeyDown("space");
				default: return false;
			}
		}
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

		public static void SetTouches(IEnumerable<Touch> touches) { touchList.Clear(); touchList.AddRange(touches); }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
			inputString = string.Empty;
			touchList.Clear();
		}

		static string Name(KeyCode k)
		{
			switch (k)
			{
				case KeyCode.Escape: return "escape";
				case KeyCode.Return: return "return";
				case KeyCode.Space: return "space";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftControl: return "left ctrl";
				case KeyCode.RightControl: return "right ctrl";
				default:
					string n = k.ToString().ToLowerInvariant();
					return n.StartsWith("alpha") ? n.Substring(5) : n;
			}
		}

		public static bool GetKeyDown(string key) { return down.Contains(key.ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKey(string key) { return held.Contains(key.ToLowerInvariant()); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyUp(string key) { return up.Contains(key.ToLowerInvariant()); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
		public static bool anyKeyDown { get { return down.Count > 0 || mouseDown[0] || mouseDown[1] || mouseDown[2]; } }


		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static float GetAxis(string axis)
		{
			switch (axis)
			{
				case "Horizontal": return (GetKey("right") || GetKey("d") ? 1f : 0f) - (GetKey("left") || GetKey("a") ? 1f : 0f);
				case "Vertical": return (GetKey("up") || GetKey("w") ? 1f : 0f) - (GetKey("down") || GetKey("s") ? 1f : 0f);
				default: return 0f;
			}
		}
	}

	public enum KeyCode
	{
		None, Escape, Return, Space, LeftArrow, RightArrow, UpArrow, DownArrow, LeftControl, RightControl,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Mouse0, Mouse1, Mouse2
	}
}
