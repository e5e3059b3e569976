// Stand-in for the engine's Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable) and
// for the device behind it: the player's current activity, which runs a runnable on its UI thread,
// and the gallery plugin that AndroidBridge names, which writes the PNG it is given into a Gallery/
// folder under persistentDataPath.
using System;
using System.IO;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		internal string className;

		internal AndroidJavaObject() { }

		public void Call(string methodName, params object[] args)
		{
			if (className == Device.Activity && methodName == "runOnUiThread")
			{
				((AndroidJavaRunnable)args[0])();
			}
			else if (className == Device.GalleryPlugin && methodName == "SetContext")
			{
			}
			else if (className == Device.GalleryPlugin && methodName == "WriteImageToGallery")
			{
				Device.WriteImageToGallery((byte[])args[0]);
			}
			else
			{
				throw new UnityException("java.lang.NoSuchMethodError: " + methodName);
			}
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			if (className != Device.Player && className != Device.GalleryPlugin)
			{
				throw new UnityException("java.lang.ClassNotFoundException: " + className);
			}
			this.className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className == Device.Player && fieldName == "currentActivity")
			{
				return (T)(object)new AndroidJavaObject { className = Device.Activity };
			}
			throw new UnityException("java.lang.NoSuchFieldError: " + fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == Device.GalleryPlugin && methodName == "GetInstance")
			{
				return (T)(object)new AndroidJavaObject { className = Device.GalleryPlugin };
			}
			throw new UnityException("java.lang.NoSuchMethodError: " + methodName);
		}
	}

	static class Device
	{
		internal const string Player = "com.unity3d.player.UnityPlayer";
		internal const string Activity = "android.app.Activity";
		internal const string GalleryPlugin = "com.evlerix.matchthree.MyExampleBridge";

		internal static void WriteImageToGallery(byte[] bytes)
		{
			string dir = Path.Combine(Application.persistentDataPath, "Gallery");
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, "image" + (Directory.GetFiles(dir).Length + 1) + ".png");
			File.WriteAllBytes(path, bytes);
			Console.WriteLine("[gallery] " + path + " " + bytes.Length);
		}
	}
}
