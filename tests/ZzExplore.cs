using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	[Collection("Game")]
	public class ZzExplore
	{
		[Fact]
		public void Explore()
		{
			var log = new System.Text.StringBuilder();
			var sw = System.Diagnostics.Stopwatch.StartNew();
			Game.Restart(720, 1280);
			Game.RunUntilScene("SceneHomeHD");
			log.AppendLine("home after " + sw.ElapsedMilliseconds + "ms");
			for (int k = 0; k < 3; k++) { Game.Restart(720, 1280); Game.RunUntilScene("SceneHomeHD"); }
			log.AppendLine("roots: " + string.Join(",", Engine.roots.Select(r => r.name)));
			log.AppendLine("after 4 restarts " + sw.ElapsedMilliseconds + "ms");
			Engine.RunFrame();
			string o = Game.Output(() => Session.Click("Canvas/Homepanel/HelpButton"));
			var vs = Engine.FindAny("Canvas/HelpPanel/VideoScreen").GetComponent<Image>();
			var title = Engine.FindAny("Canvas/HelpPanel/Title").GetComponent<Image>();
			o += Game.Output(() => {
				for (int i = 0; i < 60; i++) { Engine.RunFrame(); Console.WriteLine(i + " t=" + Time.time + " vs=" + (vs.sprite == null ? "-" : vs.sprite.name) + " title=" + (title.sprite == null ? "-" : title.sprite.name)); }
			});
			log.AppendLine(o);
			o = Game.Output(() => { Session.Key(KeyCode.Escape); Session.Key(KeyCode.Escape); Session.Key(KeyCode.Escape); });
			log.AppendLine("esc: " + o + " quit=" + Engine.FindAny("Canvas/QuitPanel").activeSelf + " help=" + Engine.FindAny("Canvas/HelpPanel").activeSelf);
			File.WriteAllText("/tmp/explore.txt", log.ToString());
		}
	}
}
