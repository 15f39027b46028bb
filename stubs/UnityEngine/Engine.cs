// The engine stand-in's frame loop, which Unity's player does: the life cycle of components, messages by
// reflection, fixed physics steps, coroutines, Invoke, level loading through the host's level builders, and destruction.
// The host (host/) drives it: it registers LevelBuilder, calls Frame() and reads Log and GUI.Controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public string method;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public float resumeAt;
			public Coroutine handle;
		}

		class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
		}

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Component> loading;
		static string pendingLevel;

		/// <summary>Creates a level's objects; returns false when the level is unknown.</summary>
		public static Func<string, bool> LevelBuilder;
		/// <summary>The game's Debug.Log lines and the errors that Unity would log, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		public static readonly Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();
		public static bool QuitRequested;
		public static int LevelIndex;

		/// <summary>Objects created between BeginScene and EndScene wake up together, once their fields are set, as a scene's do.</summary>
		public static void BeginScene() { loading = new List<Component>(); }

		public static void EndScene()
		{
			List<Component> woken = loading;
			loading = null;
			foreach (Component c in woken) ComponentAdded(c);
		}

		public static void LoadLevel(string name)
		{
			pendingLevel = name;
		}

		/// <summary>Makes a new object an asset, such as a prefab: out of the scene, never woken.</summary>
		public static GameObject MakeAsset(GameObject g)
		{
			g.asset = true;
			foreach (Transform t in g.transform.Self()) Objects.Remove(t.gameObject);
			return g;
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.go.transform.root.gameObject.asset) return;
			if (loading != null) { loading.Add(c); return; }
			if (c.go.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			if (c is AudioSource a && a.enabled && a.playOnAwake) a.Play();
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
			if (Running(mb)) Call(mb, "OnEnable", null, false);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Transform t in go.transform.Self())
			{
				GameObject g = t.gameObject;
				if (g != go && !g.activeSelf) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (loading != null && loading.Contains(c)) continue;
					if (nowActive) Wake(c);
					else if (c is MonoBehaviour mb && mb.awoken && mb.enabled) { StopCoroutines(mb, null); Call(mb, "OnDisable", null, false); }
				}
			}
		}

		internal static void EnabledChanged(Behaviour b, bool on)
		{
			if (!(b is MonoBehaviour mb)) return;
			if (on) Wake(mb);
			else if (mb.awoken) Call(mb, "OnDisable", null, false);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Engine).Assembly).Assemblies)
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		static MethodInfo Method(Type type, string name, bool withArgument, object value)
		{
			string key = type.FullName + "." + name + (withArgument ? "/1/" + (value == null ? "" : value.GetType().FullName) : "/0");
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			List<MethodInfo> all = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				all.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
			MethodInfo one = all.FirstOrDefault(m => withArgument && m.GetParameters().Length == 1 && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : Fits(m.GetParameters()[0].ParameterType, value)));
			MethodInfo none = all.FirstOrDefault(m => m.GetParameters().Length == 0);
			found = withArgument ? one ?? none : none ?? all.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsValueType);
			methods[key] = found;
			return found;
		}

		static bool Fits(Type p, object value)
		{
			if (p.IsInstanceOfType(value)) return true;
			return p.IsPrimitive && value is IConvertible && value.GetType().IsPrimitive;
		}

		/// <summary>Calls a method of a behaviour as Unity calls its messages; an exception is logged, as Unity does.</summary>
		public static object Call(MonoBehaviour mb, string name, object value, bool withArgument)
		{
			MethodInfo m = Method(mb.GetType(), name, withArgument, value);
			if (m == null) return null;
			return Invoke(mb, m, value);
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
		{
			object[] args = new object[m.GetParameters().Length];
			if (args.Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				args[0] = value == null ? (p.IsValueType ? Activator.CreateInstance(p) : null) : p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p);
			}
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator e && m.Name != "GetEnumerator") return StartCoroutine(mb, e, m.Name);
				return r;
			}
			catch (TargetInvocationException ex)
			{
				LogException(ex.InnerException);
				return null;
			}
		}

		internal static void LogException(Exception ex)
		{
			Log.Add("[exception] " + ex.GetType().Name + ": " + ex.Message + " " + (ex.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
		}

		internal static void Send(GameObject go, string name, object value, bool withArgument, SendMessageOptions options)
		{
			SendAll(new List<GameObject> { go }, name, value, withArgument, options);
		}

		internal static void SendAll(List<GameObject> targets, string name, object value, bool withArgument, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in targets)
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && !mb.destroyed && Method(mb.GetType(), name, withArgument, value) != null)
						{
							received = true;
							Call(mb, name, value, withArgument);
						}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Log.Add("[error] SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e, string method)
		{
			if (!owner.go.activeInHierarchy)
			{
				Log.Add("[error] Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, method = method, handle = new Coroutine() };
			r.stack.Push(e);
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		static void Step(Routine r)
		{
			while (true)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { LogException(ex); more = false; r.stack.Clear(); }
				if (!more)
				{
					if (r.stack.Count > 0) r.stack.Pop();
					if (r.stack.Count == 0) { Finish(r); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.wait = y;
				// Any other yielded value resumes in the next frame's coroutine pass, after
				// Update, whatever its kind, whereas Unity resumes some yield instructions at
				// other points of the frame, such as after FixedUpdate.
				if (y is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
				return;
			}
		}

		static void Finish(Routine r)
		{
			r.handle.done = true;
			routines.Remove(r);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string method)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && (method == null || r.method == method)).ToList()) Finish(r);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			timers.Add(new Timer { owner = owner, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			timers.RemoveAll(t => t.owner == owner && (method == null || t.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return timers.Any(t => t.owner == owner && (method == null || t.method == method));
		}

		internal static void Destroy(Object o, float delay)
		{
			if (o != null) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform.Self().Reverse().ToList())
					foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c);
				foreach (Transform t in go.transform.Self().ToList()) { t.gameObject.destroyed = true; Objects.Remove(t.gameObject); }
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (o is Component c) { DestroyComponent(c); c.go.components.Remove(c); }
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken && mb.enabled && mb.go.activeInHierarchy) Call(mb, "OnDisable", null, false);
				if (mb.awoken) Call(mb, "OnDestroy", null, false);
				StopCoroutines(mb, null);
				CancelInvoke(mb, null);
			}
			c.destroyed = true;
		}

		/// <summary>Still enabled, alive and in the active scene: an earlier call of this frame may have changed that.</summary>
		static bool Running(MonoBehaviour mb)
		{
			return mb.enabled && mb.go.activeInHierarchy && !mb.destroyed;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return Objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(mb => mb.enabled && mb.awoken && !mb.destroyed && mb.go.activeInHierarchy);
		}

		/// <summary>Runs one frame: Start, Update, Invoke, coroutines, LateUpdate, OnGUI, then destruction and a pending level load.</summary>
		public static void Frame()
		{
			Time.Advance();
			foreach (MonoBehaviour mb in Live().ToList())
				if (!mb.started && Running(mb)) { mb.started = true; Call(mb, "Start", null, false); }
			if (Hovered) SendMouse(Hovered, "OnMouseOver");
			Time.InFixedStep = true;
			List<MonoBehaviour> fixedUpdates = Live().Where(mb => Method(mb.GetType(), "FixedUpdate", false, null) != null).ToList();
			// Runs as many fixed steps as fit in one frame, with no remainder carried to the next,
			// unlike Unity, which accumulates time: with a 0.05 s frame and a 0.02 s step, steps
			// start at 0, 0.02 and 0.04, so 3 steps (0.06 s of physics) run every frame.
			for (float step = 0f; step < Time.FrameLength - 1e-6f; step += Physics.FixedStep)
			{
				foreach (MonoBehaviour mb in fixedUpdates)
					if (mb.started && Running(mb)) Call(mb, "FixedUpdate", null, false);
				Physics.Step();
			}
			Time.InFixedStep = false;
			foreach (MonoBehaviour mb in Live().ToList())
				if (mb.started && Running(mb)) Call(mb, "Update", null, false);
			foreach (Timer t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
			{
				if (!timers.Contains(t)) continue;
				if (t.repeat > 0) t.due += t.repeat; else timers.Remove(t);
				if (!t.owner.destroyed) Call(t.owner, t.method, null, false);
			}
			foreach (Animation a in Objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<Animation>().ToList())
				if (!a.destroyed) a.Tick();
			foreach (Routine r in routines.ToList())
			{
				if (!routines.Contains(r)) continue;
				bool ready = r.wait is WaitForSeconds ? Time.time >= r.resumeAt : r.wait is Coroutine c ? c.done : true;
				if (ready) Step(r);
			}
			foreach (MonoBehaviour mb in Live().ToList())
				if (mb.started && Running(mb)) Call(mb, "LateUpdate", null, false);
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in Live().ToList())
				if (mb.started && Running(mb)) { GUI.BeginBehaviour(); Call(mb, "OnGUI", null, false); }
			GUI.EndFrame();
			foreach (KeyValuePair<Object, float> d in doomed.Where(d => d.Value <= Time.time).ToList())
			{
				doomed.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLevel != null) LoadPending();
			Input.EndFrame();
		}

		static void LoadPending()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in Objects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToList()) DestroyNow(g);
			Application.loadedLevelName = name;
			// LevelIndex counts loads, rather than giving the level's build-settings index as
			// Unity does, and it is what OnLevelWasLoaded receives.
			LevelIndex++;
			BeginScene();
			bool known = LevelBuilder != null && LevelBuilder(name);
			EndScene();
			if (!known) Log.Add("[error] Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			foreach (MonoBehaviour mb in Live().ToList()) Call(mb, "OnLevelWasLoaded", LevelIndex, true);
		}

		/// <summary>The first object of the scene with that name or path (root/child/...), an active one before one that is not, as a player may look for it;
		/// with n the Nth active one of that name.</summary>
		public static GameObject Named(string name, int n = 1)
		{
			string[] path = name.Split(new[] { '/' }, 2);
			GameObject found = Objects.Where(g => g.name == path[0] && g.activeInHierarchy).Skip(n - 1).FirstOrDefault() ?? (n == 1 ? Objects.FirstOrDefault(g => g.name == path[0]) : null);
			return found == null || path.Length == 1 ? found : found.transform.Find(path[1])?.gameObject;
		}

		/// <summary>The object under the mouse: it gets OnMouseOver each frame.</summary>
		public static GameObject Hovered { get; private set; }

		/// <summary>The host moves the mouse onto an object (or off every object with null).</summary>
		public static void Hover(GameObject go)
		{
			if (go == Hovered) return;
			if (Hovered) SendMouse(Hovered, "OnMouseExit");
			Hovered = go;
			if (go) SendMouse(go, "OnMouseEnter");
		}

		/// <summary>Sends a mouse message (OnMouseDown, OnMouseUp ...) to the scripts of the object, as Unity does to the object hit.</summary>
		public static void SendMouse(GameObject go, string message)
		{
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.destroyed) Call(mb, message, null, false);
		}

		/// <summary>The player leaves the game for another program (paused) or comes back to it.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Live().ToList()) Call(mb, "OnApplicationPause", paused, true);
		}

		/// <summary>Ends the game as closing the player does.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Live().ToList()) Call(mb, "OnApplicationQuit", null, false);
			PlayerPrefs.Save();
		}

		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = Copy(source, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is MonoBehaviour from) CopyFields(from, (MonoBehaviour)pair.Value, map);
			Transform src = source.transform;
			copy.transform.localPosition = src.position;
			copy.transform.localRotation = src.rotation;
			copy.name = source.name + "(Clone)";
			if (copy.activeInHierarchy) ActivationChanged(copy, true);
			return original is Component oc ? copy.GetComponent(oc.GetType()) : (Object)copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			List<Component> loadingBefore = loading;
			loading = new List<Component>();
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
				if (!(c is MonoBehaviour)) CopyFields(c, n, map);
			}
			loading = loadingBefore;
			foreach (Transform child in source.transform.children.ToArray()) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every instance field is copied, private and non-serializable ones too,
					// unless marked NonSerialized, unlike Unity, which copies only serialized
					// fields; a reference to any object of the copied tree is redirected to its
					// copy through map.
					if (f.Name == "awoken" || f.Name == "started" || f.IsNotSerialized) continue;
					object v = f.GetValue(from);
					if (v != null && map.TryGetValue(v, out object mapped)) v = mapped;
					f.SetValue(to, v);
				}
		}
	}
}
