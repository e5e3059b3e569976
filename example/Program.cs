// Plays the engine's part: sets up the device, loads the first scene, runs the frames and delivers the
// player's session of taps, clicks and keys.
using System;
using System.IO;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length == 0 || !args[0].Contains("x"))
			{
				Console.Error.WriteLine("usage: <W>x<H> [session-file] [--data DIR] [--language NAME]");
				return 2;
			}
			string[] size = args[0].Split('x');
			string session = null;
			string data = Path.Combine(AppContext.BaseDirectory, "data");
			SystemLanguage language = SystemLanguage.English;
			for (int i = 1; i < args.Length; i++)
			{
				if (args[i] == "--data") data = args[++i];
				// A language the game has no text for plays as English, as the game's own fallback does.
				else if (args[i] == "--language") language = Enum.TryParse(args[++i], true, out language) ? language : SystemLanguage.English;
				else session = args[i];
			}
			Scenes.Start(int.Parse(size[0]), int.Parse(size[1]), data, language);
			TextReader commands = session != null ? File.OpenText(session) : (Console.IsInputRedirected ? Console.In : null);
			if (commands == null) Engine.RunSeconds(5f);
			else Session.Run(commands);
			return 0;
		}
	}
}
