// The game runs once per test process, as on a device: its statics live as long as the process, so
// every test runs in the one "Game" collection, one after another.
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	[CollectionDefinition("Game")]
	public class GameCollection : ICollectionFixture<Game> { }

	public class Game
	{
		public static readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

		public Game()
		{
			Scenes.Start(720, 1280, Data, SystemLanguage.English);
		}

		/// <summary>
		/// Starts the player again on a screen of that size, from the first scene. The previous
		/// start's BackButtonPress is kept across loads and has no guard against a second copy, so it
		/// would answer the back key too: it is removed.
		/// </summary>
		public static void Restart(int width, int height)
		{
			Scenes.Start(width, height, Data, SystemLanguage.English);
			foreach (GameObject root in Engine.roots.ToArray())
			{
				BackButtonPress back = root.GetComponent<BackButtonPress>();
				if (back != null && back != BackButtonPress.Instance) UnityEngine.Object.Destroy(root);
			}
		}

		public static readonly string[] PackKeys = { "HeroPack", "stylePack", "ArtsyFashionista", "FunintheSun", "RedCarpetGlam", "RockStarCool", "Sweetheart", "playwithcolor", "AllCollections" };

		public static bool Active(string path)
		{
			return Engine.FindAny(path).activeInHierarchy;
		}

		/// <summary>
		/// The name of the sprite that the Image or SpriteRenderer at that path shows, or null.
		/// </summary>
		public static string Sprite(string path)
		{
			GameObject go = Engine.FindAny(path);
			Sprite s = go.GetComponent<SpriteRenderer>() != null ? go.GetComponent<SpriteRenderer>().sprite : go.GetComponent<UnityEngine.UI.Image>().sprite;
			return s == null ? null : s.name;
		}

		/// <summary>
		/// A data file as XmlSerializer reads it; a relative path is under the data folder.
		/// </summary>
		public static T Read<T>(string file)
		{
			using (StreamReader reader = new StreamReader(Path.Combine(Data, file)))
			{
				return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
			}
		}

		/// <summary>
		/// Writes the wardrobe to Dresses.xml in the data folder.
		/// </summary>
		public static void Write(AllDresses all)
		{
			using (StreamWriter writer = new StreamWriter(Path.Combine(Data, "Dresses.xml")))
			{
				new XmlSerializer(typeof(AllDresses)).Serialize(writer, all);
			}
		}

		/// <summary>
		/// Every dress that Dresses.xml holds.
		/// </summary>
		public static Dress[] Dresses()
		{
			return Dresses(Read<AllDresses>("Dresses.xml"));
		}

		/// <summary>
		/// Every dress of the wardrobe, list by list.
		/// </summary>
		public static Dress[] Dresses(AllDresses all)
		{
			return new[] { all.LongBottoms, all.LongTops, all.LongShoes, all.MediumTops, all.ShortTops, all.ShortShoes, all.ShortBottoms, all.Necklace, all.Accessories }.SelectMany(d => d).ToArray();
		}

		static readonly string[] Words = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };

		/// <summary>
		/// The digits the prompt of the parental gate at that path spells out.
		/// </summary>
		public static int[] Prompt(string gate)
		{
			string text = Engine.FindAny(gate + "/NumberText").GetComponent<UnityEngine.UI.Text>().text;
			return Array.ConvertAll(text.Split(','), w => Array.IndexOf(Words, w.Trim().ToLowerInvariant()));
		}

		/// <summary>
		/// Clicks the digit buttons of the parental gate at that path.
		/// </summary>
		public static void Type(string gate, params int[] digits)
		{
			foreach (int d in digits) Session.Click(gate + "/Digit" + d);
		}

		/// <summary>
		/// Runs frames until the scene of that name has loaded, for at most the given seconds.
		/// </summary>
		public static bool RunUntilScene(string name, float seconds = 10f)
		{
			for (int i = 0; i < seconds * 30 && Application.loadedLevelName != name; i++) Engine.RunFrame();
			return Application.loadedLevelName == name;
		}

		/// <summary>
		/// What the action prints: the game's logs and the stand-ins' lines.
		/// </summary>
		public static string Output(Action action)
		{
			TextWriter old = Console.Out;
			StringWriter writer = new StringWriter();
			Console.SetOut(writer);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(old);
			}
			return writer.ToString();
		}

		/// <summary>
		/// Runs frames until the condition holds, for at most the given seconds.
		/// </summary>
		public static bool RunUntil(Func<bool> condition, float seconds = 10f)
		{
			for (int i = 0; i < seconds * 30 && !condition(); i++) Engine.RunFrame();
			return condition();
		}
	}
}
