// Stands in for the Unity engine (UnityEngine.dll): what would be drawn: Renderer, TextMesh, Material, Shader, Texture2D, ParticleSystem, Camera. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		[NonSerialized] bool instanced;
		[NonSerialized] internal bool visible;

		public Material sharedMaterial { get => _material; set { _material = value; instanced = false; } }
		// A per-renderer copy on first read, as in Unity.
		public Material material
		{
			get
			{
				if (!instanced) { _material = _material == null ? new Material(Shader.Find("Standard")) : new Material(_material); instanced = true; }
				return _material;
			}
			set { _material = value; instanced = false; }
		}

		// A unit cube through the transform; a TextMesh's box grows with its longest line and its line count.
		public Bounds bounds
		{
			get
			{
				// Unity takes this box from the drawn mesh; here the mesh is ignored, and a
				// TextMesh's box is centred on the transform's position with zero depth.
				var tm = gameObject.GetComponent<TextMesh>();
				if (tm == null) return Collider.BoxBounds(transform, Vector3.zero, Vector3.one);
				string[] lines = (tm.text ?? "").Split('\n');
				int longest = 0;
				foreach (var l in lines) longest = Math.Max(longest, l.Length);
				float unit = tm.characterSize * (tm.fontSize > 0 ? tm.fontSize : 13) * 0.1f;
				Vector3 s = transform.lossyScale;
				var size = new Vector3(Math.Abs(longest * unit * 0.5f * s.x), Math.Abs(lines.Length * unit * s.y), 0);
				return new Bounds(transform.position, size);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1;
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> all = new Dictionary<string, Shader>();
		Shader(string name) { _name = name; }
		/// <summary>
		/// Any name, known or not, gets a shader here, made once per name so later calls return the
		/// same object; Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!all.TryGetValue(name, out var s)) all[name] = s = new Shader(name);
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; _name = shader?.name ?? ""; }
		internal Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; _name = source._name; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { ARGB32 = 5 }

	public sealed class Texture2D : Texture
	{
		byte[] png;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// The format and mipmap arguments are ignored in this stub.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		// Reads a PNG's size from its IHDR chunk.
		public bool LoadImage(byte[] data)
		{
			// Only the PNG signature and the size in the header are read, and no pixels are
			// decoded; Unity also accepts JPG data, which gives false here.
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			png = data;
			return true;
		}

		// The loaded bytes, else a blank white PNG of this size.
		public byte[] EncodeToPNG() => png ?? Png.Blank(width, height);
	}

	// A plain PNG writer for blank images of a given size.
	static class Png
	{
		internal static byte[] Blank(int w, int h)
		{
			var raw = new byte[(w * 4 + 1) * h];
			for (int i = 0; i < raw.Length; i++) raw[i] = (byte)(i % (w * 4 + 1) == 0 ? 0 : 255);
			var z = new System.IO.MemoryStream();
			using (var d = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) d.Write(raw, 0, raw.Length);
			var o = new System.IO.MemoryStream();
			o.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
			var ihdr = new byte[13];
			Be(ihdr, 0, w); Be(ihdr, 4, h); ihdr[8] = 8; ihdr[9] = 6;
			Chunk(o, "IHDR", ihdr);
			Chunk(o, "IDAT", z.ToArray());
			Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}
		static void Be(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
		static uint Crc(byte[] data)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte x in data)
			{
				c ^= x;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}
		static void Chunk(System.IO.Stream o, string type, byte[] data)
		{
			var b = new byte[4];
			Be(b, 0, data.Length); o.Write(b);
			var td = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
			data.CopyTo(td, 4);
			o.Write(td);
			Be(b, 0, (int)Crc(td)); o.Write(b);
		}
	}

	public sealed class ParticleSystem : Component
	{
		[NonSerialized] bool playing, paused;
		public bool isPlaying => playing;
		public bool isPaused => paused;
		public void Play() { playing = true; paused = false; }
		public void Stop() { playing = paused = false; }
		public void Pause() { paused |= playing; playing = false; }
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		public bool orthographic;
		/// <summary>
		/// Read-only here and always the whole screen's width over height; Unity's aspect can be
		/// set and follows the camera's viewport.
		/// </summary>
		public float aspect => (float)Screen.width / Screen.height;

		// The enabled camera tagged MainCamera on an active object.
		public static Camera main
		{
			get
			{
				foreach (var g in Engine.scene)
					if (!g.destroyed && g.activeInHierarchy && g.tag == "MainCamera")
						foreach (var c in g.components) if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		float HalfH(float z) => orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360);

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hh = HalfH(v.z);
			var local = new Vector3((2 * v.x - 1) * hh * aspect, (2 * v.y - 1) * hh, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hh = HalfH(q.z);
			return new Vector3((q.x / (hh * aspect) + 1) / 2 * Screen.width, (q.y / hh + 1) / 2 * Screen.height, q.z);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 o = ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, nearClipPlane));
			return new Ray(o, orthographic ? transform.forward : o - transform.position);
		}

		// The box is out of view when all its corners lie outside one side of the view volume.
		internal bool Sees(Bounds b)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 pos = transform.position;
			var q = Array.ConvertAll(b.Corners(), c => inv * (c - pos));
			float t = (float)Math.Tan(fieldOfView * Math.PI / 360);
			for (int side = 0; side < 6; side++)
			{
				bool allOut = true;
				foreach (var p in q)
				{
					float hh = orthographic ? orthographicSize : p.z * t, hw = hh * aspect;
					float d = side switch { 0 => p.z - nearClipPlane, 1 => farClipPlane - p.z, 2 => hw - p.x, 3 => hw + p.x, 4 => hh - p.y, _ => hh + p.y };
					if (d >= 0) { allOut = false; break; }
				}
				if (allOut) return false;
			}
			return true;
		}
	}
}
