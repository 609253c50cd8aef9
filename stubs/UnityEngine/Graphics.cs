// Stand-in for Unity's cameras, renderers, materials, textures, lights, audio and WWW. Nothing is
// drawn: a render texture holds its clear colour. Textures encode real PNGs; WWW makes a real HTTP GET
// (HttpClient honours http_proxy); an audio source plays for its clip's length in game time.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5, aspect = (float)Screen.width / Screen.height;
		public bool orthographic;
		public RenderTexture targetTexture;
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
		public static Camera[] allCameras { get { return Engine.Live().OfType<Camera>().Where(c => c.enabled).ToArray(); } }
		public Ray ScreenPointToRay(Vector3 p)
		{
			float x = (p.x / Screen.width * 2 - 1) * aspect, y = p.y / Screen.height * 2 - 1;
			if (orthographic)
				return new Ray(transform.position + (transform.right * x + transform.up * y) * orthographicSize, transform.forward);
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Ray(transform.position, transform.forward + (transform.right * x + transform.up * y) * h);
		}
	}

	public class Light : Behaviour { }

	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[0];
		[NonSerialized] Material[] own;
		// Like Unity, the first use gives this renderer its own copies of the shared materials.
		public Material[] materials { get { return own ?? (own = sharedMaterials.Select(m => new Material(m)).ToArray()); } }
		/// <summary>
		/// Unlike Unity, which bounds the renderer's actual mesh, this is a box of lossyScale size
		/// at the transform position, matching only the unit cube.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Collider.Abs(transform.lossyScale)); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] Mesh own;
		public Mesh mesh
		{
			get { return own ?? (own = sharedMesh == null ? new Mesh() : new Mesh { vertices = sharedMesh.vertices }); }
			set { own = value; }
		}
	}

	public class Shader : Object { }

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		internal Dictionary<string, object> values = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) : this(source.shader)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			values = new Dictionary<string, object>(source.values);
		}
		public void SetTexture(string propertyName, Texture texture) { values[propertyName] = texture; }
		public void SetFloat(string propertyName, float value) { values[propertyName] = value; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture { width = width, height = height }; }
		/// <summary>
		/// Unlike Unity, this returns nothing to a pool, and GetTemporary always makes a new
		/// texture.
		/// </summary>
		public static void ReleaseTemporary(RenderTexture temp) { }
		public void DiscardContents() { }
	}

	public class Texture2D : Texture
	{
		byte[] rgb;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; rgb = new byte[width * height * 3]; }

		// The active render texture holds black, its clear colour.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height && y + destY < height; y++)
				Array.Clear(rgb, ((y + destY) * width + destX) * 3, Math.Min((int)source.width, width - destX) * 3);
		}

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = height - 1; y >= 0; y--) { z.WriteByte(0); z.Write(rgb, y * width * 3, width * 3); }
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var body = type.Select(c => (byte)c).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (var b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			s.Write(BigEndian(data.Length));
			s.Write(body);
			s.Write(BigEndian((int)~crc));
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		float until;
		public bool isPlaying { get { return enabled && Time.time < until; } }
		public void Play() { if (clip != null) Play(clip); }
		public void PlayOneShot(AudioClip clip) { Play(clip); }
		/// <summary>
		/// Unity's Play restarts the clip; here a second Play while playing only moves the end time
		/// to the later of the two, and no sound is made.
		/// </summary>
		void Play(AudioClip c) { if (!enabled) return; until = Math.Max(until, Time.time + c.length); Debug.Log("Audio: " + name + " plays " + c.name); }
		internal override void OnEnableInternal() { if (playOnAwake) Play(); }
	}

	public class WWW
	{
		static HttpClient client = new HttpClient();
		Task<HttpResponseMessage> request;
		byte[] body = new byte[0];
		string failure;

		public WWW(string url) { request = client.GetAsync(url); }
		public bool isDone { get { return request.IsCompleted; } }

		// The engine waits for the download (at most 10 s) before the coroutine that yields it resumes.
		internal void Wait()
		{
			if (body.Length > 0 || failure != null) return;
			try
			{
				var response = request.Wait(10000) ? request.Result : null;
				if (response == null) failure = "Timed out";
				else if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				else body = response.Content.ReadAsByteArrayAsync().Result;
			}
			catch (Exception e) { failure = e.GetBaseException().Message; }
		}
		public string error { get { Wait(); return failure; } }
		public byte[] bytes { get { Wait(); return body; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Unlike Unity, which decodes the image, only the width and height are read from the PNG
		/// header, and the texture's pixels stay black.
		/// </summary>
		public Texture2D texture
		{
			get
			{
				var b = bytes;
				if (b.Length < 24 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G') return null;
				Func<int, int> at = i => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
				return new Texture2D(at(16), at(20));
			}
		}
	}
}
