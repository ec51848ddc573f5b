// Stands in for the Unity engine: GameObject (old-style per-object `active`, components, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed partial class GameObject : Object {
		internal List<Component> m_Comps = new List<Component>();
		// m_Placeholder: answers missing children and components with blanks; m_Asset: a Resources
		// asset, not in the scene (its scripts wake only in a clone).
		internal bool m_Active = true, m_Kept, m_Placeholder, m_Asset;
		Transform m_Transform;
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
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
			var c = (Component)Activator.CreateInstance(t, true);
			c.m_GO = this;
			m_Comps.Add(c);
			if(m_Placeholder) Engine.FillPlaceholderFields(c);
			if(!m_Asset) Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		// A placeholder gets a blank component that it lacks.
		public Component GetComponent(Type t) {
			foreach(var c in m_Comps) if(t.IsInstanceOfType(c) && !c.m_Dead) return c;
			return m_Placeholder && !t.IsAbstract ? AddComponent(t) : null;
		}
		// By type name.
		public Component GetComponent(string type) {
			foreach(var c in m_Comps) if(c.GetType().Name == type && !c.m_Dead) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component {
			var l = new List<T>();
			foreach(var c in m_Comps) if(c is T tc && !c.m_Dead) l.Add(tc);
			return l.ToArray();
		}
		// This object's and its active children's, depth first.
		public T[] GetComponentsInChildren<T>() where T : Component { var l = new List<T>(); Collect(this, l); return l.ToArray(); }
		static void Collect<T>(GameObject g, List<T> l) where T : Component {
			if(!g.m_Active) return;
			foreach(var c in g.m_Comps) if(c is T tc && !c.m_Dead) l.Add(tc);
			foreach(var ch in g.m_Transform.m_Children) Collect(ch.gameObject, l);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) {
			if(!Engine.SendMessage(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// The first active object of that name.
		public static GameObject Find(string name) {
			// Only exact object names match here, while Unity's Find also takes a path with '/'
			// and walks the hierarchy, so such a path finds nothing in this stub.
			foreach(var g in Engine.AllGameObjects()) if(g.m_Active && g.name == name) return g;
			return null;
		}
	}
}
