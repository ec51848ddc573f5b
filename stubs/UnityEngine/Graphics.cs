// Stands in for the Unity engine: textures (pixels kept, PNG bytes kept), meshes, 3D text, fonts,
// cameras, scene lighting and quality settings. Nothing is drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12 }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture {
		Color[] m_Pixels; byte[] m_Image; int m_W, m_H;
		public TextureFormat format = TextureFormat.RGBA32;
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); this.format = format; }
		internal Texture2D() : this(4, 4) { }
		public override int width { get { return m_W; } set { } }
		public override int height { get { return m_H; } set { } }
		public bool Resize(int w, int h) { m_W = w; m_H = h; m_Pixels = new Color[w * h]; for(int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.white; m_Image = null; return true; }
		internal override Object Copy() { var t = (Texture2D)MemberwiseClone(); t.m_Pixels = (Color[])m_Pixels.Clone(); return t; }
		public void SetPixel(int x, int y, Color c) { if(x >= 0 && y >= 0 && x < m_W && y < m_H) { m_Pixels[y * m_W + x] = c; m_Image = null; } }
		public Color GetPixel(int x, int y) { x = Mathf.Clamp(x, 0, m_W - 1); y = Mathf.Clamp(y, 0, m_H - 1); return m_Pixels[y * m_W + x]; }
		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		public void SetPixels(Color[] colors) { SetPixels(0, 0, m_W, m_H, colors); }
		public void SetPixels(int x, int y, int w, int h, Color[] colors) {
			for(int j = 0; j < h; j++) for(int i = 0; i < w; i++) SetPixel(x + i, y + j, colors[j * w + i]);
		}
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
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
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; }
		internal override Object Copy() { var m = (Mesh)MemberwiseClone(); m.vertices = (Vector3[])vertices.Clone(); m.triangles = (int[])triangles.Clone(); m.uv = (Vector2[])uv.Clone(); return m; }
	}
	public sealed class MeshFilter : Component {
		Mesh m_Mesh; bool m_Own;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_Own = false; } }
		public Mesh mesh {
			get { if(m_Mesh == null) { m_Mesh = new Mesh { name = gameObject.name }; m_Own = true; } else if(!m_Own) { m_Mesh = (Mesh)m_Mesh.Copy(); m_Own = true; } return m_Mesh; }
			set { m_Mesh = value; m_Own = true; }
		}
		internal override void OnCloned() { m_Own = false; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public sealed class Font : Object {
		internal override void OnBlank() { }
	}
	public sealed class TextMesh : Component {
		public string text = "";
		public Font font;
		public int fontSize;
		public float characterSize = 1f;
		public TextAlignment alignment;
		public FontStyle fontStyle;
		public Color color = Color.white;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}
	public sealed class Camera : Behaviour {
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f, aspect = 16f / 9f;
		public bool orthographic;
		public Color backgroundColor = Color.black;
		// A ray from the camera through the screen point (perspective or orthographic).
		public Ray ScreenPointToRay(Vector3 p) {
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			float a = (float)Screen.width / Math.Max(1, Screen.height);
			Transform t = transform;
			if(orthographic) return new Ray(t.position + t.right * (nx * orthographicSize * a) + t.up * (ny * orthographicSize), t.forward);
			float th = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Ray(t.position, t.rotation * new Vector3(nx * th * a, ny * th, 1f));
		}
		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 l = transform.InverseTransformPoint(w);
			float a = (float)Screen.width / Math.Max(1, Screen.height);
			if(orthographic) return new Vector3((l.x / (orthographicSize * a) + 1f) * 0.5f * Screen.width, (l.y / orthographicSize + 1f) * 0.5f * Screen.height, l.z);
			float th = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), z = l.z == 0f ? 1e-5f : l.z;
			return new Vector3((l.x / (z * th * a) + 1f) * 0.5f * Screen.width, (l.y / (z * th) + 1f) * 0.5f * Screen.height, l.z);
		}
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
	public static class RenderSettings {
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor = Color.gray, ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300f;
		public static Material skybox;
	}
	public enum LightmapsMode { Single, Dual, Directional }
	public sealed class LightmapData { public Texture2D lightmapFar, lightmapNear; }
	// The scene's lightmaps: one slot, as a lightmapped scene has.
	public static class LightmapSettings {
		static LightmapData[] s_Maps = { new LightmapData() };
		public static LightmapsMode lightmapsMode;
		public static LightmapData[] lightmaps { get { return (LightmapData[])s_Maps.Clone(); } set { s_Maps = (LightmapData[])value.Clone(); } }
	}
	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }
	public static class QualitySettings {
		public static QualityLevel currentLevel = QualityLevel.Good;
	}
	public struct LayerMask {
		public int value;
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string name) { int i = Array.IndexOf(s_Names, name); return i >= 0 ? i : 8 + (Math.Abs(name.GetHashCode()) % 24); }
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}
}
