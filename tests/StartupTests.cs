// Start-up: the device class from the screen, the data seeded once, the splash reaching home, the
// camera's letterbox and pillarbox; and the pattern tiling job.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// xUnit runs tests that share a collection one at a time, which these tests need because each
	/// restarts the one game and reads the global Camera.main and Helper.Device.
	/// </summary>
	[Collection("Game")]
	public class StartupTests
	{
		/// <summary>
		/// Paths of the two seeded data files, compared against the bundled resources after each
		/// start.
		/// </summary>
		static readonly string Dresses = Path.Combine(Game.Data, "Dresses.xml");
		static readonly string Fabrics = Path.Combine(Game.Data, "Fabrics.xml");

		/// <summary>
		/// Reads an expected XML copy from the Resources folder beside the test assembly; the name
		/// is passed without its extension.
		/// </summary>
		static string Resource(string name)
		{
			return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".xml"));
		}

		/// <summary>
		/// Compares the camera viewport component by component within 1e-4, since the rect is
		/// computed from float screen ratios.
		/// </summary>
		static void AssertRect(float x, float y, float width, float height)
		{
			Rect r = Camera.main.rect;
			Assert.Equal(new[] { x, y, width, height }, new[] { r.x, r.y, r.width, r.height }, (a, b) => Math.Abs(a - b) < 1e-4f);
		}

		[Fact]
		public void EachDeviceClassSeedsItsDataOnceWritesItsSettingsAndItsSplashReachesItsHome()
		{
			// HD and HDPlus expect the same DressesHD seed, and IPad and Tabs share DressesIPad.
			var classes = new[]
			{
				new { W = 720, H = 1280, Device = DeviceResolutionTypes.HD, Splash = "SceneSplashHD", Home = "SceneHomeHD", Data = "DressesHD" },
				new { W = 800, H = 1280, Device = DeviceResolutionTypes.HDPlus, Splash = "SceneSplashHDPlus", Home = "SceneHomeHDPlus", Data = "DressesHD" },
				new { W = 480, H = 800, Device = DeviceResolutionTypes.NHD, Splash = "SceneSplashNHD", Home = "SceneHomeNHD", Data = "DressesNHD" },
				new { W = 768, H = 1024, Device = DeviceResolutionTypes.IPad, Splash = "SceneSplashIpad", Home = "SceneHomeIPad", Data = "DressesIPad" },
				new { W = 600, H = 1024, Device = DeviceResolutionTypes.Tabs, Splash = "SceneSplashTabs", Home = "SceneHomeTabs", Data = "DressesIPad" },
			};
			try
			{
				foreach (var c in classes)
				{
					// Deleting the data before each class makes every pass seed from scratch, so
					// each class's own dresses file is what gets compared.
					Home.DeleteData();
					// The returned text is searched below for the device line and the analytics
					// event.
					string output = Game.Output(() =>
					{
						Game.Restart(c.W, c.H);
						Assert.True(Game.RunUntilScene(c.Splash, 0.1f), c.Splash);
						Assert.True(Game.RunUntilScene(c.Home), c.Home);
						Engine.RunFrame();
					});
					Assert.Equal(c.Device, Helper.Device);
					Assert.Contains("Device type : " + c.Device, output);
					Assert.Contains("[analytics] app_opened", output);
					Assert.Contains("game_audio=", File.ReadAllText(Path.Combine(Game.Data, "PlayerPrefs.txt")));
					Assert.Equal(Resource(c.Data), File.ReadAllText(Dresses));
					Assert.Equal(Resource("Fabrics"), File.ReadAllText(Fabrics));
					// Each of these sizes is exactly its class's own screen, so the camera fills
					// it with no bars.
					AssertRect(0, 0, 1, 1);
				}

				// The data is not deleted here, so after the restart the edited files must survive
				// untouched, which shows seeding happens only when the data is absent.
				string edited = File.ReadAllText(Dresses).Replace("<LongBottoms>", "<!-- edited --><LongBottoms>");
				File.WriteAllText(Dresses, edited);
				File.WriteAllText(Fabrics, "edited");
				Game.Restart(720, 1280);
				Assert.True(Game.RunUntilScene("SceneSplashHD", 0.1f));
				Assert.Equal(edited, File.ReadAllText(Dresses));
				Assert.Equal("edited", File.ReadAllText(Fabrics));
			}
			finally
			{
				// Runs even when an assertion fails, leaving fresh data and an HD start for the
				// next test in the collection.
				Home.DeleteData();
				Game.Restart(720, 1280);
				Engine.RunFrame();
			}
		}

		[Fact]
		public void CameraLetterboxesATallerScreenAndPillarboxesAWiderOneForTheHdClass()
		{
			// 540/1200 is 0.45, narrower than the HD ratio 720/1280 = 0.5625, so the view height
			// is 0.45/0.5625 = 0.8, centred at y = (1 - 0.8)/2 = 0.1.
			Game.Restart(540, 1200);
			Assert.True(Game.RunUntil(() => Application.loadedLevelName.StartsWith("SceneSplash"), 0.1f));
			Engine.RunFrame();
			Assert.Equal(DeviceResolutionTypes.HD, Helper.Device);
			AssertRect(0, 0.1f, 1, 0.8f);

			// 1000/1280 is 0.78125, wider than HD, so the width is 0.5625/0.78125 = 0.72, centred
			// at x = (1 - 0.72)/2 = 0.14.
			Game.Restart(1000, 1280);
			Assert.True(Game.RunUntil(() => Application.loadedLevelName.StartsWith("SceneSplash"), 0.1f));
			Engine.RunFrame();
			Assert.Equal(DeviceResolutionTypes.HD, Helper.Device);
			AssertRect(0.14f, 0, 0.72f, 1);
		}

		/// <summary>
		/// The job, held at the start of its work until released, counting its OnFinished calls.
		/// </summary>
		class HeldJob : Job
		{
			public readonly ManualResetEventSlim Release = new ManualResetEventSlim();
			public int Finished;
			public int FinishedOn;

			/// <summary>
			/// Blocking the worker before the base work lets the test see Update return false while
			/// the job is still running.
			/// </summary>
			protected override void ThreadFunction()
			{
				Release.Wait();
				base.ThreadFunction();
			}

			protected override void OnFinished()
			{
				Finished++;
				// Recorded so the test can check that OnFinished runs on the thread that calls
				// Update.
				FinishedOn = Environment.CurrentManagedThreadId;
			}
		}

		[Fact]
		public void JobTilesThePatternOverOpaquePixelsAndKeepsTransparentOnes()
		{
			Color[] pattern = new Color[64 * 64];
			// The red channel encodes each pattern pixel's index as i/4096, so a result reveals
			// which pattern pixel was copied.
			for (int i = 0; i < pattern.Length; i++) pattern[i] = new Color(i / 4096f, 1, 1, 1);
			Color[] dress = new Color[512 * 2];
			// Every third dress pixel has alpha 0 and must be left alone; the others have alpha
			// 0.5.
			for (int i = 0; i < dress.Length; i++) dress[i] = new Color(0.5f, 0, 0, i % 3 == 0 ? 0 : 0.5f);
			HeldJob job = new HeldJob { DressColor = dress, PatternColor = pattern, texWidth = 512, texHeight = 2, patternWidth = 64, patternHeight = 64 };

			job.Start();
			Assert.False(job.Update());
			job.Release.Set();
			// Polls Update for up to 5000 ms until the released job reports done.
			Assert.True(SpinWait.SpinUntil(job.Update, 5000));
			// A further Update still reports done while Finished stays 1, so OnFinished is not
			// repeated.
			Assert.True(job.Update());
			Assert.Equal(1, job.Finished);
			Assert.Equal(Environment.CurrentManagedThreadId, job.FinishedOn);

			// The comment's example: texWidth 512, a 64x64 pattern, i=1000 gives y=1, x=104.
			Assert.Equal(new Color(104 / 4096f, 1, 1, 0.5f), dress[1000]);
			// Index 70 is row 0, column 70, which wraps to pattern index 6, keeping the dress
			// alpha 0.5.
			Assert.Equal(new Color(6 / 4096f, 1, 1, 0.5f), dress[70]);
			// 999 is a multiple of 3, so this transparent pixel keeps its original colour.
			Assert.Equal(new Color(0.5f, 0, 0, 0), dress[999]);
		}
	}
}
