// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour: a plain scene of objects
// with components, the life cycle run by Engine.cs, and messages delivered by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Engine.Destroy(o, 0f); }

		public static void Destroy(Object o, float delay) { Engine.Destroy(o, delay); }

		public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			// Unity applies this only to a root GameObject or a component on one, and warns
			// otherwise. This stub instead walks up to the root of whatever hierarchy the object
			// sits in and flags that root, so calling it on a child marks the whole tree.
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Instantiate(original);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroyOnLoad, asset;
		bool isActive = true;
		string _name;

		/// <summary>
		/// A plain field that accepts any string, whereas Unity throws when the tag being set is
		/// not defined in the tag manager.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] types)
		{
			_name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Engine.Objects.Add(this);
			foreach (Type t in types) AddComponent(t);
		}

		public override string name { get { return _name; } set { _name = value; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return isActive; } }

		public bool activeInHierarchy
		{
			get { return isActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (value == isActive) return;
			bool was = activeInHierarchy;
			isActive = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string typeName) { return AddComponent(Engine.FindType(typeName)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(string typeName) { Type t = Engine.FindType(typeName); return t == null ? null : GetComponent(t); }

		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

		public Component GetComponentInChildren(Type type)
		{
			return transform.Self().Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.GetComponent(type)).FirstOrDefault(c => c != null);
		}

		public T GetComponentInChildren<T>() where T : class { return GetComponentInChildren(typeof(T)) as T; }

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return transform.Self().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents(type)).ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		public void SendMessage(string method) { Engine.Send(this, method, null, false, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string method, object value) { Engine.Send(this, method, value, true, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string method, SendMessageOptions options) { Engine.Send(this, method, null, false, options); }

		public void SendMessage(string method, object value, SendMessageOptions options) { Engine.Send(this, method, value, true, options); }

		public void SendMessageUpwards(string method) { SendMessageUpwards(method, null, SendMessageOptions.RequireReceiver); }

		public void SendMessageUpwards(string method, object value) { SendMessageUpwards(method, value, SendMessageOptions.RequireReceiver); }

		public void SendMessageUpwards(string method, SendMessageOptions options) { SendMessageUpwards(method, null, options); }

		public void SendMessageUpwards(string method, object value, SendMessageOptions options)
		{
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) chain.Add(t.gameObject);
			Engine.SendAll(chain, method, value, value != null, options);
		}

		public void BroadcastMessage(string method) { BroadcastMessage(method, null, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string method, object value) { BroadcastMessage(method, value, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string method, SendMessageOptions options) { BroadcastMessage(method, null, options); }

		public void BroadcastMessage(string method, object value, SendMessageOptions options)
		{
			Engine.SendAll(transform.Self().Select(t => t.gameObject).ToList(), method, value, value != null, options);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] path = name.Trim('/').Split('/');
				foreach (GameObject root in Engine.Objects.Where(g => g.transform.parent == null && g.activeInHierarchy && g.name == path[0]))
				{
					Transform t = root.transform;
					for (int i = 1; i < path.Length && t != null; i++) t = t.Find(path[i]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			// the loaded level's objects come before those kept from earlier levels
			return Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).OrderBy(g => g.transform.root.gameObject.dontDestroyOnLoad).FirstOrDefault();
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		/// <summary>
		/// A tag that is not defined just gives an empty array here, and null from FindWithTag;
		/// Unity throws for such a tag in both calls.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public Component GetComponent(string typeName) { return go.GetComponent(typeName); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string method) { go.SendMessage(method); }
		public void SendMessage(string method, object value) { go.SendMessage(method, value); }
		public void SendMessage(string method, SendMessageOptions options) { go.SendMessage(method, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { go.SendMessage(method, value, options); }
		public void SendMessageUpwards(string method) { go.SendMessageUpwards(method); }
		public void SendMessageUpwards(string method, object value) { go.SendMessageUpwards(method, value); }
		public void SendMessageUpwards(string method, SendMessageOptions options) { go.SendMessageUpwards(method, options); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) { go.SendMessageUpwards(method, value, options); }
		public void BroadcastMessage(string method) { go.BroadcastMessage(method); }
		public void BroadcastMessage(string method, object value) { go.BroadcastMessage(method, value); }
		public void BroadcastMessage(string method, SendMessageOptions options) { go.BroadcastMessage(method, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { go.BroadcastMessage(method, value, options); }

		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }
		public Animation animation { get { return go.animation; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Light light { get { return go.light; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public HingeJoint hingeJoint { get { return go.hingeJoint; } }
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (go != null && go.activeInHierarchy) Engine.EnabledChanged(this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }

		public Coroutine StartCoroutine(string method, object value)
		{
			object r = Engine.Call(this, method, value, value != null);
			return r is IEnumerator e ? Engine.StartCoroutine(this, e, method) : null;
		}

		public void Invoke(string method, float time) { Engine.AddInvoke(this, method, time, -1f); }

		public void InvokeRepeating(string method, float time, float repeatRate) { Engine.AddInvoke(this, method, time, repeatRate); }

		public void CancelInvoke() { Engine.CancelInvoke(this, null); }

		public void CancelInvoke(string method) { Engine.CancelInvoke(this, method); }

		public bool IsInvoking(string method) { return Engine.IsInvoking(this, method); }

		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
	}
}
