// Stand-in for the engine's Resources folder (UnityEngine.Resources): reads the Resources/ folder
// beside the built assembly. A PNG gives a Texture2D or a Sprite, an .xml or .txt file a TextAsset;
// asset names are file names without extension, and the same file gives the same object each time.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static T Load<T>(string path) where T : Object
		{
			string file = FindFile(path);
			return file == null ? null : Asset(file, typeof(T)) as T;
		}

		/// <summary>
		/// Every asset of the type in the folder at path, by name, or the asset of the file at path.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			string dir = Path.Combine(Root, path);
			if (Directory.Exists(dir))
			{
				string[] files = Directory.GetFiles(dir);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string f in files)
				{
					T asset = Asset(f, typeof(T)) as T;
					if (asset != null) list.Add(asset);
				}
			}
			else
			{
				T asset = Load<T>(path);
				if (asset != null) list.Add(asset);
			}
			return list.ToArray();
		}

		public static void UnloadUnusedAssets() { }

		static string FindFile(string path)
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, name + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(f) == name) return f;
			}
			return null;
		}

		static Object Asset(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			string name = Path.GetFileNameWithoutExtension(file);
			bool image = ext == ".png";
			bool text = ext == ".xml" || ext == ".txt";
			if (image && type == typeof(Sprite))
			{
				return Cached(file + "#sprite", () =>
				{
					Texture2D t = (Texture2D)Asset(file, typeof(Texture2D));
					return Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
				});
			}
			if (image && (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Object)))
			{
				return Cached(file, () => Texture2D.FromPng(File.ReadAllBytes(file), name));
			}
			if (text && (type == typeof(TextAsset) || type == typeof(Object)))
			{
				return Cached(file, () => new TextAsset { name = name, text = File.ReadAllText(file) });
			}
			return null;
		}

		static Object Cached(string key, Func<Object> make)
		{
			Object o;
			if (!cache.TryGetValue(key, out o))
			{
				o = make();
				cache[key] = o;
			}
			return o;
		}
	}
}
