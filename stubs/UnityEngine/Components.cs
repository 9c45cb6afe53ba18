// Stand-in for the Unity engine's built-in components and assets: Camera, Animator, renderers,
// textures and sprites, audio, 2D colliders and the layer matrix, gizmos, meshes. They hold data;
// nothing is drawn or played, and the only physics is the 2D colliders' trigger contacts.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 10f;

		/// <summary>The Camera on the active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				// Unity returns the first enabled Camera tagged MainCamera, but this stub ignores
				// the Camera's own enabled flag.
				GameObject go = Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		/// <summary>Orthographic mapping from screen pixels to the world around the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			// This stub ignores the camera's rotation and viewport, unlike Unity's
			// ScreenToWorldPoint.
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	/// <summary>Keeps the triggers fired; a host-given table moves the state on a trigger.</summary>
	public class Animator : Behaviour
	{
		internal Dictionary<string, string> transitions = new Dictionary<string, string>();
		internal string state = "";
		internal List<string> fired = new List<string>();

		public void SetTrigger(string name)
		{
			fired.Add(name);
			// The state switches at once here. In Unity a trigger only sets a parameter, and the
			// controller changes state on a later update.
			if (transitions.ContainsKey(name)) state = transitions[name];
		}

		/// <summary>
		/// layerIndex is ignored, so every layer reports the same state.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

		internal override void OnClone() { fired = new List<string>(); }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Behaviour
	{
		Material shared;

		/// <summary>This renderer's own material, made on first use.</summary>
		public Material material { get { return shared ?? (shared = new Material()); } set { shared = value; } }

		internal override void OnClone() { shared = null; }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		public int width, height;
		byte[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGB24, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			// format and mipmap are ignored and the buffer is always three bytes per pixel, unlike
			// Unity.
			pixels = new byte[width * height * 3];
		}

		/// <summary>Nothing is rendered, so the frame read is blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { Array.Clear(pixels, 0, pixels.Length); }

		public void Apply() { }

		/// <summary>An 8-bit RGB PNG of the pixels.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					z.Write(pixels, y * width * 3, width * 3);
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, (uint)width);
			BigEndian(header, 4, (uint)height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, uint v)
		{
			for (int i = 0; i < 4; i++) b[at + i] = (byte)(v >> (24 - 8 * i));
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			BigEndian(b, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(b, 8 + data.Length, ~crc);
			s.Write(b, 0, b.Length);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// rect and pivot are ignored, unlike Unity.
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	public class GUITexture : Behaviour { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		internal int plays;

		public void Play()
		{
			// isPlaying never turns false again here, while in Unity it does when playback ends.
			isPlaying = true;
			plays++;
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public static class Physics2D
	{
		internal static HashSet<int> ignored = new HashSet<int>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
			if (ignore) ignored.Add(key);
			else ignored.Remove(key);
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			return ignored.Contains(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2));
		}

		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		/// <summary>
		/// The physics step: enabled colliders on active objects that begin to overlap are both sent
		/// OnTriggerEnter2D with the other, once per meeting; ignored layer pairs are skipped.
		/// </summary>
		internal static void Step()
		{
			// Unlike Unity, no Rigidbody2D is required, and OnTriggerStay2D and OnTriggerExit2D
			// are never sent.
			List<Collider2D> all = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer) || !Overlap(a, b)) continue;
					now.Add(Tuple.Create(a, b));
					if (touching.Contains(Tuple.Create(a, b))) continue;
					Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
					Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
				}
			touching = now;
		}

		/// <summary>Circles and axis-aligned boxes at their objects' positions.</summary>
		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is BoxCollider2D) { Collider2D t = a; a = b; b = t; }
			Vector2 p = a.transform.position, q = b.transform.position;
			BoxCollider2D box = b as BoxCollider2D, other = a as BoxCollider2D;
			if (box == null) return Vector2.Distance(p, q) < ((CircleCollider2D)a).radius + ((CircleCollider2D)b).radius;
			Vector2 h = box.size * 0.5f;
			// Collider offsets, scale and rotation are ignored, unlike Unity.
			if (other != null) return Math.Abs(p.x - q.x) < h.x + other.size.x / 2 && Math.Abs(p.y - q.y) < h.y + other.size.y / 2;
			Vector2 near = new Vector2(Mathf.Clamp(p.x, q.x - h.x, q.x + h.x), Mathf.Clamp(p.y, q.y - h.y, q.y + h.y));
			return Vector2.Distance(p, near) < ((CircleCollider2D)a).radius;
		}
	}

	/// <summary>What was drawn is kept, as the scene view would show it.</summary>
	public static class Gizmos
	{
		public static Color color = Color.white;
		internal static List<string> drawn = new List<string>();

		public static void DrawWireCube(Vector3 center, Vector3 size) { drawn.Add("cube " + center + " " + size + " " + color); }

		public static void DrawWireSphere(Vector3 center, float radius) { drawn.Add("sphere " + center + " " + radius + " " + color); }
	}

	public struct UIVertex
	{
		public Vector3 position;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
