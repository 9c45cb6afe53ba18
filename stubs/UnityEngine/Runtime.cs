// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, Debug (the log
// on standard output), PlayerPrefs (a file under persistentDataPath), Resources (the game's Resources
// folder), coroutine yields, WWW.EscapeURL, the Android bridge (unreached in the editor), attributes,
// and Social (game services: reports are logged).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time;
		public static float timeScale = 1f;
		public static int frameCount;
	}

	public enum KeyCode { None, Space }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 800, height = 1280;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int loadedLevel;
		internal static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		internal static string dataPath;

		public static NetworkReachability internetReachability { get { return reachability; } }
		/// <summary>
		/// Always true here, where Unity gives true only when the game runs inside the editor.
		/// </summary>
		public static bool isEditor { get { return true; } }
		public static string identifier { get { return "com.example.rugby"; } }

		public static string persistentDataPath
		{
			get
			{
				// A folder under the system temp path, created on every read, where Unity gives a
				// per-platform folder for the app.
				if (dataPath == null) dataPath = Path.Combine(Path.GetTempPath(), "rugby-data");
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
		}

		/// <summary>At the end of the frame the scene is replaced by the host's builder for that level.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		/// <summary>No browser here: the address goes to the log.</summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Debug
	{
		internal static List<string> log = new List<string>();

		static void Write(string kind, object message)
		{
			string line = kind + message;
			log.Add(line);
			Console.WriteLine(line);
		}

		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.LastIndexOf('\t');
							values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value)); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		internal static List<string> asked = new List<string>();

		/// <summary>Matches the path without the file's last extension, as Unity does.</summary>
		public static Object Load(string path, Type systemTypeInstance = null)
		{
			// The type argument is ignored, and a found file always comes back as a TextAsset
			// holding its text, whatever its kind; Unity loads the asset as its own type and
			// filters by the given type.
			asked.Add(path);
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class WWW
	{
		/// <summary>Form escaping: a space becomes '+', other reserved characters %XX.</summary>
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { throw new PlatformNotSupportedException(className); }
		/// <summary>
		/// The calls do nothing and give the type's default, where on Android Unity calls the Java
		/// method.
		/// </summary>
		public T Call<T>(string method, params object[] args) { return default(T); }
		public void Call(string method, params object[] args) { }
		public T CallStatic<T>(string method, params object[] args) { return default(T); }
		public T GetStatic<T>(string field) { return default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName, int order = 0) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	/// <summary>Game services stand-in: progress reports go to the log and succeed.</summary>
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("ReportProgress: " + achievementID + " " + progress);
			callback(true);
		}
	}
}
