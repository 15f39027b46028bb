/*
 * Runs the game without a window from a script of commands. Run sets the data path, persistent
 * path, random seed and platform profile from its arguments, then loads the title menu through
 * Levels.Build and runs its first frames. It then reads one command per line. A command either
 * plays player input by pressing and releasing through Input, Engine and GUI and stepping frames,
 * or prints what an object shows. After each command Print writes the level name when it has
 * changed, the log lines not yet printed, and the current controls and widgets. The statics
 * output, shownLevel and shownLog carry this state between calls, so Run assigns output before
 * anything prints.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
	/// <summary>Opens the game's first level as Unity's player would, runs frames and plays a player's commands.</summary>
	public static class Game
	{
		static TextWriter output;
		/// <summary>
		/// Starts empty, so the first Print writes the level line as long as the loaded level's
		/// name is not empty.
		/// </summary>
		static string shownLevel = string.Empty;
		/// <summary>
		/// How many Engine.Log entries have already been written; Print skips that many, so each
		/// line appears once.
		/// </summary>
		static int shownLog;

		public static int Run(string[] args, TextReader input, TextWriter writer)
		{
			output = writer;
			// Defaults are set before the options are read, so an option overrides its default; a
			// fixed seed of 1 makes runs repeat.
			Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
			Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".magiccrystals");
			UnityEngine.Random.seed = 1;
			// Options come in name/value pairs. "--android" has no value, so its i-- makes the
			// loop move by one: for "--android --seed 5", i goes 0, then -1+2=1, which reads
			// "--seed" and its value 5.
			for (int i = 0; i < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--data-path": Application.dataPath = Path.GetFullPath(args[i + 1]); break;
					case "--persistent-path": Application.persistentDataPath = Path.GetFullPath(args[i + 1]); break;
					case "--seed": UnityEngine.Random.seed = int.Parse(args[i + 1]); break;
					case "--publisher":
						if (!Enum.TryParse(args[i + 1], out profile.e_publisher)) { writer.WriteLine("unknown publisher " + args[i + 1]); return 2; }
						break;
					case "--android": profile.b_isAndroid = true; i--; break;
					default: writer.WriteLine("unknown option " + args[i]); return 2;
				}
			}
			// These names are in place before the first level loads, so scripts that read
			// QualitySettings.names on load find them.
			QualitySettings.names = new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic", "Extreme", "LowEnd" };
			// Engine calls Levels.Build to create each level's objects by name.
			Engine.LevelBuilder = Levels.Build;
			Engine.LoadLevel("TitleMenu");
			Engine.Frame();
			// The title menu gets two frames before its first screen is printed.
			Frames(1);
			Print();
			string line;
			// The loop ends when the game asks to quit, when the input runs out, or when a command
			// returns false.
			while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
			{
				line = line.Trim();
				// Blank lines and lines starting with # are skipped without an echo, so scripts
				// can hold notes.
				if (line.Length == 0 || line.StartsWith("#")) continue;
				writer.WriteLine("> " + line);
				if (!Command(line)) break;
				Print();
			}
			// Once quit has run, only a level change and the last log lines are printed, without
			// controls.
			Engine.Quit();
			Print(false);
			return 0;
		}

		static void Frames(int n)
		{
			// Stops early when a frame asks to quit, so no frames run after that.
			for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
		}

		static bool Command(string line)
		{
			// The split happens at the first space only, so the argument text keeps its inner
			// spaces.
			string[] words = line.Split(' ', 2);
			string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words[0])
			{
				case "quit": return false;
				// Does nothing itself; returning true lets the loop print the screen again.
				case "screen": return true;
				// Seconds become whole frames: the value divided by Time.FrameLength, rounded to
				// the nearest frame.
				case "wait": Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Time.FrameLength)); return true;
				case "key":
					// "ctrl+s" presses two keys together. A lone one-character argument is not
					// split, so "key +" presses the plus key.
					string[] keys = rest.Length > 1 ? rest.Split('+') : new[] { rest };
					// All keys go down for one frame and come up for the next, so scripts see both
					// the press and the release.
					foreach (string k in keys) Input.Press(k);
					Frames(1);
					foreach (string k in keys) Input.Release(k);
					Frames(1);
					return true;
				// Any object hovered by an earlier touch or hover is dropped before the GUI click.
				case "click": Engine.Hover(null); Click(rest); return true;
				case "hold":
					// The last space divides key from seconds, so a key name with a space works:
					// "hold mouse 0 1.5" holds "mouse 0" for 1.5 seconds.
					int at = rest.LastIndexOf(' ');
					Input.Press(rest.Substring(0, at));
					Frames((int)Math.Round(float.Parse(rest.Substring(at + 1), CultureInfo.InvariantCulture) / Time.FrameLength));
					Input.Release(rest.Substring(0, at));
					Frames(1);
					return true;
				case "touch":
					// An unknown object has already been reported by Point; the command then does
					// nothing more.
					if (!Point(rest)) return true;
					Input.Press("mouse 0");
					Engine.SendMouse(Engine.Hovered, "OnMouseDown");
					Frames(1);
					Input.Release("mouse 0");
					// Hovered is checked again after the frame, since that frame may have removed
					// or changed what is under the mouse.
					if (Engine.Hovered) Engine.SendMouse(Engine.Hovered, "OnMouseUp");
					if (Engine.Hovered) Engine.SendMouse(Engine.Hovered, "OnMouseUpAsButton");
					Frames(1);
					return true;
				case "hover":
					int space = rest.LastIndexOf(' ');
					// The form is "hover <name> <seconds>". With no space, or an object that is
					// not found, nothing happens.
					if (space < 0 || !Point(rest.Substring(0, space))) return true;
					Frames((int)Math.Round(float.Parse(rest.Substring(space + 1), CultureInfo.InvariantCulture) / Time.FrameLength));
					return true;
				case "swipe":
					string[] d = rest.Split(' ');
					// dx and dy are in screen pixels and count from the current mouse position.
					Swipe(float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture));
					return true;
				case "look": Look(rest); return true;
				case "pause":
					// A pause and a resume are sent back to back, and one frame lets scripts
					// react.
					Engine.ApplicationPause(true);
					Engine.ApplicationPause(false);
					Frames(1);
					return true;
				case "slide":
					string[] s = rest.Split(' ');
					GUI.Slide(int.Parse(s[0]), float.Parse(s[1], CultureInfo.InvariantCulture));
					Frames(2);
					return true;
				case "type":
					// The text goes to both GUI and Input, so an immediate-mode text field and a
					// script that reads typed keys each see it.
					GUI.Type(rest);
					Input.Type(rest);
					Frames(2);
					return true;
				default:
					output.WriteLine("unknown command " + words[0]);
					return true;
			}
		}

		/// <summary>Prints what a player sees and hears of a GameObject: whether it is there, its look, its animation, its sound, its particles and where it is.</summary>
		static void Look(string what)
		{
			string name = what;
			// "Tree #2" looks up the second object named Tree; without " #N" the first one is
			// used.
			int n = Nth(ref name);
			GameObject go = Engine.Named(name, n);
			if (go == null) { output.WriteLine("no object " + what); return; }
			output.WriteLine(what + ": " + (go.activeInHierarchy ? "active" : "inactive"));
			Renderer r = go.renderer;
			// A renderer with no materials array falls back to its single material; " (hidden)"
			// marks a disabled renderer.
			if (r != null)
				foreach (Material m in r.materials.Length > 0 ? r.materials : new[] { r.material })
					output.WriteLine("  material " + m + (r.enabled ? string.Empty : " (hidden)"));
			if (go.light != null) output.WriteLine("  light " + go.light.color + " intensity " + go.light.intensity.ToString("0.##", CultureInfo.InvariantCulture));
			if (go.animation != null)
				foreach (AnimationState state in go.animation)
					if (go.animation.IsPlaying(state.name)) output.WriteLine("  animation " + state.name);
			AudioSource a = go.audio;
			if (a != null) output.WriteLine("  audio " + (a.clip != null ? a.clip.name : "none") + " volume " + a.volume.ToString("0.##", CultureInfo.InvariantCulture) + (a.isPlaying ? " playing" : " silent"));
			SepiaToneEffect sepia = go.GetComponent<SepiaToneEffect>();
			if (sepia != null) output.WriteLine("  sepia " + (sepia.enabled ? "on" : "off"));
			if (go.particleEmitter != null) output.WriteLine("  particles " + (go.particleEmitter.emit ? "emitting" : "off"));
			Vector3 p = go.transform.position;
			// Only the rotation around the vertical axis, rounded to whole degrees.
			output.WriteLine("  facing " + go.transform.eulerAngles.y.ToString("0", CultureInfo.InvariantCulture));
			output.WriteLine("  at " + p.x.ToString("0.##", CultureInfo.InvariantCulture) + " " + p.y.ToString("0.##", CultureInfo.InvariantCulture) + " " + p.z.ToString("0.##", CultureInfo.InvariantCulture) + (go.transform.parent != null ? " in " + go.transform.parent.name : string.Empty));
		}

		/// <summary>Puts the mouse on a GameObject, as the player points at it.</summary>
		static bool Point(string name)
		{
			// The first object found with this name becomes hovered.
			GameObject go = GameObject.Find(name);
			if (go == null) { output.WriteLine("no object " + name); return false; }
			Engine.Hover(go);
			return true;
		}

		/// <summary>Holds the mouse (and a finger) down, moves it by dx, dy over a third of a second, and lets go.</summary>
		static void Swipe(float dx, float dy)
		{
			// One frame for the press, ten moves and one release: twelve frames in all. With
			// dx=100, the mouse moves 10 pixels per frame and ends 100 pixels from where it
			// started.
			const int steps = 10;
			Vector3 start = Input.mousePosition;
			Input.Press("mouse 0");
			// Each mouse step is matched by a touch in the phase Began, Moved or Ended, so both
			// mouse scripts and touch scripts see the swipe.
			Input.SetTouches(new[] { new Touch { position = start, phase = TouchPhase.Began } });
			Frames(1);
			for (int i = 1; i <= steps; i++)
			{
				Input.mousePosition = start + new Vector3(dx * i / steps, dy * i / steps, 0);
				Input.SetTouches(new[] { new Touch { position = Input.mousePosition, phase = TouchPhase.Moved } });
				Frames(1);
			}
			Input.Release("mouse 0");
			Input.SetTouches(new[] { new Touch { position = Input.mousePosition, phase = TouchPhase.Ended } });
			Frames(1);
		}

		/// <summary>The N of a command's closing " #N" (1 where it has none), taken off the text.</summary>
		static int Nth(ref string rest)
		{
			// "Play #2" gives 2 and leaves "Play". In "Level #x" the tail is not a number, so the
			// result is 1 and the text stays as it was.
			int hash = rest.LastIndexOf(" #", StringComparison.Ordinal);
			if (hash < 0 || !int.TryParse(rest.Substring(hash + 2), out int n)) return 1;
			rest = rest.Substring(0, hash).Trim();
			return n;
		}

		static void Click(string rest)
		{
			int n = Nth(ref rest);
			// Takes the n-th control, in GUI.Controls order, whose Shows accepts the text.
			GUIControl target = GUI.Controls.Where(c => c.Shows(rest)).Skip(n - 1).FirstOrDefault();
			if (target == null) { output.WriteLine("no control " + rest + (n > 1 ? " #" + n : string.Empty)); return; }
			// GUI rectangles count y down from the top, but the mouse counts it up from the
			// bottom: with a screen height of 600, a center at y=100 puts the mouse at y=500.
			Input.mousePosition = new Vector3(target.rect.center.x, Screen.height - target.rect.center.y, 0);
			Input.Press("mouse 0");
			GUI.Click(rest, n, target);
			Frames(1);
			// A click that is still pending after the frame was taken by no control; it is
			// cancelled so it cannot land on a later frame.
			if (GUI.ClickPending) { GUI.CancelClick(); output.WriteLine("the click landed on nothing"); }
			Input.Release("mouse 0");
			Frames(1);
		}

		static void Print(bool controls = true)
		{
			if (Application.loadedLevelName != shownLevel)
			{
				shownLevel = Application.loadedLevelName;
				output.WriteLine("level: " + shownLevel);
			}
			foreach (string l in Engine.Log.Skip(shownLog)) output.WriteLine(l);
			// Remembers how far the log has been printed, for the next call.
			shownLog = Engine.Log.Count;
			if (controls)
			{
				foreach (GUIControl c in GUI.Controls) output.WriteLine(c);
				foreach (string w in UICamera.Widgets()) output.WriteLine(w);
			}
			// Flushing after each command makes the output appear while the script is still
			// running.
			output.Flush();
		}
	}
}
