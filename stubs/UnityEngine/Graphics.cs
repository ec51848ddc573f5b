// Stands in for the Unity engine: textures (pixels kept, PNG bytes kept), meshes, 3D text, fonts,
// cameras, fog, lightmaps, quality settings and layers. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	public enum TextureFormat { RGB24 }

	public class Texture : Object { }

	public class Texture2D : Texture {
		Color[] m_Pixels; byte[] m_Image; int m_W, m_H;
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); }
		internal Texture2D() : this(4, 4) { }   // a blank
		public int width { get { return m_W; } }
		public int height { get { return m_H; } }
		// New white pixels; the loaded image is dropped.
		void Resize(int w, int h) { m_W = w; m_H = h; m_Pixels = new Color[w * h]; Array.Fill(m_Pixels, Color.white); m_Image = null; }
		public void SetPixel(int x, int y, Color c) { if(x >= 0 && y >= 0 && x < m_W && y < m_H) { m_Pixels[y * m_W + x] = c; m_Image = null; } }
		public Color GetPixel(int x, int y) { return m_Pixels[Math.Clamp(y, 0, m_H - 1) * m_W + Math.Clamp(x, 0, m_W - 1)]; }
		public void Apply() { }
		// Keeps the bytes; a PNG's size is read from its header (pixels are not decoded).
		public bool LoadImage(byte[] data) {
			if(data == null || data.Length == 0) return false;
			if(data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P') {
				int w = BE(data, 16), h = BE(data, 20);
				if(w > 0 && h > 0 && w <= 8192 && h <= 8192) Resize(w, h);
			}
			m_Image = (byte[])data.Clone();
			return true;
		}
		static int BE(byte[] d, int o) { return d[o] << 24 | d[o + 1] << 16 | d[o + 2] << 8 | d[o + 3]; }
		// The loaded image's bytes, else the pixels as an RGBA PNG.
		public byte[] EncodeToPNG() {
			if(m_Image != null) return (byte[])m_Image.Clone();
			var raw = new MemoryStream();
			for(int y = m_H - 1; y >= 0; y--) {
				raw.WriteByte(0);
				for(int x = 0; x < m_W; x++) { Color32 c = m_Pixels[y * m_W + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
			}
			var z = new MemoryStream();
			using(var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			var ihdr = new byte[13];
			Put(ihdr, 0, m_W); Put(ihdr, 4, m_H); ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void Put(byte[] d, int o, int v) { d[o] = (byte)(v >> 24); d[o + 1] = (byte)(v >> 16); d[o + 2] = (byte)(v >> 8); d[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data) {
			var head = new byte[8]; Put(head, 0, data.Length);
			for(int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8); s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for(int i = 4; i < 8 + data.Length; i++) {
				crc ^= i < 8 ? head[i] : data[i - 8];
				for(int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			var c = new byte[4]; Put(c, 0, (int)~crc); s.Write(c, 0, 4);
		}
	}

	public sealed class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		internal override Object Copy() { var m = (Mesh)base.Copy(); m.vertices = (Vector3[])vertices.Clone(); return m; }
	}
	// `mesh` gives this filter its own copy of a mesh that it shares (with the object it was cloned from).
	public sealed class MeshFilter : Component {
		Mesh m_Mesh; bool m_Own;
		public Mesh mesh {
			get { if(m_Mesh == null) { m_Mesh = new Mesh { name = gameObject.name }; m_Own = true; } else if(!m_Own) { m_Mesh = (Mesh)m_Mesh.Copy(); m_Own = true; } return m_Mesh; }
			set { m_Mesh = value; m_Own = true; }
		}
		internal override void OnCloned() { m_Own = false; }
	}

	public sealed class Font : Object { }
	public sealed class TextMesh : Component {
		public string text = "";
		public float characterSize = 1f;
	}

	// A ray: raycasts hit nothing (Physics.cs), so nothing reads it.
	public struct Ray { }
	public sealed class Camera : Behaviour {
		public float fieldOfView = 60f, aspect = 16f / 9f;
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(); }
		// Where the world point shows on the screen (perspective), z its depth.
		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 l = transform.InverseTransformPoint(w);
			float a = (float)Screen.width / Math.Max(1, Screen.height);
			float th = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), z = l.z == 0f ? 1e-5f : l.z;
			return new Vector3((l.x / (z * th * a) + 1f) * 0.5f * Screen.width, (l.y / (z * th) + 1f) * 0.5f * Screen.height, l.z);
		}
	}

	public enum FogMode { Linear }
	public static class RenderSettings {
		public static bool fog;
		public static FogMode fogMode;
		public static Color fogColor, ambientLight;
		public static float fogDensity, fogStartDistance, fogEndDistance;
		public static Material skybox;
	}
	public enum LightmapsMode { Single }
	public sealed class LightmapData { public Texture2D lightmapFar; }
	// The scene's lightmaps: one slot, as a lightmapped scene has; read and set as copies of the array.
	public static class LightmapSettings {
		static LightmapData[] s_Maps = { new LightmapData() };
		public static LightmapsMode lightmapsMode;
		public static LightmapData[] lightmaps { get { return (LightmapData[])s_Maps.Clone(); } set { s_Maps = (LightmapData[])value.Clone(); } }
	}
	public enum QualityLevel { Fast, Simple, Good }
	public static class QualitySettings {
		public static QualityLevel currentLevel = QualityLevel.Good;
	}
	public static class LayerMask {
		// The project's layer table is not here: a layer name gets the next user layer (from 8) when first named.
		static readonly List<string> s_Names = new List<string>();
		public static int NameToLayer(string name) {
			if(!s_Names.Contains(name)) s_Names.Add(name);
			return 8 + s_Names.IndexOf(name);
		}
	}
}
