// Stands in for the Unity engine's Resources: every path answers a blank placeholder of the kind
// the game expects there, the same object each time.
using System;

namespace UnityEngine {
	public static class Resources {
		// Folders (path parts) whose untyped loads are pictures, and those that hold fonts.
		public static string[] PictureFolders = { "Language", "Story", "ServerMessage", "Texture", "Textures", "Picture", "Pictures", "GUI" };
		public static string[] FontFolders = { "Font", "Fonts" };
		public static Object Load(string path) { return Load(path, null); }
		public static Object Load(string path, Type type) {
			if(string.IsNullOrEmpty(path)) return null;
			string[] parts = path.Split('/');
			string last = parts[parts.Length - 1];
			if(type == null || type == typeof(Object)) {
				type = typeof(GameObject);
				for(int i = 0; i < parts.Length - 1; i++) {
					if(Array.IndexOf(PictureFolders, parts[i]) >= 0) type = typeof(Texture2D);
					if(Array.IndexOf(FontFolders, parts[i]) >= 0) type = typeof(Font);
				}
			}
			if(type == typeof(Texture)) type = typeof(Texture2D);
			string key = type.FullName + ":" + path;
			if(Engine.ResourceCache.TryGetValue(key, out var o) && o) return o;
			if(type == typeof(GameObject)) {
				var g = new GameObject(last, true) { m_Placeholder = true };
				if(Engine.Prefabs.TryGetValue(path, out var fill)) fill(g);
				o = g;
			}
			else if(typeof(Component).IsAssignableFrom(type)) o = new GameObject(last, true) { m_Placeholder = true }.GetComponent(type);
			else if(type.IsAbstract) return null;
			else { o = (Object)Activator.CreateInstance(type, true); o.name = last; o.OnBlank(); }
			return Engine.ResourceCache[key] = o;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}
}
