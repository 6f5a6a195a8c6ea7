// Stand-in for the Unity 4 engine API: Application, Resources (over the scene map and the Resources folders), Time, Debug, Screen, Input, PlayerPrefs, WWW.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	// The plain map that stands for scenes and prefabs. One line each: a scene name or a Resources
	// path, then the project's script classes on its root object ("LoginScene InitGameLib LoginSceneManager").
	// A scene's other root objects are written "Scene/ObjectName Class...". '#' starts a comment line.
	// Unless Load or Add is called first, "scenes.map" is read from the nearest folder above the current one (or its src/).
	public static class SceneMap
	{
		public static readonly Dictionary<string, string[]> Entries = new Dictionary<string, string[]>();
		static bool loaded;

		internal static void EnsureLoaded()
		{
			if (loaded) return;
			loaded = true;
			for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
				foreach (string p in new[] { Path.Combine(d.FullName, "scenes.map"), Path.Combine(d.FullName, "src", "scenes.map") })
					if (File.Exists(p)) { Load(p); return; }
		}

		public static void Load(string path)
		{
			loaded = true;
			Entries.Clear();
			foreach (string line in File.ReadAllLines(path))
			{
				string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0 || words[0].StartsWith("#")) continue;
				Entries[words[0]] = words[1..];
			}
		}

		public static void Add(string name, params string[] classNames) { loaded = true; Entries[name] = classNames; }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static bool isPlaying = true;
		public static int targetFrameRate = -1;
		public static string loadedLevelName = "";
		public static bool quitRequested;
		static readonly string root = Path.Combine(Path.GetTempPath(), "unity-standin");
		public static string persistentDataPath = Path.Combine(root, "persistent");
		public static string dataPath = Path.Combine(root, "data");
		public static string streamingAssetsPath = Path.Combine(root, "streaming");

		public static void LoadLevel(string name) { EngineLoop.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineLoop.LoadLevel(name); }
		public static void Quit() { quitRequested = true; }
	}

	public static class Resources
	{
		// the project's Resources folders; default: every folder named Resources under src/ above the current directory
		public static readonly List<string> SearchDirs = new List<string>();
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static void ClearCache() { cache.Clear(); }

		static void FindDirs()
		{
			for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null && SearchDirs.Count == 0; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "src")))
					foreach (string dir in Directory.GetDirectories(Path.Combine(d.FullName, "src"), "Resources", SearchOption.AllDirectories))
						SearchDirs.Add(dir);
		}

		static string FindFile(string path)
		{
			if (SearchDirs.Count == 0) FindDirs();
			foreach (string dir in SearchDirs)
			{
				string p = Path.Combine(dir, path);
				if (File.Exists(p)) return p;
				string folder = Path.GetDirectoryName(p);
				if (!Directory.Exists(folder)) continue;
				string[] files = Directory.GetFiles(folder, Path.GetFileName(p) + ".*");
				if (files.Length > 0) return files[0];
			}
			return null;
		}

		public static Object Load(string path) { return Load(path, null); }

		// A mapped path gives its prefab template; a file gives a TextAsset; anything else a blank placeholder.
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type;
			if (cache.TryGetValue(key, out Object found) && found) return found;
			Object result;
			SceneMap.EnsureLoaded();
			if (type == null || type == typeof(Object))
			{
				string first = path.Split('/')[0];
				type = first == "Image" || first == "Icon" ? typeof(Texture2D) : first == "Sound" ? typeof(AudioClip) : null;
			}
			if (SceneMap.Entries.TryGetValue(path, out string[] classes) && (type == null || type == typeof(GameObject)))
				result = EngineLoop.CreateFromMap(path, classes, true);
			else if ((type == null || type == typeof(TextAsset)) && FindFile(path) is string file)
				result = new TextAsset { name = Path.GetFileName(path), data = File.ReadAllBytes(file) };
			else if (type == null || type == typeof(GameObject))
				result = new GameObject(Path.GetFileName(path)) { isPrefab = true, blank = true };
			else if (type == typeof(TextAsset))
				return null;
			else
				result = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
			result.name = Path.GetFileName(path);
			return cache[key] = result;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Time
	{
		// each frame moves time by this fixed step (times timeScale)
		public static float step = 0.02f;
		static double clock, realClock;
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; private set; }
		public static float time { get { return (float)clock; } }
		internal static double timeAsDouble { get { return clock; } }
		public static float realtimeSinceStartup { get { return (float)realClock; } }

		internal static void Advance()
		{
			frameCount++;
			deltaTime = step * timeScale;
			clock += deltaTime;
			realClock += step;
		}
		internal static void ResetClock() { clock = realClock = 0; frameCount = 0; deltaTime = 0; timeScale = 1f; }
	}

	public static class Debug
	{
		// Quiet stops the console output; Errors keeps every error and exception logged (tests may clear it)
		public static bool Quiet;
		public static readonly List<string> Errors = new List<string>();

		public static void Log(object message) { if (!Quiet) Console.WriteLine(message); }
		public static void LogWarning(object message) { if (!Quiet) Console.WriteLine("Warning: " + message); }
		public static void LogError(object message)
		{
			Errors.Add(message + "");
			if (!Quiet) Console.Error.WriteLine("Error: " + message);
		}
		public static void LogException(Exception e) { LogError(e); }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		// keys held this frame; the host's key command adds to it
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return KeysDown.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }
		internal static void Reset() { KeysDown.Clear(); mousePosition = Vector3.zero; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string keptIn;

		// the host keeps the values in a file, as a phone keeps them between starts: read now, written at each change
		public static void KeepIn(string file)
		{
			keptIn = file;
			values.Clear();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int at = line.LastIndexOf('=');
					values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
				}
		}

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		static void Save()
		{
			if (keptIn == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> e in values) lines.Add(e.Key + "=" + e.Value);
			Directory.CreateDirectory(Path.GetDirectoryName(keptIn));
			File.WriteAllLines(keptIn, lines);
		}
	}

	// No download ever happens: every request ends at once with an error.
	public sealed class WWW
	{
		public WWW(string url) { }
		public bool isDone { get { return true; } }
		public string error { get { return "no network in the engine stand-in"; } }
		public Texture2D texture { get { return new Texture2D(2, 2); } }
	}
}
