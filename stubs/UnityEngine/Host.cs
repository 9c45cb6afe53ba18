// The host's own calls into the engine stand-in: what Unity's player and editor do outside the
// scripts (loading scenes built in code, stepping frames, touches and keys, device settings, the
// editor's gizmo pass) and a reset of all state between tests. Only the example and tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static Dictionary<FieldInfo, object> snapshot;

		/// <summary>
		/// Empties the scene and puts every static field of the stand-ins and of the given assemblies
		/// back to its first value (collections emptied, arrays copied); prefs start in a fresh folder.
		/// </summary>
		public static void Reset(params Assembly[] game)
		{
			Engine.Unload();
			string old = Application.dataPath;
			if (snapshot == null)
			{
				snapshot = new Dictionary<FieldInfo, object>();
				foreach (Type t in game.Concat(new[] { typeof(Host).Assembly }).SelectMany(a => a.GetTypes()))
					if (t != typeof(Host) && !t.Name.StartsWith("<") && !t.ContainsGenericParameters)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly) snapshot[f] = f.GetValue(null);
			}
			foreach (KeyValuePair<FieldInfo, object> p in snapshot)
			{
				object v = p.Value;
				if (v is Array) v = ((Array)v).Clone();
				else if (v is IEnumerable && !(v is string)) v = Activator.CreateInstance(v.GetType());
				p.Key.SetValue(null, v);
			}
			if (old != null && Directory.Exists(old)) Directory.Delete(old, true);
			Application.dataPath = Path.Combine(Path.GetTempPath(), "rugby-" + Guid.NewGuid().ToString("N"));
		}

		public static void Register(int level, Action builder) { Engine.builders[level] = builder; }

		public static void LoadLevel(int level) { Engine.Load(level); }

		public static void Step(float seconds = 1 / 60f) { Engine.Frame(seconds); }

		/// <summary>Plays frames of 1/60 s for this long in real (unscaled) time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += 1 / 60f) Step();
		}

		public static IEnumerable<GameObject> Objects { get { return Engine.objects.ToList(); } }

		public static void Touch(Vector2 screen)
		{
			Input.touches.Clear();
			Input.touches.Add(new Touch { position = screen });
		}

		/// <summary>A touch on the screen point that shows this world point through the main camera.</summary>
		public static void TouchWorld(Vector2 world) { Touch(Camera.main.WorldToScreenPoint(world)); }

		public static void Release() { Input.touches.Clear(); }

		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

		public static void SetReachability(NetworkReachability r) { Application.reachability = r; }

		public static IList<string> Log { get { return Debug.log; } }

		/// <summary>The Resources paths the scripts asked for, in order.</summary>
		public static IList<string> ResourcesAsked { get { return Resources.asked; } }

		/// <summary>The game's Resources folder on disk.</summary>
		public static string ResourcesFolder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static IList<string> Fired(Animator a) { return a.fired; }

		/// <summary>The animator's table: pairs of trigger and the state it leads to.</summary>
		public static void SetStates(Animator a, params string[] triggerThenState)
		{
			for (int i = 0; i + 1 < triggerThenState.Length; i += 2) a.transitions[triggerThenState[i]] = triggerThenState[i + 1];
		}

		public static int Plays(AudioSource s) { return s.plays; }

		public static int Dirtied(UI.Graphic g) { return g.dirtied; }

		/// <summary>The editor's gizmo pass over the scene; returns what was drawn.</summary>
		public static IList<string> DrawGizmos()
		{
			Gizmos.drawn.Clear();
			foreach (MonoBehaviour mb in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (mb.enabled) Engine.Call(mb, "OnDrawGizmos");
			return Gizmos.drawn;
		}

		/// <summary>The ad network has (or has not) a video to serve.</summary>
		public static void SetVideoFill(bool fill) { RGPlugins.AdMediation.RGAdSupportManager.fill = fill; }

		/// <summary>A test's own call: the store charges the next purchase.</summary>
		public static void ApproveNextPurchase() { Unibill.Unibiller.approveNext = true; }

		/// <summary>The device's settings forbid in-app purchases.</summary>
		public static void RestrictBilling(bool restricted) { Unibill.Unibiller.restricted = restricted; }
	}
}
