// Stands in for the Unity engine's Resources: every path answers a blank placeholder of the kind
// the game expects there, the same object each time.
using System;

namespace UnityEngine {
	public static class Resources {
		// Untyped loads: pictures from these folders (path parts), fonts from Font, else prefabs.
		static readonly string[] s_PictureFolders = { "Language", "ServerMessage" };
		public static Object Load(string path) {
			if(string.IsNullOrEmpty(path)) return null;
			string[] parts = path.Split('/');
			Type type = typeof(GameObject);
			for(int i = 0; i < parts.Length - 1; i++) {
				if(Array.IndexOf(s_PictureFolders, parts[i]) >= 0) type = typeof(Texture2D);
				if(parts[i] == "Font") type = typeof(Font);
			}
			return Load(path, type);
		}
		public static Object Load(string path, Type type) {
			if(string.IsNullOrEmpty(path)) return null;
			if(type == typeof(Texture)) type = typeof(Texture2D);
			string key = type.FullName + ":" + path, last = path.Substring(path.LastIndexOf('/') + 1);
			if(Engine.ResourceCache.TryGetValue(key, out var o) && o) return o;
			if(type == typeof(GameObject)) {
				var g = new GameObject(last, true) { m_Placeholder = true };
				if(Engine.Prefabs.TryGetValue(path, out var fill)) fill(g);
				o = g;
			}
			else { o = (Object)Activator.CreateInstance(type, true); o.name = last; o.OnBlank(); }
			return Engine.ResourceCache[key] = o;
		}
	}
}
