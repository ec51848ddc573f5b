// Stands in for the Unity engine's immediate-mode GUI: draws nothing; text fields give back their
// text. What OnGUI drew this frame (textures, label texts) is listed in GUI.Drawn, and a button is
// pressed only when the host/test names its text in GUI.Press (for one frame).
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle {
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}
	public sealed class GUISkin : Object { }

	public static class GUI {
		public static GUISkin skin;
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
		internal static void Reset() { Drawn.Clear(); Press = null; }
	}
	public static class GUILayout {
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void Label(string text) { GUI.Drawn.Add(text); }
		public static bool Button(string text) { return GUI.Pressed(text); }
	}
}
