// Stands in for the Unity engine's immediate-mode GUI: draws nothing, buttons are never pressed,
// text fields give back their text. What OnGUI drew this frame (textures, label texts) is listed in
// GUI.Drawn, and a host/test presses a button for one frame by its text (GUI.Press).
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
	public class GUIStyle {
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}
	public sealed class GUISkin : Object {
		public Font font;
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle();
	}

	public static class GUI {
		static GUISkin s_Default = new GUISkin { name = "Default skin" }, s_Skin;
		public static GUISkin skin { get { return s_Skin ?? s_Default; } set { s_Skin = value; } }
		public static int depth;
		public static List<object> Drawn = new List<object>();
		public static string Press;
		internal static bool Pressed(string text) { if(Press == null || text != Press) return false; Press = null; return true; }
		public static void Label(Rect r, string text) { Drawn.Add(text); }
		public static void Label(Rect r, string text, GUIStyle style) { Drawn.Add(text); }
		public static bool Button(Rect r, string text) { return Pressed(text); }
		public static void DrawTexture(Rect r, Texture image) { Drawn.Add(image); }
		public static string TextField(Rect r, string text) { return text; }
		public static string TextField(Rect r, string text, int maxLength) { return text; }
		internal static void Reset() { s_Skin = null; depth = 0; Drawn.Clear(); Press = null; }
	}
	public sealed class GUILayoutOption { }
	public static class GUILayout {
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void EndHorizontal() { }
		public static void Label(string text, params GUILayoutOption[] o) { GUI.Drawn.Add(text); }
		public static bool Button(string text, params GUILayoutOption[] o) { return GUI.Pressed(text); }
	}
}
