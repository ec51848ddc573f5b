// Stands in for the Unity engine: Time, Debug, Application, Screen, Input, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class Time {
		static float s_LevelLoad, s_TimeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - s_LevelLoad; } }
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
		internal static void Advance(float ft) { unscaledDeltaTime = ft; deltaTime = ft * s_TimeScale; time += deltaTime; realtimeSinceStartup += ft; }
		internal static void LevelLoaded() { s_LevelLoad = time; }
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = s_LevelLoad = 0f; s_TimeScale = 1f; frameCount = 0; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }
	public static class Debug {
		// Every line logged, for the host (tests read it); also written to the console.
		public static event Action<string, LogType> Logged;
		static void Write(object m, LogType t) {
			string s = m == null ? "Null" : m.ToString();
			lock(typeof(Debug)) (t == LogType.Log ? Console.Out : Console.Error).WriteLine((t == LogType.Log ? "" : t + ": ") + s);
			Logged?.Invoke(s, t);
		}
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void Log(object message, Object context) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogWarning(object message, Object context) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogError(object message, Object context) { Write(message, LogType.Error); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public static class Application {
		public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate = -1;
		public static bool isPlaying { get { return true; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { int i = 0; foreach(var k in Engine.Scenes.Keys) if(i++ == index) { Engine.RequestLoad(k); return; } }
		public static void Quit() { Engine.RequestQuit(); }
		public static void OpenURL(string url) { Engine.OpenedURLs.Add(url); Debug.Log("OpenURL " + url); }
	}

	public struct Resolution { public int width, height, refreshRate; }
	public static class Screen {
		public static int width = 1280, height = 720;
		public static bool fullScreen, showCursor = true, lockCursor;
		public static int sleepTimeout = -2;
		public static Resolution[] resolutions = {
			new Resolution { width = 800, height = 480, refreshRate = 60 },
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Input reads what the host sets: PressKey/SetKey, SetMouseButton, mousePosition, touches.
	public static class Input {
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>(), s_Press = new HashSet<KeyCode>(), s_Release = new HashSet<KeyCode>();
		static bool[] s_Mouse = new bool[3], s_MousePrev = new bool[3], s_MouseNow = new bool[3], s_MouseClick = new bool[3];
		public static Vector3 mousePosition;
		public static List<Touch> touchList = new List<Touch>();
		// Host: key goes down at the next frame (GetKeyDown true that frame) and up the frame after.
		public static void PressKey(KeyCode k) { lock(s_Press) s_Press.Add(k); }
		// Host: hold or let go of a key from the next frame on.
		public static void SetKey(KeyCode k, bool down) { lock(s_Press) { if(down) s_Press.Add(k); else s_Release.Add(k); if(down) s_Hold.Add(k); else s_Hold.Remove(k); } }
		static HashSet<KeyCode> s_Hold = new HashSet<KeyCode>();
		// Host: mouse button held or not from the next frame on (a press and release before it still clicks).
		public static void SetMouseButton(int b, bool down) { lock(s_Press) { s_Mouse[b] = down; if(down) s_MouseClick[b] = true; } }
		internal static void BeginFrame() {
			lock(s_Press) {
				s_Down.Clear(); s_Up.Clear();
				foreach(var k in s_Held) if(!s_Hold.Contains(k) && !s_Press.Contains(k)) s_Up.Add(k);
				s_Held.RemoveWhere(k => !s_Hold.Contains(k));
				foreach(var k in s_Press) if(s_Held.Add(k)) s_Down.Add(k);
				s_Press.Clear(); s_Release.Clear();
				for(int i = 0; i < 3; i++) {
					s_MousePrev[i] = s_MouseNow[i];
					s_MouseNow[i] = s_Mouse[i] || (s_MouseClick[i] && !s_MousePrev[i]);
					s_MouseClick[i] = false;
				}
			}
		}
		internal static void Reset() {
			lock(s_Press) { s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_Press.Clear(); s_Release.Clear(); s_Hold.Clear(); }
			s_Mouse = new bool[3]; s_MousePrev = new bool[3]; s_MouseNow = new bool[3]; s_MouseClick = new bool[3];
			mousePosition = Vector3.zero; touchList.Clear();
		}
		public static bool GetKey(KeyCode k) { return s_Held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return s_Down.Contains(k); }
		public static bool GetMouseButton(int b) { return s_MouseNow[b]; }
		public static bool GetMouseButtonDown(int b) { return s_MouseNow[b] && !s_MousePrev[b]; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int i) { return touchList[i]; }
		public static Touch[] touches { get { return touchList.ToArray(); } }
	}

	// Kept in <persistentDataPath>/PlayerPrefs.txt: loaded on first use, written on every change.
	public static class PlayerPrefs {
		static Dictionary<string, string> s_Values;
		static string s_Path;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values {
			get {
				if(s_Values != null && s_Path == FilePath) return s_Values;
				s_Values = new Dictionary<string, string>(); s_Path = FilePath;
				if(File.Exists(FilePath))
					foreach(var line in File.ReadAllLines(FilePath)) {
						int t = line.IndexOf('\t');
						if(t > 0) s_Values[Unescape(line.Substring(0, t))] = Unescape(line.Substring(t + 1));
					}
				return s_Values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) {
			var b = new System.Text.StringBuilder();
			for(int i = 0; i < s.Length; i++) {
				if(s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
				else b.Append(s[i]);
			}
			return b.ToString();
		}
		internal static void Reload() { s_Values = null; }
		public static void Save() {
			if(s_Values == null || s_Path != FilePath) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			var lines = new List<string>();
			foreach(var kv in s_Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
		static void Set(string k, string v) { Values[k] = v; Save(); }
		public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
		static string Get(string key, char kind) { return Values.TryGetValue(key, out var v) && v.Length > 0 && v[0] == kind ? v.Substring(1) : null; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int def) { var v = Get(key, 'i'); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : def; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float def) { var v = Get(key, 'f'); return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : def; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string def) { return Get(key, 's') ?? def; }
	}
}
