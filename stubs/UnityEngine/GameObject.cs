// Stands in for the Unity engine: GameObject (old-style per-object `active`, components, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed partial class GameObject : Object {
		internal List<Component> m_Comps = new List<Component>();
		internal bool m_Active = true, m_Kept, m_Placeholder, m_Asset;
		Transform m_Transform;
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false) { foreach(var t in components) AddComponent(t); }
		internal GameObject(string name, bool asset) {
			this.name = name; m_Asset = asset;
			m_Transform = new Transform(); m_Transform.m_GO = this; m_Comps.Add(m_Transform);
			if(!asset) Engine.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool active {
			get { return m_Active; }
			set { if(m_Active == value) return; m_Active = value; Engine.ActiveChanged(this, value); }
		}
		public void SetActiveRecursively(bool state) {
			active = state;
			foreach(var c in m_Transform.m_Children.ToArray()) c.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t) {
			if(t == typeof(Transform)) return m_Transform;
			var c = (Component)Activator.CreateInstance(t, true);
			c.m_GO = this; c.name = name;
			m_Comps.Add(c);
			if(m_Placeholder) Engine.FillPlaceholderFields(c);
			if(!m_Asset) Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type t) {
			foreach(var c in m_Comps) if(t.IsInstanceOfType(c) && !c.m_Dead) return c;
			if(m_Placeholder) {
				Type ct = Engine.ConcreteOf(t);
				if(ct != null) return AddComponent(ct);
			}
			return null;
		}
		public Component GetComponent(string type) {
			foreach(var c in m_Comps) if(c.GetType().Name == type && !c.m_Dead) return c;
			if(m_Placeholder)
				foreach(var asm in AppDomain.CurrentDomain.GetAssemblies()) {
					var t = asm.GetType(type) ?? asm.GetType("UnityEngine." + type);
					if(t != null && typeof(Component).IsAssignableFrom(t)) return GetComponent(t);
				}
			return null;
		}
		public T[] GetComponents<T>() where T : Component {
			var l = new List<T>();
			foreach(var c in m_Comps) if(c is T tc && !c.m_Dead) l.Add(tc);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component {
			var a = GetComponentsInChildren<T>();
			return a.Length > 0 ? a[0] : GetComponent<T>();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			var l = new List<T>(); Collect(this, l, includeInactive); return l.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> l, bool inactive) where T : Component {
			if(!inactive && !g.m_Active) return;
			foreach(var c in g.m_Comps) if(c is T tc && !c.m_Dead) l.Add(tc);
			foreach(var ch in g.m_Transform.m_Children) Collect(ch.gameObject, l, inactive);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if(!Engine.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool any = false;
			foreach(var t in GetComponentsInChildren<Transform>()) any |= Engine.SendMessage(t.gameObject, methodName, value);
			if(!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) {
			if(name == null) return null;
			if(name.Contains("/")) {
				var parts = name.Trim('/').Split('/');
				foreach(var g in Engine.AllGameObjects())
					if(g.m_Active && g.transform.parent == null && g.name == parts[0]) {
						var t = g.transform.FindNoPlaceholder(string.Join("/", parts, 1, parts.Length - 1));
						if(parts.Length == 1) return g;
						if(t != null && t.gameObject.m_Active) return t.gameObject;
					}
				return null;
			}
			foreach(var g in Engine.AllGameObjects()) if(g.m_Active && g.name == name) return g;
			return null;
		}
	}
}
