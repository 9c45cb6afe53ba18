// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour) and its player loop. No renderer; the only physics is Physics2D's trigger contacts.
// It runs the scripts' life cycle by reflection, as Unity documents it. The host drives it through Host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(b, null)) return !Alive(a);
			if (ReferenceEquals(a, null)) return !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		internal virtual void OnClone() { }

		/// <summary>
		/// GameObjects and components are destroyed at once here, and OnDestroy is never called.
		/// Unity defers destruction until after the current Update loop and then calls OnDestroy.
		/// </summary>
		public static void Destroy(Object o)
		{
			GameObject go = o as GameObject;
			if (go != null) { Engine.DestroyTree(go); return; }
			Component c = o as Component;
			if (c != null && !c.destroyed)
			{
				if (c is MonoBehaviour && c.gameObject.activeInHierarchy && ((Behaviour)c).enabled) Engine.Call(c, "OnDisable");
				c.gameObject.components.Remove(c);
				Engine.Forget(c);
			}
			if (!ReferenceEquals(o, null)) o.destroyed = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects.ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.objects.Add(this);
			foreach (Type t in types)
				if (t != typeof(RectTransform)) AddComponent(t);
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			List<MonoBehaviour> before = was ? Engine.Behaviours(this) : null;
			active = value;
			if (was && !value) Engine.Deactivated(before);
			else if (!was && activeInHierarchy && !Engine.loading) Engine.Activated(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (!Engine.loading && activeInHierarchy) Engine.Wake(c as MonoBehaviour);
			return c;
		}

		internal Component AddClone(Component c)
		{
			Attach(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			// Unity sends no messages to inactive objects, but this stub calls the receivers
			// whatever the object's active state.
			if (!Engine.Send(this, methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			// Only the exact name is matched, while Unity's Find also accepts a path with slashes.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && gameObject.activeInHierarchy)
				{
					if (value) Engine.Call(mb, "OnEnable");
					else Engine.Call(mb, "OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Time.time + time, repeat = -1 }); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == (object)this); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.Find(GetType(), methodName, 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.Start(this, methodName, (IEnumerator)m.Invoke(this, null));
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, null, routine); }

		public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal int frame;
	}

	/// <summary>The engine's scene and player loop; the host reaches it through Host.</summary>
	internal static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float at, repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Action> later = new List<Action>();
		internal static Dictionary<int, Action> builders = new Dictionary<int, Action>();
		internal static bool loading;
		internal static int pendingLevel = -1;

		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(All).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
			return methods[key] = found;
		}

		internal static bool Call(object target, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = withArg ? Find(target.GetType(), name, 1) : null;
			object[] args = m != null ? new[] { arg } : null;
			if (m == null) m = Find(target.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(target, args);
				if (r is IEnumerator) Start((MonoBehaviour)target, null, (IEnumerator)r);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
			return true;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				any |= Call(mb, name, value, true);
			return any;
		}

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToList())
				foreach (GameObject g in Tree(c.gameObject)) yield return g;
		}

		internal static List<MonoBehaviour> Behaviours(GameObject root)
		{
			return Tree(root).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (mb == null || mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.isEnabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void Activated(GameObject root)
		{
			foreach (MonoBehaviour mb in Behaviours(root)) Wake(mb);
		}

		internal static void Deactivated(List<MonoBehaviour> was)
		{
			foreach (MonoBehaviour mb in was)
			{
				if (mb.gameObject.activeInHierarchy) continue;
				routines.RemoveAll(r => r.owner == mb);
				if (mb.awoken && mb.isEnabled) Call(mb, "OnDisable");
			}
		}

		internal static void Forget(Component c)
		{
			invokes.RemoveAll(i => i.target == (object)c);
			routines.RemoveAll(r => r.owner == (object)c);
		}

		internal static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			List<MonoBehaviour> was = go.activeInHierarchy ? Behaviours(go) : new List<MonoBehaviour>();
			foreach (GameObject g in Tree(go).ToList())
			{
				g.destroyed = true;
				objects.Remove(g);
				foreach (Component c in g.components) { c.destroyed = true; Forget(c); }
			}
			Deactivated(was);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		internal static Coroutine Start(MonoBehaviour owner, string name, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, name = name, routine = routine };
			routines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); more = false; }
			if (!more) { routines.Remove(c); return; }
			c.wait = c.routine.Current;
			c.frame = Time.frameCount;
			WaitForSeconds w = c.wait as WaitForSeconds;
			if (w != null) c.resumeAt = Time.time + w.seconds;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToList())
			{
				if (!routines.Contains(c)) continue;
				bool due = c.wait is WaitForEndOfFrame ? endOfFrame : c.wait is WaitForSeconds ? !endOfFrame && Time.time >= c.resumeAt : !endOfFrame && c.frame < Time.frameCount;
				if (due) Advance(c);
			}
		}

		internal static Object Clone(Object original, Vector3? position = null, Quaternion? rotation = null)
		{
			Component comp = original as Component;
			GameObject src = comp != null ? comp.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component) CopyFields((Component)p.Key, (Component)p.Value, map);
			copy.transform.position = position ?? src.transform.position;
			copy.transform.rotation = rotation ?? src.transform.rotation;
			if (copy.activeInHierarchy && !loading) Activated(copy);
			return comp != null ? map[comp] : copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.active = src.active;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.parent = parent;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = go.AddClone((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Transform) { ((Transform)src).CopyTo((Transform)dst); return; }
			// Every field is copied, including private and non-serialized ones, while Unity's
			// Instantiate copies only serialized fields.
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All))
					f.SetValue(dst, Remap(f.GetValue(src), map));
			if (src is Behaviour) ((Behaviour)dst).isEnabled = ((Behaviour)src).isEnabled;
			dst.OnClone();
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null) return map.ContainsKey(o) ? map[o] : o;
			Array a = value as Array;
			if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// Any other value, a List included, is returned as it stands, so the clone shares it
			// with the original. Unity copies serialized lists and remaps their Objects into the
			// clone.
			return value;
		}

		/// <summary>Destroys the whole scene.</summary>
		internal static void Unload()
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyTree(go);
			objects.Clear();
			invokes.Clear();
			routines.Clear();
		}

		internal static void Load(int level)
		{
			Unload();
			Application.loadedLevel = level;
			loading = true;
			try { builders[level](); }
			finally { loading = false; }
			foreach (GameObject go in objects.ToList())
				if (go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
						if (!mb.awoken) Wake(mb);
			foreach (GameObject go in objects.ToList())
				if (go.activeInHierarchy) Send(go, "OnLevelWasLoaded", level);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
		}

		static bool Running(MonoBehaviour mb) { return mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy; }

		static void Each(string method)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.started && Running(mb)) Call(mb, method);
		}

		internal static void Frame(float dt)
		{
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in Live())
				if (mb.awoken && !mb.started && Running(mb))
				{
					mb.started = true;
					Call(mb, "Start");
				}
			// FixedUpdate and the physics step run exactly once per frame here, whatever dt is.
			// Unity runs them zero or more times per frame at the fixed timestep.
			Each("FixedUpdate");
			Physics2D.Step();
			Each("Update");
			foreach (Invocation i in invokes.OrderBy(i => i.at).ToList())
			{
				if (!invokes.Contains(i) || i.at > Time.time) continue;
				if (i.repeat >= 0) i.at += Math.Max(i.repeat, 0.0001f);
				else invokes.Remove(i);
				if (!Call(i.target, i.method))
					Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
			Resume(false);
			Each("LateUpdate");
			Resume(true);
			List<Action> due = later.ToList();
			later.Clear();
			due.ForEach(a => a());
			Input.keysDown.Clear();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				Load(level);
			}
		}
	}
}
