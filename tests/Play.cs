using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

namespace Tests
{
	/// <summary>One run of the game through the host, with a player's commands, in a load context of its own so
	/// that every run starts with fresh static state, and with its own data and persistent folders.</summary>
	public sealed class Play
	{
		sealed class Context : AssemblyLoadContext
		{
			public Context() : base(isCollectible: false) { }

			protected override Assembly Load(AssemblyName name)
			{
				string file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
				// Only these three assemblies get a fresh copy for each run. Returning null lets
				// every other assembly, the framework and Xunit included, come from the default
				// context, so the TextReader and StringWriter passed in are the types the host
				// expects.
				return name.Name == "Host" || name.Name == "MagicCrystals" || name.Name == "Stubs" ? LoadFromAssemblyPath(file) : null;
			}
		}

		public readonly string DataPath, PersistentPath;
		public string Output { get; private set; }
		/// <summary>The build target's options of the host (--android, --publisher NAME).</summary>
		public string[] Build = new string[0];
		/// <summary>A test's own call into the stand-ins, made before the program starts.</summary>
		public Action<Play> BeforeStart;
		Assembly game;
		Context context;

		public Play()
		{
			string root = Path.Combine(Path.GetTempPath(), "mc-test-" + Guid.NewGuid().ToString("N"));
			DataPath = Path.Combine(root, "data");
			PersistentPath = Path.Combine(root, "persistent");
			Directory.CreateDirectory(DataPath);
			Directory.CreateDirectory(PersistentPath);
			foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data")))
				File.Copy(f, Path.Combine(DataPath, Path.GetFileName(f)));
		}

		/// <summary>Starts the program, plays the commands (one a line) and returns what it printed.</summary>
		public string Run(params string[] commands)
		{
			return Run(new StringReader(string.Join("\n", commands)), new StringWriter());
		}

		/// <summary>A player who decides each command on what the program printed so far (null ends the play).</summary>
		sealed class Watching : TextReader
		{
			public Func<string, string> next;
			public StringWriter output;

			/// <summary>
			/// Each call hands the player everything printed so far, because output is the same
			/// writer the host prints into.
			/// </summary>
			public override string ReadLine() { return next(output.ToString()); }
		}

		public string Run(Func<string, string> player)
		{
			StringWriter output = new StringWriter();
			return Run(new Watching { next = player, output = output }, output);
		}

		string Run(TextReader input, StringWriter output)
		{
			// Each run gets a new context, so static state starts fresh. Static, Type and Field
			// then read the latest run's copies, while the folders stay, so saves carry over
			// between runs.
			context = new Context();
			Assembly host = context.LoadFromAssemblyName(new AssemblyName("Host"));
			game = context.LoadFromAssemblyName(new AssemblyName("MagicCrystals"));
			// This runs after the loads and before the program starts, so a static it sets is the
			// one in the copy this run uses.
			if (BeforeStart != null) BeforeStart(this);
			// The fixed seed keeps every run repeatable; the build options come after the fixed
			// ones.
			host.GetType("Host.Game").GetMethod("Run").Invoke(null, new object[] { new[] { "--data-path", DataPath, "--persistent-path", PersistentPath, "--seed", "7" }.Concat(Build).ToArray(), input, output });
			Output = output.ToString();
			Xunit.Assert.DoesNotContain("[exception]", Output);
			return Output;
		}

		/// <summary>A static field of a game class, as the last run left it.</summary>
		public object Static(string type, string field)
		{
			return Type(type).GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		/// <summary>A type of the game, or of the engine stand-in.</summary>
		public System.Type Type(string name)
		{
			return game.GetType(name) ?? context.LoadFromAssemblyName(new AssemblyName("Stubs")).GetType(name);
		}

		/// <summary>A field or property of the component of that type on the named live object, as the last run left it.</summary>
		public object Field(string type, string field, string objectName)
		{
			System.Type t = Type(type);
			object go = Type("UnityEngine.GameObject").GetMethod("Find").Invoke(null, new object[] { objectName });
			object component = go.GetType().GetMethod("GetComponent", new[] { typeof(System.Type) }).Invoke(go, new object[] { t });
			return (object)t.GetField(field) != null ? t.GetField(field).GetValue(component) : t.GetProperty(field).GetValue(component);
		}

		/// <summary>What the program printed after the Nth command (0 = at the start).</summary>
		public string After(int n)
		{
			// The leading "\n" lets a prompt at the very start split too. Example: "Hi\n> wait
			// 2\nA" splits into "\nHi" and "wait 2\nA", so After(1) begins with the command's own
			// text.
			string[] blocks = ("\n" + Output).Split("\n> ");
			return n < blocks.Length ? blocks[n] : string.Empty;
		}

		/// <summary>What it printed after the nth command from the end (1: the last).</summary>
		public string Back(int n) { string[] blocks = ("\n" + Output).Split("\n> "); return blocks[blocks.Length - n]; }

		/// <summary>What it printed after the last command.</summary>
		public string Last { get { string[] blocks = ("\n" + Output).Split("\n> "); return blocks[blocks.Length - 1]; } }

		/// <summary>The commands that choose English on the language screen and reach the main menu.</summary>
		public static readonly string[] ToMainMenu = { "wait 2", "click english", "wait 2" };

		/// <summary>From the main menu: a new game with the girl, until the Stable's tutorial shows.</summary>
		public static readonly string[] NewGame = Then(ToMainMenu, "click New Game", "wait 1", "key escape", "wait 1", "click buttonGirl", "wait 8");

		public static string[] Then(string[] first, params string[] more) { return first.Concat(more).ToArray(); }
	}
}
