// Stand-in for the engine's drawing data and components (UnityEngine): sprites, textures with real
// PNG reading and writing, materials, renderers, text meshes, an orthographic camera that draws
// nothing, the animator's stored parameters and audio that only prints what it plays.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 }

	public class Texture : Object
	{
		public virtual int width { get { return 0; } }
		public virtual int height { get { return 0; } }
	}

	/// <summary>
	/// Pixels are kept bottom row first, as the engine counts them.
	/// </summary>
	public class Texture2D : Texture
	{
		int w;
		int h;
		internal Color[] pixels;

		public Texture2D(int width, int height)
		{
			w = width;
			h = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// The format and mipChain arguments are ignored, so the texture is always a plain colour
		/// array with no mipmaps, whereas Unity honours both.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		public override int width { get { return w; } }
		public override int height { get { return h; } }

		internal static Texture2D FromPng(byte[] data, string name)
		{
			ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			Texture2D t = new Texture2D(image.Width, image.Height);
			t.name = name;
			for (int y = 0; y < image.Height; y++)
			{
				int row = (image.Height - 1 - y) * image.Width * 4;
				for (int x = 0; x < image.Width; x++)
				{
					int i = row + x * 4;
					t.pixels[y * image.Width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
				}
			}
			return t;
		}

		/// <summary>
		/// Coordinates outside the texture are clamped to its edge.
		/// </summary>
		public Color GetPixel(int x, int y)
		{
			if (w == 0 || h == 0) return Color.clear;
			x = Mathf.Clamp(x, 0, w - 1);
			y = Mathf.Clamp(y, 0, h - 1);
			return pixels[y * w + x];
		}

		/// <summary>
		/// Copies from RenderTexture.active, which holds nothing drawn: the area becomes clear.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					int px = destX + x, py = destY + y;
					if (px < w && py < h) pixels[py * w + px] = Color.clear;
				}
			}
		}

		/// <summary>
		/// An empty body: reading and PNG encoding use the pixel array directly, whereas Unity's
		/// Apply uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			byte[] data = new byte[w * h * 4];
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					Color c = pixels[y * w + x];
					int i = ((h - 1 - y) * w + x) * 4;
					data[i] = ToByte(c.r);
					data[i + 1] = ToByte(c.g);
					data[i + 2] = ToByte(c.b);
					data[i + 3] = ToByte(c.a);
				}
			}
			using (MemoryStream stream = new MemoryStream())
			{
				new ImageWriter().WritePng(data, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}

		static byte ToByte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }
	}

	public class RenderTexture : Texture
	{
		int w;
		int h;

		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth)
		{
			w = width;
			h = height;
		}

		public override int width { get { return w; } }
		public override int height { get { return h; } }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		/// <summary>
		/// pivot is relative to the rect, (0.5, 0.5) being its centre.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = 100f, name = texture.name };
		}

		public Bounds bounds
		{
			get
			{
				float sw = rect.width / pixelsPerUnit, sh = rect.height / pixelsPerUnit;
				return new Bounds(new Vector3((0.5f - pivot.x) * sw, (0.5f - pivot.y) * sh, 0), new Vector3(sw, sh, 0.2f));
			}
		}
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, which returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Color color { get; set; }

		public Material(Shader shader)
		{
			name = shader == null ? "Material" : shader.name;
			color = Color.white;
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}

		/// <summary>
		/// Ignored here, whereas Unity turns on the shader keyword for this material.
		/// </summary>
		public void EnableKeyword(string keyword) { }
	}

	public class Renderer : Component
	{
		static readonly Material defaultMaterial = new Material(Shader.Find("Sprites-Default"));

		Material shared = defaultMaterial;
		[NonSerialized]
		internal bool instanced;

		public string sortingLayerName = "Default";
		public int sortingOrder;

		/// <summary>
		/// The renderer's own copy of its material, made on first use and kept as sharedMaterial.
		/// </summary>
		public Material material
		{
			get
			{
				if (!instanced)
				{
					shared = shared == null ? new Material(defaultMaterial) : new Material(shared);
					shared.name = shared.name + " (Instance)";
					instanced = true;
				}
				return shared;
			}
			set
			{
				shared = value;
				instanced = true;
			}
		}

		public Material sharedMaterial
		{
			get { return shared; }
			set
			{
				shared = value;
				instanced = false;
			}
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Matrix4x4 worldToLocalMatrix { get { return transform.WorldToLocal(); } }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Bounds b = sprite.bounds;
				Vector3 s = transform.lossyScale;
				Vector3 size = Vector3.Scale(b.size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.position + Vector3.Scale(b.center, s), size);
			}
		}
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float farClipPlane = 1000f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		float aspectOverride = -1f;

		static readonly List<Camera> cameras = new List<Camera>();

		internal override void OnAdded() { cameras.Add(this); }

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				cameras.RemoveAll(c => c.destroyed);
				foreach (Camera c in cameras)
				{
					if (c.enabled && c.gameObject.tag == "MainCamera" && c.gameObject.activeInHierarchy) return c;
				}
				return null;
			}
		}

		Rect PixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		public float aspect
		{
			get
			{
				if (aspectOverride > 0) return aspectOverride;
				Rect p = PixelRect;
				return p.height == 0 ? 1f : p.width / p.height;
			}
			set { aspectOverride = value; }
		}

		/// <summary>
		/// Draws nothing: the stand-in has no renderer.
		/// </summary>
		public void Render() { }

		public Vector3 ScreenToViewportPoint(Vector3 p)
		{
			Rect r = PixelRect;
			return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z);
		}

		Vector3 ViewportToWorld(Vector3 v)
		{
			Vector3 c = transform.position;
			// The mapping is always orthographic and ignores the camera's rotation, whereas Unity
			// uses the camera's own projection and orientation.
			return new Vector3(c.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2f * orthographicSize, c.z + v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorld(ScreenToViewportPoint(p)); }

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			Rect r = PixelRect;
			float vx = (w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f;
			float vy = (w.y - c.y) / (2f * orthographicSize) + 0.5f;
			return new Vector3(r.x + vx * r.width, r.y + vy * r.height, w.z - c.z);
		}

		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 origin = ViewportToWorld(new Vector3(v.x, v.y, nearClipPlane));
			// The ray always points along world +z from the near plane, whereas Unity's ray
			// follows the way the camera faces.
			return new Ray(origin, Vector3.forward);
		}

		public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
	}

	/// <summary>
	/// Holds the parameters it is given; no animation plays.
	/// </summary>
	public sealed class Animator : Behaviour
	{
		internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
		internal Dictionary<string, int> ints = new Dictionary<string, int>();

		public bool GetBool(string name)
		{
			bool v;
			return bools.TryGetValue(name, out v) && v;
		}

		public void SetBool(string name, bool value) { bools[name] = value; }

		public int GetInteger(string name)
		{
			int v;
			return ints.TryGetValue(name, out v) ? v : 0;
		}

		public void SetInteger(string name, int value) { ints[name] = value; }
	}

	public sealed class AudioClip : Object
	{
		/// <summary>
		/// Length, channels, frequency and stream are ignored, so the clip holds only its name,
		/// unlike Unity's, which holds sample data of that shape.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	/// <summary>
	/// Prints what it plays; no sound is made.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[audio] play " + (clip == null ? "(none)" : clip.name));
		}

		public void Stop() { isPlaying = false; }
	}

	public sealed class TextAsset : Object
	{
		public string text { get; internal set; }
	}
}
