// Stands in for the Unity engine's player loop: the host API (scenes, frames, placeholders), object
// lifetime, messages, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		// Host: Resources path -> fills that placeholder prefab (the scripts its asset carries).
		public static Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();
		public static float FrameTime = 1f / 30f;
		public static bool HasQuit { get; private set; }
		public static List<string> OpenedURLs = new List<string>();   // what Application.OpenURL was asked
		public static List<Exception> Exceptions = new List<Exception>(); // what game code threw (logged too)
		const int PlaceholderArrayLength = 11;                        // entries in a placeholder's blank arrays
		// Other stand-ins (network) run here once per frame before the scripts, and clear their state on Reset.
		internal static event Action HostUpdate, ResetHooks;
		internal static readonly Dictionary<string, Object> ResourceCache = new Dictionary<string, Object>();

		static List<GameObject> s_Objects = new List<GameObject>();
		static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		class Inv { public MonoBehaviour mb; public string name; public float at; }
		static List<Inv> s_Invokes = new List<Inv>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<Object> s_DestroyQueue = new List<Object>();
		static string s_PendingLoad;
		static bool s_QuitPending;
		static float s_FixedTime;

		public static IEnumerable<GameObject> AllGameObjects() { return s_Objects.ToArray(); }
		internal static void Register(GameObject go) { s_Objects.Add(go); }

		public static void Reset() {
			foreach(var go in s_Objects.ToArray()) if(!go.m_Dead && go.transform.parent == null) DestroyNow(go);
			s_Objects.Clear(); s_Behaviours.Clear(); s_Invokes.Clear(); s_Coroutines.Clear(); s_DestroyQueue.Clear();
			ResourceCache.Clear(); OpenedURLs.Clear(); Exceptions.Clear();
			s_PendingLoad = null; s_QuitPending = false; HasQuit = false; s_FixedTime = 0f;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); GUI.Reset();
			Screen.SetResolution(1280, 720, false);
			Random.s_Rand = new System.Random(1);   // runs after a Reset repeat
			Application.loadedLevelName = "";
			ResetHooks?.Invoke();
		}

		public static void LoadScene(string name) { DoLoad(name); }
		public static GameObject Placeholder(string name) { return new GameObject(name) { m_Placeholder = true }; }

		public static void Step(int frames) { for(int i = 0; i < frames && !HasQuit; i++) Step(); }
		public static void RunFor(float seconds) {
			float end = Time.realtimeSinceStartup + seconds - FrameTime * 0.5f;
			while(!HasQuit && Time.realtimeSinceStartup < end) Step();
		}
		// Real time at fps frames a second until the game quits.
		public static void Run(int fps) {
			FrameTime = 1f / fps;
			var sw = System.Diagnostics.Stopwatch.StartNew();
			for(long frame = 1; !HasQuit; frame++) {
				Step();
				long due = (long)(frame * 1000.0 / fps) - sw.ElapsedMilliseconds;
				if(due > 0) System.Threading.Thread.Sleep((int)due);
			}
		}

		public static void Step() {
			if(HasQuit) return;
			Input.BeginFrame();
			Time.Advance(FrameTime);
			HostUpdate?.Invoke();
			while(s_FixedTime + Time.fixedDeltaTime <= Time.time) {
				s_FixedTime += Time.fixedDeltaTime;
				float dt = Time.deltaTime; Time.deltaTime = Time.fixedDeltaTime;
				ForEachRunning("FixedUpdate");
				Time.deltaTime = dt;
			}
			foreach(var mb in s_Behaviours.ToArray()) if(Running(mb) && !mb.m_Started) { mb.m_Started = true; Call(mb, "Start"); }
			ForEachRunning("Update");
			foreach(var iv in s_Invokes.ToArray()) {
				if(iv.at > Time.time) continue;
				s_Invokes.Remove(iv);
				if(iv.mb) Call(iv.mb, iv.name);
			}
			ResumeCoroutines();
			ForEachRunning("LateUpdate");
			GUI.Drawn.Clear();
			ForEachRunning("OnGUI");
			GUI.Press = null;
			var dead = s_DestroyQueue.ToArray(); s_DestroyQueue.Clear();
			foreach(var o in dead) DestroyNow(o);
			if(s_PendingLoad != null) { var n = s_PendingLoad; s_PendingLoad = null; DoLoad(n); }
			if(s_QuitPending) {
				s_QuitPending = false;
				foreach(var mb in s_Behaviours.ToArray()) if(mb && mb.m_Awoken) Call(mb, "OnApplicationQuit");
				HasQuit = true;
			}
			Time.frameCount++;
			s_Behaviours.RemoveAll(m => m.m_Dead);
		}

		static bool Running(MonoBehaviour mb) { return !mb.m_Dead && mb.m_Awoken && mb.enabled && mb.m_GO.m_Active; }
		static void ForEachRunning(string method) {
			foreach(var mb in s_Behaviours.ToArray()) if(Running(mb) && mb.m_Started) Call(mb, method);
		}

		internal static void RequestLoad(string name) { s_PendingLoad = name; }
		internal static void RequestQuit() { s_QuitPending = true; }
		// Scene objects go (kept ones stay), then the host's table builds the named scene.
		static void DoLoad(string name) {
			Action build;
			if(!Scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the host's scene table"); return; }
			foreach(var go in s_Objects.ToArray()) if(!go.m_Dead && !go.m_Kept && go.transform.parent == null) DestroyNow(go);
			s_Objects.RemoveAll(g => g.m_Dead);
			s_DestroyQueue.RemoveAll(o => o.m_Dead);
			Application.loadedLevelName = name;
			Time.LevelLoaded();
			build();
		}

		// ---- lifetime ----
		internal static void ComponentAdded(Component c) {
			if(c is MonoBehaviour mb) { s_Behaviours.Add(mb); if(c.m_GO.m_Active) Wake(mb); }
		}
		static void Wake(MonoBehaviour mb) { if(!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake"); } }
		// Activation wakes the object's scripts; deactivation stops their coroutines.
		internal static void ActiveChanged(GameObject go, bool active) {
			if(go.m_Asset) return;
			foreach(var c in go.m_Comps.ToArray())
				if(c is MonoBehaviour mb && !mb.m_Dead) { if(active) Wake(mb); else StopCoroutines(mb); }
		}
		internal static void QueueDestroy(Object o) {
			if(o.m_DestroyQueued) return;
			o.m_DestroyQueued = true;
			s_DestroyQueue.Add(o);
		}
		internal static void DestroyNow(Object o) {
			if(o.m_Dead) return;
			if(o is GameObject go) {
				foreach(var ch in go.transform.m_Children.ToArray()) DestroyNow(ch.gameObject);
				foreach(var c in go.m_Comps.ToArray()) if(!(c is Transform)) DestroyNow(c);
				go.transform.SetParentRaw(null);
				go.transform.m_Dead = true; go.m_Dead = true;
				s_Objects.Remove(go);
			} else if(o is Transform tr) {
				DestroyNow(tr.gameObject);
			} else if(o is Component c) {
				// The script is only marked dead and loses its coroutines; no OnDestroy message is
				// sent to it, unlike Unity, which sends OnDestroy to a destroyed script.
				if(c is MonoBehaviour mb) StopCoroutines(mb);
				c.m_Dead = true;
				c.m_GO?.m_Comps.Remove(c);
			} else o.m_Dead = true;
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string name, float t) {
			s_Invokes.Add(new Inv { mb = mb, name = name, at = Time.time + t });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name) {
			s_Invokes.RemoveAll(iv => iv.mb == mb && iv.name == name);
		}

		// ---- coroutines: run to their first yield at once, then resumed once a frame after Update ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine) {
			if(!mb.m_GO.m_Active && !mb.m_GO.m_Asset) { Debug.LogWarning("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!"); return null; }
			var co = new Coroutine { m_Routine = routine, m_Owner = mb };
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co) {
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch(Exception e) { Report(e); more = false; }
			if(!more || co.m_Owner.m_Dead) { s_Coroutines.Remove(co); return; }
			co.m_Wait = co.m_Routine.Current; co.m_Frame = Time.frameCount;
			if(co.m_Wait is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
		}
		// Each waits for its seconds (scaled time), its WWW to be done, or (null) the next frame.
		static void ResumeCoroutines() {
			foreach(var co in s_Coroutines.ToArray()) {
				if(!s_Coroutines.Contains(co)) continue;
				if(co.m_Owner.m_Dead) { s_Coroutines.Remove(co); continue; }
				object w = co.m_Wait;
				bool go = co.m_Frame != Time.frameCount && (w is WaitForSeconds ? Time.time >= co.m_WaitUntil : !(w is WWW www) || www.isDone);
				if(go) Advance(co);
			}
		}
		internal static void StopCoroutines(MonoBehaviour mb) { s_Coroutines.RemoveAll(co => co.m_Owner == (object)mb); }

		// ---- messages (private methods too; the overload chosen by the argument's type) ----
		static Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();
		static MethodInfo[] Methods(Type t, string name) {
			string key = t.FullName + ":" + name;
			if(s_Methods.TryGetValue(key, out var ms)) return ms;
			var l = new List<MethodInfo>();
			for(var bt = t; bt != null && bt != typeof(MonoBehaviour); bt = bt.BaseType)
				foreach(var m in bt.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(m.Name == name && m.GetParameters().Length <= 1 && !l.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) l.Add(m);
			return s_Methods[key] = l.ToArray();
		}
		// The exact parameter type first, then one the argument fits, then no parameter.
		static MethodInfo Pick(MethodInfo[] ms, object arg) {
			MethodInfo exact = null, assignable = null, none = null;
			foreach(var m in ms) {
				var ps = m.GetParameters();
				if(ps.Length == 0) { none = none ?? m; continue; }
				Type pt = ps[0].ParameterType;
				if(arg == null) { if(!pt.IsValueType) assignable = assignable ?? m; }
				else if(arg.GetType() == pt) exact = exact ?? m;
				else if(pt.IsInstanceOfType(arg)) assignable = assignable ?? m;
			}
			if(arg == null) return none ?? assignable;
			return exact ?? assignable ?? none;
		}
		// Runs the method if the script has one; false if not.
		static bool Call(MonoBehaviour mb, string name, object arg = null) {
			var m = Pick(Methods(mb.GetType(), name), arg);
			if(m == null) return false;
			try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch(TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}
		internal static bool SendMessage(GameObject go, string name, object arg) {
			bool any = false;
			foreach(var c in go.m_Comps.ToArray())
				if(c is MonoBehaviour mb && !mb.m_Dead) any |= Call(mb, name, arg);
			return any;
		}
		internal static void Report(Exception e) {
			if(Exceptions.Count < 1000) Exceptions.Add(e);
			Debug.LogError(e.ToString());
		}

		// ---- placeholders ----
		internal static string BlankName(string n) { return n != null && n.Length > 3 ? n : (n ?? "") + "_blank"; }
		// A component joining a placeholder gets blanks in the public fields a scene would have filled.
		internal static void FillPlaceholderFields(Component c) {
			c.OnPlaceholder();
			if(!(c is MonoBehaviour)) return;
			foreach(var f in SerializedFields(c.GetType())) {
				Type ft = f.FieldType;
				if(ft.IsArray) {
					var et = ft.GetElementType();
					var cur = f.GetValue(c) as Array;
					if(!IsBlankable(et) || (cur != null && cur.Length > 0)) continue;
					var a = Array.CreateInstance(et, PlaceholderArrayLength);
					for(int i = 0; i < a.Length; i++) a.SetValue(Blank(et, f.Name + "_" + i, c.m_GO), i);
					f.SetValue(c, a);
				} else if(IsBlankable(ft) && !(f.GetValue(c) is Object o && o)) f.SetValue(c, Blank(ft, f.Name, c.m_GO));
			}
		}
		// The fields a scene or prefab keeps: public, not static or readonly.
		static IEnumerable<FieldInfo> SerializedFields(Type t) {
			for(; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach(var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if(!f.IsInitOnly) yield return f;
		}
		static bool IsBlankable(Type t) {
			return typeof(Object).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t) && t != typeof(Object) && t != typeof(Component);
		}
		static Object Blank(Type t, string name, GameObject owner) {
			name = BlankName(name);
			if(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) {
				var g = new GameObject(name, owner.m_Asset) { m_Placeholder = true };
				g.transform.SetParentRaw(owner.transform);
				return t == typeof(GameObject) ? g : g.GetComponent(t);
			}
			var o = (Object)Activator.CreateInstance(t == typeof(Texture) ? typeof(Texture2D) : t, true);
			o.name = name;
			o.OnBlank();
			return o;
		}

		// ---- Instantiate: copies the game object's tree ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot) {
			if(!original) throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a game object can be cloned here: a component passed in fails this cast.
			// Unity's Instantiate instead accepts a component, copies its whole game object and
			// returns the matching component of the copy.
			var src = (GameObject)original;
			var all = new List<GameObject>();
			var clone = CloneTree(src, null, all);
			clone.name = src.name + "(Clone)";
			if(pos.HasValue) clone.transform.position = pos.Value;
			if(rot.HasValue) clone.transform.rotation = rot.Value;
			// now live: wake the components of active objects
			foreach(var g in all) { s_Objects.Add(g); g.m_Asset = false; }
			foreach(var g in all) foreach(var c in g.m_Comps.ToArray()) ComponentAdded(c);
			return clone;
		}
		static GameObject CloneTree(GameObject src, Transform parent, List<GameObject> all) {
			var g = new GameObject(src.name, true) { m_Placeholder = src.m_Placeholder, m_Active = src.m_Active, layer = src.layer };
			all.Add(g);
			var t = g.transform; var st = src.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			t.SetParentRaw(parent);
			foreach(var c in src.m_Comps) {
				if(c is Transform || c.m_Dead) continue;
				Component nc;
				if(c is MonoBehaviour) {
					// a new script instance (its own private state) with the kept fields copied
					nc = (Component)Activator.CreateInstance(c.GetType(), true);
					// Only public fields that are not readonly are copied, and they are copied by
					// reference. So private fields marked SerializeField keep their defaults,
					// arrays and lists are shared with the original, and references to objects
					// inside the copied tree still point to the originals. Unity deep-copies
					// serialized data and remaps such references to the clones.
					foreach(var f in SerializedFields(c.GetType())) f.SetValue(nc, f.GetValue(c));
					((MonoBehaviour)nc).enabled = ((MonoBehaviour)c).enabled;
				} else nc = c.CloneShallow();
				nc.m_GO = g; nc.OnCloned();
				g.m_Comps.Add(nc);
			}
			foreach(var ch in st.m_Children) if(!ch.m_Dead) CloneTree(ch.gameObject, t, all);
			return g;
		}
	}
}
