// Stands in for the Unity engine: Transform (hierarchy, local/world position, rotation, scale).
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Transform : Component {
		internal List<Transform> m_Children = new List<Transform>();
		Transform m_Parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// A new parent keeps the world position and rotation.
		public Transform parent {
			get { return m_Parent; }
			set {
				// Unity's parent setter also keeps the world scale; this stub restores only
				// position and rotation, so localScale is left as it was.
				Vector3 p = position; Quaternion r = rotation;
				SetParentRaw(value);
				position = p; rotation = r;
			}
		}
		internal void SetParentRaw(Transform p) {
			if(m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if(p != null) p.m_Children.Add(this);
		}
		public Transform root { get { var t = this; while(t.m_Parent != null) t = t.m_Parent; return t; } }

		// Children by name or "a/b" path; a placeholder answers a missing child with a blank placeholder child.
		public Transform FindChild(string name) { return Find(name); }
		public Transform Find(string path) {
			Transform t = this;
			foreach(var part in path.Split('/')) {
				Transform next = null;
				foreach(var c in t.m_Children) if(c.name == part && !c.m_Dead) { next = c; break; }
				if(next == null) {
					// Unity's Find gives null for a missing child; this stub does that only for
					// objects that are not placeholders, and otherwise makes a blank placeholder
					// child.
					if(!t.gameObject.m_Placeholder) return null;
					var g = new GameObject(part, t.gameObject.m_Asset) { m_Placeholder = true };
					g.transform.SetParentRaw(t);
					next = g.transform;
				}
				t = next;
			}
			return t;
		}

		public Vector3 position {
			get { return m_Parent != null ? m_Parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation {
			get { return m_Parent != null ? m_Parent.rotation * localRotation : localRotation; }
			set { localRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return m_Parent != null ? m_Parent.TransformPoint(v) : v;
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = m_Parent != null ? m_Parent.InverseTransformPoint(p) : p;
			v = Quaternion.Inverse(localRotation) * (v - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		// Turns by Euler angles about its own axes.
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if(d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d);
		}
	}
}
