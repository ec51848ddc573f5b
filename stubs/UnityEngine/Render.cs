// Stands in for the Unity engine: renderers, materials, textures, meshes, 3D text, fonts, cameras,
// animation, scene lighting and quality settings. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		Material m_Material; bool m_Own;
		public bool enabled = true;
		// The first read of `material` gives this renderer its own copy, as in the engine.
		public Material material {
			get { if(m_Material != null && !m_Own) { m_Material = new Material(m_Material); m_Own = true; } return m_Material; }
			set { m_Material = value; m_Own = true; }
		}
		public Material[] materials { get { return material != null ? new[] { material } : new Material[0]; } set { material = value != null && value.Length > 0 ? value[0] : null; } }
		internal override void OnPlaceholder() {
			string n = Engine.BlankName(gameObject.name);
			m_Material = new Material(Shader.Find("Diffuse")) { name = n, mainTexture = new Texture2D(4, 4) { name = n } };
			m_Own = true;
		}
		internal override void OnCloned() { m_Own = false; }
	}
	public class MeshRenderer : Renderer { }

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;
		Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
			m_Props = new Dictionary<string, object>(source.m_Props);
		}
		internal Material() : this((Shader)null) { }
		internal override Object Copy() { return new Material(this); }
		internal override void OnBlank() { mainTexture = new Texture2D(4, 4) { name = name }; }
		public void SetTexture(string prop, Texture t) { if(prop == "_MainTex") mainTexture = t; else m_Props[prop] = t; }
		public void SetFloat(string prop, float f) { m_Props[prop] = f; }
		public float GetFloat(string prop) { return m_Props.TryGetValue(prop, out var v) ? (float)v : 0f; }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationClip : Object {
		public float length;
		public WrapMode wrapMode;
	}
	public sealed class AnimationState {
		internal Animation m_Owner; internal float m_Start; internal bool m_Playing;
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		public static implicit operator bool(AnimationState s) { return s != null; }
		public float time {
			get { return m_Playing ? (Time.time - m_Start) * speed : 0f; }
			set { m_Start = Time.time - (speed != 0f ? value / speed : 0f); }
		}
		internal bool Playing {
			get {
				if(!m_Playing) return false;
				WrapMode w = wrapMode != WrapMode.Default ? wrapMode : m_Owner.wrapMode;
				if(w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
				if(speed != 0f && (speed > 0f ? time >= length : time <= 0f)) m_Playing = enabled = false;
				return m_Playing;
			}
		}
	}

	// Legacy animation: remembers clips and what plays for how long; a placeholder knows every clip
	// name, each zero-length.
	public sealed class Animation : Behaviour, IEnumerable {
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		bool m_AnyClip;
		public WrapMode wrapMode;
		public AnimationClip clip;
		internal override void OnPlaceholder() { m_AnyClip = true; }
		internal override void OnCloned() {
			var old = m_States; m_States = new Dictionary<string, AnimationState>();
			foreach(var kv in old) AddClip(kv.Value.clip, kv.Key);
		}
		public AnimationState this[string name] {
			get {
				if(name != null && !m_States.ContainsKey(name) && m_AnyClip) AddClip(new AnimationClip { name = name }, name);
				return name != null && m_States.TryGetValue(name, out var s) ? s : null;
			}
		}
		public void AddClip(AnimationClip c, string name) { m_States[name] = new AnimationState { m_Owner = this, name = name, clip = c, wrapMode = c.wrapMode }; }
		public bool Play() { return clip != null ? Play(clip.name) : false; }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name) {
			var s = this[name];
			if(s == null) { Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach(var o in m_States.Values) if(o != s) o.m_Playing = o.enabled = false;
			s.m_Playing = s.enabled = true;
			s.m_Start = Time.time;
			if(s.speed < 0f) s.m_Start = Time.time + s.length / -s.speed;
			return true;
		}
		public bool Play(string name, PlayMode mode) { return Play(name); }
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fade) { Play(name); }
		public void CrossFade(string name, float fade, PlayMode mode) { Play(name); }
		public void Stop() { foreach(var s in m_States.Values) s.m_Playing = s.enabled = false; }
		public void Stop(string name) { var s = this[name]; if(s != null) s.m_Playing = s.enabled = false; }
		public void Rewind() { foreach(var s in m_States.Values) s.m_Start = Time.time; }
		public void Rewind(string name) { var s = this[name]; if(s != null) s.m_Start = Time.time; }
		public bool IsPlaying(string name) { return m_States.TryGetValue(name, out var s) && s.Playing; }
		public bool isPlaying { get { foreach(var s in m_States.Values) if(s.Playing) return true; return false; } }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States.Values).GetEnumerator(); }
	}

	public struct Keyframe {
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}
	// A curve of keys, evaluated with Hermite segments as the engine does.
	[Serializable]
	public class AnimationCurve {
		List<Keyframe> m_Keys = new List<Keyframe>();
		public AnimationCurve(params Keyframe[] keys) { if(keys != null) m_Keys.AddRange(keys); Sort(); }
		public Keyframe[] keys { get { return m_Keys.ToArray(); } set { m_Keys = new List<Keyframe>(value); Sort(); } }
		public int length { get { return m_Keys.Count; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }
		public WrapMode preWrapMode, postWrapMode;
		void Sort() { m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }
		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
		public int AddKey(Keyframe k) { m_Keys.Add(k); Sort(); return m_Keys.IndexOf(k); }
		public float Evaluate(float t) {
			int n = m_Keys.Count;
			if(n == 0) return 0f;
			// Loop and PingPong repeat the keys' span before and after it.
			float t0 = m_Keys[0].time, len = m_Keys[n - 1].time - t0;
			WrapMode w = t < t0 ? preWrapMode : postWrapMode;
			if(len > 0f && (w == WrapMode.Loop || w == WrapMode.PingPong)) t = t0 + (w == WrapMode.Loop ? Mathf.Repeat(t - t0, len) : Mathf.PingPong(t - t0, len));
			if(t <= m_Keys[0].time) return m_Keys[0].value;
			if(t >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			int i = 0; while(m_Keys[i + 1].time < t) i++;
			Keyframe a = m_Keys[i], b = m_Keys[i + 1];
			float dt = b.time - a.time; if(dt <= 0f) return a.value;
			float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
		}
	}
}
