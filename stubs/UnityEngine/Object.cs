// Stands in for the Unity engine: Object, Component, Behaviour, MonoBehaviour, Coroutine, WaitForSeconds.
using System;
using System.Collections;

namespace UnityEngine {
	public class Object {
		internal bool m_Dead, m_DestroyQueued;
		string m_Name = "";
		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }

		// A destroyed object compares equal to null and tests false.
		static bool IsNull(Object o) { return (object)o == null || o.m_Dead; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		// Engine-side: a renderer's or filter's own copy of its material or mesh; the blank made for a placeholder.
		internal virtual Object Copy() { var o = (Object)MemberwiseClone(); o.m_Dead = o.m_DestroyQueued = false; return o; }
		internal virtual void OnBlank() { }

		// Goes at the end of the frame.
		public static void Destroy(Object obj) { if(obj) Engine.QueueDestroy(obj); }
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).transform.root.gameObject.m_Kept = true; }
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		// The first component of that type on an active object.
		public static Object FindObjectOfType(Type t) {
			foreach(var go in Engine.AllGameObjects())
				if(go.active) foreach(var c in go.m_Comps) if(t.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public partial class Component : Object {
		internal GameObject m_GO;
		public GameObject gameObject { get { return m_GO; } }
		public Transform transform { get { return m_GO?.transform; } }
		public override string name { get { return m_GO != null ? m_GO.name : base.name; } set { if(m_GO != null) m_GO.name = value; } }
		public Renderer renderer { get { return m_GO.renderer; } }
		public Collider collider { get { return m_GO.collider; } }
		public Rigidbody rigidbody { get { return m_GO.rigidbody; } }
		public Animation animation { get { return m_GO.animation; } }
		public Camera camera { get { return m_GO.camera; } }
		public T GetComponent<T>() where T : Component { return m_GO.GetComponent<T>(); }
		public Component GetComponent(string t) { return m_GO.GetComponent(t); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GO.GetComponentsInChildren<T>(); }
		public void SendMessage(string method) { m_GO.SendMessage(method); }
		public void SendMessage(string method, object value) { m_GO.SendMessage(method, value); }
		// Engine-side: called when the component joins a placeholder (before Awake), and on the copy that Instantiate makes.
		internal virtual void OnPlaceholder() { }
		internal virtual void OnCloned() { }
		internal Component CloneShallow() { return (Component)MemberwiseClone(); }
	}

	// A disabled behaviour gets no Start or per-frame calls.
	public class Behaviour : Component {
		public bool enabled = true;
	}

	public partial class MonoBehaviour : Behaviour {
		internal bool m_Awoken, m_Started;
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	// A running coroutine and what it waits for.
	public sealed class Coroutine {
		internal IEnumerator m_Routine; internal MonoBehaviour m_Owner;
		internal object m_Wait; internal float m_WaitUntil; internal int m_Frame;
	}
	public sealed class WaitForSeconds {
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}
