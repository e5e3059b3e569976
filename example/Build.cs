// Small helpers for the scene builders: objects, UI elements, blank placeholder sprites and the
// device's names and sizes.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
	public static class Build
	{
		static readonly Dictionary<string, UnityEngine.Sprite> blanks = new Dictionary<string, UnityEngine.Sprite>();

		/// <summary>
		/// The device's name as the scene objects spell it ("Ipad" for the iPad).
		/// </summary>
		public static string Device
		{
			get { return Helper.Device == DeviceResolutionTypes.IPad ? "Ipad" : Helper.Device.ToString(); }
		}

		/// <summary>
		/// Half the screen's height in world units, at 100 pixels a unit.
		/// </summary>
		public static float CameraSize
		{
			get
			{
				switch (Helper.Device)
				{
					case DeviceResolutionTypes.NHD: return 4f;
					case DeviceResolutionTypes.IPad:
					case DeviceResolutionTypes.Tabs: return 5.12f;
					default: return 6.4f;
				}
			}
		}

		/// <summary>
		/// A blank (white) placeholder sprite of the given size in pixels, its pivot at the centre or
		/// at the top left.
		/// </summary>
		public static UnityEngine.Sprite Blank(string name, int width = 100, int height = 100, bool topLeft = false)
		{
			string key = name + ":" + width + "x" + height + topLeft;
			UnityEngine.Sprite s;
			if (!blanks.TryGetValue(key, out s))
			{
				Texture2D t = new Texture2D(width, height);
				for (int i = 0; i < t.pixels.Length; i++) t.pixels[i] = Color.white;
				t.name = name;
				s = UnityEngine.Sprite.Create(t, new Rect(0, 0, width, height), topLeft ? new Vector2(0, 1) : new Vector2(0.5f, 0.5f));
				blanks[key] = s;
			}
			return s;
		}

		public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
		{
			return Obj(name, parent, x, y, z).AddComponent<T>();
		}

		public static SpriteRenderer Sprite(string name, Transform parent, UnityEngine.Sprite sprite, float x = 0, float y = 0, float z = 0)
		{
			SpriteRenderer r = Add<SpriteRenderer>(name, parent, x, y, z);
			r.sprite = sprite;
			return r;
		}

		/// <summary>
		/// A sprite with a box collider that fits it, for taps.
		/// </summary>
		public static GameObject Tappable(string name, Transform parent, float x, float y, float z = 0, int width = 100, int height = 100)
		{
			SpriteRenderer r = Sprite(name, parent, Blank(name, width, height), x, y, z);
			r.gameObject.AddComponent<BoxCollider2D>();
			return r.gameObject;
		}

		/// <summary>
		/// The scene's main camera with CameraAspectController.
		/// </summary>
		public static Camera MainCamera(string name = "Main Camera")
		{
			GameObject go = Obj(name, null, 0, 0, -10);
			go.tag = "MainCamera";
			Camera cam = go.AddComponent<Camera>();
			cam.orthographicSize = CameraSize;
			go.AddComponent<CameraAspectController>();
			return cam;
		}

		/// <summary>
		/// A UI root; at 0.01 a pixel, its layout in pixels lines up with the world in units.
		/// </summary>
		public static Transform Canvas(string name)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
			return go.transform;
		}

		public static GameObject Ui(string name, Transform parent, float x = 0, float y = 0, bool active = true)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent, false);
			((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
			if (!active) go.SetActive(false);
			return go;
		}

		public static Image Image(string name, Transform parent, float x = 0, float y = 0, UnityEngine.Sprite sprite = null)
		{
			Image image = Ui(name, parent, x, y).AddComponent<Image>();
			image.sprite = sprite;
			return image;
		}

		public static Text Text(string name, Transform parent, string text = "", float x = 0, float y = 0)
		{
			Text t = Ui(name, parent, x, y).AddComponent<Text>();
			t.text = text;
			return t;
		}

		public static Button Button(string name, Transform parent, UnityAction onClick, float x = 0, float y = 0)
		{
			GameObject go = Ui(name, parent, x, y);
			go.AddComponent<Image>().sprite = Blank(name);
			Button b = go.AddComponent<Button>();
			if (onClick != null) b.onClick.AddListener(onClick);
			return b;
		}

		public static AudioClip Clip(string name)
		{
			return AudioClip.Create(name, 44100, 1, 44100, false);
		}
	}
}
