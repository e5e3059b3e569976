// Stand-in for the engine's application services (UnityEngine): Application, Screen, Time, Input,
// Debug, PlayerPrefs (kept in a file under persistentDataPath) and SceneManager. The host sets the
// screen size, the data folder and the device language through Engine.Configure.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Arabic, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish,
		Turkish
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		internal static string loadedScene = string.Empty;
		static string dataPath = Path.Combine(AppContext.BaseDirectory, "data");

		public static string persistentDataPath { get { return dataPath; } }
		public static string temporaryCachePath { get { return Path.Combine(dataPath, "cache"); } }
		public static string loadedLevelName { get { return loadedScene; } }
		public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
		/// <summary>
		/// This value is fixed in the stub; Unity reports the device's actual connection state.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		internal static void SetDataPath(string path)
		{
			dataPath = Path.GetFullPath(path);
			Directory.CreateDirectory(dataPath);
			Directory.CreateDirectory(temporaryCachePath);
			PlayerPrefs.Load();
		}

		public static void LoadLevel(string name) { Engine.LoadScene(name); }

		/// <summary>
		/// This only prints the address; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }

		public static void Quit()
		{
			// This only prints and sets the flag that Session.Run checks; Unity's Quit closes the
			// player.
			Console.WriteLine("[quit]");
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// Writes a PNG of the screen's size (nothing is rendered) under persistentDataPath.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			Texture2D shot = new Texture2D(Screen.width, Screen.height);
			string path = Path.Combine(dataPath, filename);
			File.WriteAllBytes(path, shot.EncodeToPNG());
			Console.WriteLine("[screenshot] " + path);
		}
	}

	public static class Screen
	{
		internal static int screenWidth = 720;
		internal static int screenHeight = 1280;

		public static int width { get { return screenWidth; } }
		public static int height { get { return screenHeight; } }
		/// <summary>
		/// This equals the screen size in the stub; Unity reports the display's resolution.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = screenWidth, height = screenHeight }; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Time
	{
		public static float time { get { return Engine.frame * Engine.FrameTime; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// Touches and keys as the host sets them for the current frame. The mouse follows the first
	/// touch and rests where it was last.
	/// </summary>
	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static Vector3 mouse = Vector3.zero;

		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		internal static void SetTouches(Touch[] value)
		{
			touches = value;
			if (value.Length > 0) mouse = value[0].position;
		}

		internal static void PressKey(KeyCode key) { keysDown.Add(key); }

		internal static void EndFrame() { keysDown.Clear(); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int eq = line.LastIndexOf('=');
				int v;
				if (eq > 0 && int.TryParse(line.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) values[line.Substring(0, eq)] = v;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		/// <summary>
		/// Every call rewrites the whole file; Unity keeps changes in memory until Save is called
		/// or the application quits.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> p in values) lines.Add(p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(FilePath, lines);
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
	}
}
