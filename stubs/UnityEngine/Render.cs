// Stands in for the Unity engine: renderers, shaders and materials, and legacy animation with animation
// curves. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		Material m_Material; bool m_Own;
		public bool enabled = true;
		// The first read of `material` gives this renderer its own copy, as in the engine.
		public Material material {
			get { if(m_Material != null && !m_Own) { m_Material = (Material)m_Material.Copy(); m_Own = true; } return m_Material; }
			set { m_Material = value; m_Own = true; }
		}
		public Material[] materials { set { material = value != null && value.Length > 0 ? value[0] : null; } }
		// A placeholder's material shows a blank texture named after its object.
		internal override void OnPlaceholder() {
			m_Material = new Material { name = Engine.BlankName(gameObject.name) };
			m_Material.OnBlank();
			m_Own = true;
		}
		internal override void OnCloned() { m_Own = false; }
	}
	public class MeshRenderer : Renderer { }

	// Shaders draw nothing here; a material keeps its colour and texture.
	public class Shader : Object { }
	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material(Shader shader) { }
		internal Material() { }
		internal override void OnBlank() { mainTexture = new Texture2D(4, 4) { name = name }; }
	}

	public enum WrapMode { Once, Loop }

	// One clip's state. A placeholder's clips are zero-length (no animation data is loaded).
	public sealed class AnimationState {
		internal float m_Start; internal bool m_Playing;
		public float speed = 1f;
		public WrapMode wrapMode;
		public float length { get { return 0f; } }
		public static implicit operator bool(AnimationState s) { return s != null; }
		public float time {
			get { return m_Playing ? (Time.time - m_Start) * speed : 0f; }
			set { m_Start = Time.time - (speed != 0f ? value / speed : 0f); }
		}
		// A looped clip plays on; another stops when its time runs past its end (or its start, backwards).
		internal bool Playing {
			get {
				if(m_Playing && wrapMode != WrapMode.Loop && speed != 0f && (speed > 0f ? time >= length : time <= 0f)) m_Playing = false;
				return m_Playing;
			}
		}
	}

	// Legacy animation: a placeholder knows every clip name; one clip plays at a time.
	public sealed class Animation : Behaviour {
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		bool m_AnyClip;
		internal override void OnPlaceholder() { m_AnyClip = true; }
		internal override void OnCloned() { m_States = new Dictionary<string, AnimationState>(); }
		public AnimationState this[string name] {
			get {
				if(name != null && !m_States.ContainsKey(name) && m_AnyClip) m_States[name] = new AnimationState();
				return name != null && m_States.TryGetValue(name, out var s) ? s : null;
			}
		}
		public bool Play(string name) {
			var s = this[name];
			if(s == null) { Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach(var o in m_States.Values) o.m_Playing = false;
			s.m_Playing = true;
			s.m_Start = Time.time;
			return true;
		}
		public bool IsPlaying(string name) { return m_States.TryGetValue(name, out var s) && s.Playing; }
	}

	public struct Keyframe {
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}
	// A curve of keys, evaluated with Hermite segments as the engine does; Loop repeats the keys' span.
	public class AnimationCurve {
		List<Keyframe> m_Keys = new List<Keyframe>();
		public AnimationCurve(params Keyframe[] keys) { m_Keys.AddRange(keys); m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }
		public int length { get { return m_Keys.Count; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }
		public WrapMode preWrapMode, postWrapMode;
		public float Evaluate(float t) {
			int n = m_Keys.Count;
			if(n == 0) return 0f;
			float t0 = m_Keys[0].time, len = m_Keys[n - 1].time - t0;
			if(len > 0f && (t < t0 ? preWrapMode : postWrapMode) == WrapMode.Loop) t = t0 + Mathf.Repeat(t - t0, len);
			if(t <= t0) return m_Keys[0].value;
			if(t >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			int i = 0; while(m_Keys[i + 1].time < t) i++;
			Keyframe a = m_Keys[i], b = m_Keys[i + 1];
			float dt = b.time - a.time; if(dt <= 0f) return a.value;
			float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
		}
	}
}
