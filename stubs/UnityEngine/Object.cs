// Stands in for the Unity engine: Object, Component, Behaviour, MonoBehaviour, GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool m_Dead;
		internal bool m_DestroyQueued;
		string m_Name = "";
		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }
		public HideFlags hideFlags;

		static bool IsNull(Object o) { return (object)o == null || o.m_Dead; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if(an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		// Engine-side: Instantiate of a plain object (texture, material); the blank made for a placeholder.
		internal virtual Object Copy() { return (Object)MemberwiseClone(); }
		internal virtual void OnBlank() { }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if(obj) Engine.QueueDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if(go) go.transform.root.gameObject.m_Kept = true;
		}
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
		public static Object FindObjectOfType(Type t) { var a = FindObjectsOfType(t); return a.Length > 0 ? a[0] : null; }
		public static Object[] FindObjectsOfType(Type t) {
			var l = new List<Object>();
			foreach(var go in Engine.AllGameObjects())
				if(go.active) foreach(var c in go.m_Comps) if(t.IsInstanceOfType(c)) l.Add(c);
			return l.ToArray();
		}
	}

	public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 4, HideAndDontSave = 13 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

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
		public Component GetComponent(Type t) { return m_GO.GetComponent(t); }
		public Component GetComponent(string t) { return m_GO.GetComponent(t); }
		public T[] GetComponents<T>() where T : Component { return m_GO.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_GO.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GO.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_GO.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string method) { m_GO.SendMessage(method); }
		public void SendMessage(string method, object value) { m_GO.SendMessage(method, value); }
		public void SendMessage(string method, object value, SendMessageOptions o) { m_GO.SendMessage(method, value, o); }
		public void BroadcastMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { m_GO.BroadcastMessage(method, value, o); }
		// Engine-side: called when the component joins a placeholder, before Awake.
		internal virtual void OnPlaceholder() { }
		internal virtual void OnCloned() { }
		// Engine-side: copy made by Instantiate; fields copied, references fixed by the engine.
		internal Component CloneShallow() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		bool m_Enabled = true;
		public bool enabled {
			get { return m_Enabled; }
			set { if(m_Enabled == value) return; m_Enabled = value; if(this is MonoBehaviour mb) Engine.EnabledChanged(mb, value); }
		}
	}

	public partial class MonoBehaviour : Behaviour {
		internal bool m_Awoken, m_Started, m_OnEnabled;
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			var r = Engine.CallMethod(this, methodName, value, true, out bool found) as IEnumerator;
			return r == null ? null : StartCoroutine(r);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(routine); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutine(routine?.m_Routine); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction {
		internal IEnumerator m_Routine; internal MonoBehaviour m_Owner; internal string m_Method;
		internal bool m_Done; internal object m_Wait; internal float m_WaitUntil; internal int m_Frame;
	}
	public sealed class WaitForSeconds : YieldInstruction {
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	// A yield that waits while keepWaiting is true (the WWW stand-in derives from it).
	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string s) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
