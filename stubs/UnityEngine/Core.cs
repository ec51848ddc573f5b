// Stands in for the Unity engine: Time, Debug, Application, Screen, Input, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Time {
		static float s_LevelLoad, s_TimeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - s_LevelLoad; } }
		public static float fixedDeltaTime = 0.02f;
		internal static int frameCount;
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
		// One frame of ft real seconds: game time moves by ft scaled.
		internal static void Advance(float ft) { deltaTime = ft * s_TimeScale; time += deltaTime; realtimeSinceStartup += ft; }
		internal static void LevelLoaded() { s_LevelLoad = time; }
		internal static void Reset() { time = deltaTime = realtimeSinceStartup = s_LevelLoad = 0f; s_TimeScale = 1f; frameCount = 0; }
	}

	// Writes to the console (warnings and errors to stderr, with their kind).
	public static class Debug {
		static void Write(object m, string kind) {
			string s = m == null ? "Null" : m.ToString();
			lock(typeof(Debug)) (kind == null ? Console.Out : Console.Error).WriteLine(kind + s);
		}
		public static void Log(object message) { Write(message, null); }
		public static void LogWarning(object message) { Write(message, "Warning: "); }
		public static void LogError(object message) { Write(message, "Error: "); }
	}

	public enum RuntimePlatform { WindowsPlayer, Android }
	public static class Application {
		public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void Quit() { Engine.RequestQuit(); }
		// Opens nothing: the host reads what was asked in Engine.OpenedURLs.
		public static void OpenURL(string url) { Engine.OpenedURLs.Add(url); Debug.Log("OpenURL " + url); }
	}

	public struct Resolution { public int width, height; }
	public static class Screen {
		public static int width = 1280, height = 720;
		public static bool showCursor = true;
		public static int sleepTimeout = -2;   // the system's setting
		// The stand-in's display has one mode: the current size.
		public static Resolution[] resolutions { get { return new[] { new Resolution { width = width, height = height } }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
	}

	public enum KeyCode { Return, Escape, X, UpArrow, DownArrow, RightArrow, LeftArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch {
		public int fingerId { get; }
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	// Input reads the keys that the host presses (PressKey). No mouse button is ever down (mousePosition
	// stays zero), and the player's screen gives no touches (the touch screen is read through TouchDevice).
	public static class Input {
		static HashSet<KeyCode> s_Press = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		// Host: the key goes down at the next frame (GetKey/GetKeyDown true that frame) and up after it.
		public static void PressKey(KeyCode k) { lock(s_Press) s_Press.Add(k); }
		internal static void BeginFrame() {
			lock(s_Press) {
				s_Down = s_Press; s_Press = new HashSet<KeyCode>();
			}
		}
		internal static void Reset() {
			lock(s_Press) { s_Press.Clear(); s_Down.Clear(); }
		}
		public static bool GetKey(KeyCode k) { return s_Down.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return s_Down.Contains(k); }
		public static bool GetMouseButton(int b) { return false; }
		public static bool GetMouseButtonDown(int b) { return false; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int i) { throw new ArgumentException("Index out of bounds."); }
	}

	// Kept in <persistentDataPath>/PlayerPrefs.json: loaded on first use, written on every change.
	// Each value is stored with its kind (i, f, s) first; a get of another kind gives the default.
	public static class PlayerPrefs {
		static Dictionary<string, string> s_Values;
		static string s_Path;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, string> Values {
			get {
				if(s_Values == null || s_Path != FilePath) {
					s_Path = FilePath;
					s_Values = File.Exists(s_Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(s_Path)) : new Dictionary<string, string>();
				}
				return s_Values;
			}
		}
		internal static void Reload() { s_Values = null; }
		static void Set(string k, string v) {
			Values[k] = v;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(s_Path, JsonSerializer.Serialize(s_Values));
		}
		public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
		static string Get(string key, char kind) { return Values.TryGetValue(key, out var v) && v.Length > 0 && v[0] == kind ? v.Substring(1) : null; }
		public static int GetInt(string key, int def) { var v = Get(key, 'i'); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : def; }
		public static float GetFloat(string key, float def) { var v = Get(key, 'f'); return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : def; }
		public static string GetString(string key, string def) { return Get(key, 's') ?? def; }
	}
}
