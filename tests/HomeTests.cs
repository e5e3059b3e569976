// The home scene (HD): its menu, the back key, the help pages, the parental gate and the store, played
// through the example's scene and the player's clicks, taps and keys.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Brings the player to the home scene and acts on it.
	/// </summary>
	static class Home
	{
		public const string Gate = "Canvas/AgeGatePanelHomeHD";
		public const string Shop = "Canvas/ShoppingCart";
		/// <summary>
		/// Nine pack name prefixes in shop order. The tests pair them by index with Game.PackKeys
		/// and with the sku list in the gate test, so all three lists must keep the same order and
		/// length.
		/// </summary>
		public static readonly string[] Packs = { "Hero", "Style", "Artsy", "FunInSun", "RedCarpetGlam", "RockStar", "SweetHeart", "PlayWithColor", "AllCollections" };

		/// <summary>
		/// Starts the player again in a 720 by 1280 portrait screen and waits up to the default 10
		/// seconds (300 frames) for the home scene. It then runs one more frame, so the loaded
		/// scene has a frame of its own before any test looks at it.
		/// </summary>
		public static void Start()
		{
			Game.Restart(720, 1280);
			Assert.True(Game.RunUntilScene("SceneHomeHD"));
			Engine.RunFrame();
		}

		/// <summary>
		/// Expects a UI Text at the path and returns what it currently shows.
		/// </summary>
		public static string Text(string path)
		{
			return Engine.FindAny(path).GetComponent<Text>().text;
		}

		/// <summary>
		/// Reads the price label of each pack in the order of Packs. For example, "Hero" reads
		/// "Canvas/ShoppingCart/HeroPack/Price", and its result is the first entry.
		/// </summary>
		public static string[] Labels()
		{
			return Packs.Select(p => Text(Shop + "/" + p + "Pack/Price")).ToArray();
		}

		/// <summary>
		/// Reads the digits spelled out by the home parental gate. An unknown word comes back as
		/// -1.
		/// </summary>
		public static int[] Prompt()
		{
			return Game.Prompt(Gate);
		}

		/// <summary>
		/// Clicks the digit buttons of the home gate in the given order.
		/// </summary>
		public static void Type(params int[] digits)
		{
			Game.Type(Gate, digits);
		}

		/// <summary>
		/// Sets every pack key to 0 so that the store shows prices. PlayerPrefs live as long as the
		/// test process, so tests that change ownership call this again in their finally blocks.
		/// </summary>
		public static void ResetPacks()
		{
			foreach (string key in Game.PackKeys) PlayerPrefs.SetInt(key, 0);
		}

		/// <summary>
		/// Removes the two data files; File.Delete does not throw when a file is already missing.
		/// The purchase test reads both files again after Start, so it needs the game to write them
		/// anew.
		/// </summary>
		public static void DeleteData()
		{
			File.Delete(Path.Combine(Game.Data, "Dresses.xml"));
			File.Delete(Path.Combine(Game.Data, "Fabrics.xml"));
		}

	}

	/// <summary>
	/// Joins the serial "Game" collection, because every test drives the same process-wide game.
	/// </summary>
	[Collection("Game")]
	public class HomeTests
	{
		const string Help = "Canvas/HelpPanel";
		/// <summary>
		/// Ends with a slash so that control names can be appended directly.
		/// </summary>
		const string Controls = "Canvas/HelpPanel/HelpControls/";

		/// <summary>
		/// Counts help-step analytics events in captured output. For example, opening help and then
		/// reaching page 2 gives 2.
		/// </summary>
		static int HelpEvents(string output)
		{
			return Regex.Matches(output, "_Help_step_complete").Count;
		}

		[Fact]
		public void HomeMenuOpensAndClosesItsPanels()
		{
			// Arriving home must start the elevator music and ask for an interstitial ad.
			string arrival = Game.Output(Home.Start);
			Assert.Contains("[audio] play InsideElevator", arrival);
			Assert.Contains("[ad] showInterstitial", arrival);
			Assert.True(Game.Active("Canvas/Homepanel"));
			// Each row lists the home button, the panel it opens, text expected on opening, and
			// text expected on closing. The help row checks only the click sound.
			string[][] panels =
			{
				new[] { "EulaButton", "EulaPanel", "To_Eula {st1=user, st2=From_Home}", "To_Home {st1=user, st2=From_Eula}" },
				new[] { "PrivacyButton", "PrivacyPanel", "To_Privacy {st1=user, st2=From_Home}", "To_Home {st1=user, st2=From_Privacy}" },
				new[] { "ShopButton", "ShoppingCart", "To_ShoppingCart {st1=user, st2=From_Home}", "To_Home {st1=user, st2=From_ShoppingCart}" },
				new[] { "HelpButton", "HelpPanel", "[audio] play ButtonClick", "[audio] play ButtonClick" },
			};
			foreach (string[] p in panels)
			{
				// Opens the panel, checks its output and that it is active, then closes it and
				// checks that only the home panel remains.
				Assert.Contains(p[2], Game.Output(() => Session.Click("Canvas/Homepanel/" + p[0])));
				Assert.True(Game.Active("Canvas/" + p[1]));
				Assert.Contains(p[3], Game.Output(() => Session.Click("Canvas/" + p[1] + "/CloseButton")));
				Assert.False(Game.Active("Canvas/" + p[1]));
				Assert.True(Game.Active("Canvas/Homepanel"));
			}

			Session.Click("Canvas/Homepanel/EulaButton");
			// Clicks the three EULA links in a row. The expected text is three lines, so "\r" is
			// stripped to match on any platform's newline.
			string links = Game.Output(() =>
			{
				foreach (string link in new[] { "PrivacyStatementLink", "AdrLink", "JamsAdrLink" }) Session.Click("Canvas/EulaPanel/" + link);
			});
			Assert.Contains("[url] http://corporate.example/privacy-statement.aspx\n[url] http://www.adr.org/\n[url] http://www.jamsadr.com", links.Replace("\r", ""));

			Session.Click("Canvas/EulaPanel/CloseButton");
			Session.Click("Canvas/Homepanel/ShopButton");
			// A pause with the shop open, followed by a resume, must replay the music and close
			// the shop.
			Session.Execute("pause");
			Assert.Contains("[audio] play InsideElevator", Game.Output(() => Session.Execute("resume")));
			Assert.False(Game.Active(Home.Shop));
			Assert.True(Game.Active("Canvas/Homepanel"));

			// The first Escape shows the quit panel and No hides it. The second Escape shows it
			// again for the Yes path.
			Session.Key(KeyCode.Escape);
			Session.Click("Canvas/QuitPanel/NoButton");
			Assert.False(Game.Active("Canvas/QuitPanel"));
			Session.Key(KeyCode.Escape);
			// QuitRequested is process-wide, so the finally block clears it; otherwise every later
			// test would run with quit already asked for.
			try
			{
				Assert.Contains("[quit]", Game.Output(() => Session.Click("Canvas/QuitPanel/YesButton")));
				Assert.True(Engine.QuitRequested);
			}
			finally
			{
				Engine.QuitRequested = false;
			}

			// The design button is taken before the closet click. Choosing one destination must
			// disable the other, and the new scene must load within 1 second (30 frames).
			Button design = Engine.FindAny("Canvas/Homepanel/DesignButton").GetComponent<Button>();
			Assert.Contains("To_Closet {st1=user, st2=From_Home}", Game.Output(() => Session.Click("Canvas/Homepanel/ClosetButton")));
			Assert.False(design.interactable);
			Assert.True(Game.RunUntilScene("ClosetDollSelectionSceneHD", 1));

			// The closet scene replaced home, so the player is brought back before the design path
			// is tried.
			Home.Start();
			Button closet = Engine.FindAny("Canvas/Homepanel/ClosetButton").GetComponent<Button>();
			Assert.Contains("To_DesignStudio {st1=user, st2=From_Home}", Game.Output(() => Session.Click("Canvas/Homepanel/DesignButton")));
			Assert.False(closet.interactable);
			Assert.True(Game.RunUntilScene("DesignStudioHD", 1));
		}

		[Fact]
		public void BackKeyOffersQuitOnHomeAndOtherwiseClosesTheNewestOverlay()
		{
			Home.Start();
			Session.Key(KeyCode.Escape);
			Assert.True(Game.Active("Canvas/QuitPanel"));
			Session.Key(KeyCode.Escape);
			Assert.False(Game.Active("Canvas/QuitPanel"));

			// Each overlay opened from home must be closed by one Escape without offering quit.
			foreach (string[] p in new[] { new[] { "EulaButton", "EulaPanel" }, new[] { "PrivacyButton", "PrivacyPanel" }, new[] { "HelpButton", "HelpPanel" } })
			{
				Session.Click("Canvas/Homepanel/" + p[0]);
				Session.Key(KeyCode.Escape);
				Assert.False(Game.Active("Canvas/" + p[1]));
				Assert.True(Game.Active("Canvas/Homepanel"));
				Assert.False(Game.Active("Canvas/QuitPanel"));
			}

			Session.Click("Canvas/Homepanel/ShopButton");
			// The buy button stacks the gate over the shop. The first Escape closes only the gate,
			// and the second closes the shop without showing the quit panel.
			Session.Click(Home.Shop + "/HeroPack/BuyButton");
			Session.Key(KeyCode.Escape);
			Assert.False(Game.Active(Home.Gate));
			Assert.True(Game.Active(Home.Shop));
			Session.Key(KeyCode.Escape);
			Assert.False(Game.Active(Home.Shop));
			Assert.False(Game.Active("Canvas/QuitPanel"));
		}

		[Fact]
		public void BackStackMovesARepeatedEntryToTheTopKeepsTheOthersInOrderAndIgnoresTheKeyWhenEmpty()
		{
			Home.Start();
			Session.Click("Canvas/Homepanel/HelpButton");
			Session.Click("Canvas/Homepanel/ShopButton");
			Session.Click(Home.Shop + "/HeroPack/BuyButton");
			// HomeScreen, HelpScreen, Shopping, AgeRestriction -> HomeScreen, AgeRestriction, HelpScreen
			BackButtonPress.Instance.AddToStack(ScreenTypes.HelpScreen);
			// Removing the shop entry leaves the shop panel visible while it is off the stack.
			BackButtonPress.Instance.RemoveFromStack(ScreenTypes.Shopping);

			// Each Escape closes the newest entry: help first, then the gate. The third lands on
			// home and opens the quit panel, while the shop, no longer tracked, stays open.
			Session.Key(KeyCode.Escape);
			Assert.False(Game.Active(Help));
			Assert.True(Game.Active(Home.Gate));
			Session.Key(KeyCode.Escape);
			Assert.False(Game.Active(Home.Gate));
			Assert.False(Game.Active("Canvas/QuitPanel"));
			Session.Key(KeyCode.Escape);
			Assert.True(Game.Active("Canvas/QuitPanel"));
			Assert.True(Game.Active(Home.Shop));

			// With the quit entry removed, the key must then change nothing, play no sound and log
			// no error.
			BackButtonPress.Instance.RemoveFromStack(ScreenTypes.Quit);
			int errors = Engine.Errors.Count;
			Assert.DoesNotContain("[audio]", Game.Output(() => Session.Key(KeyCode.Escape)));
			Assert.True(Game.Active("Canvas/QuitPanel"));
			Assert.True(Game.Active(Home.Shop));
			Assert.Equal(errors, Engine.Errors.Count);
		}

		[Fact]
		public void HelpPlaysEachPageAtEightFramesASecondThenMovesOn()
		{
			Home.Start();
			Image video = Engine.FindAny(Help + "/VideoScreen").GetComponent<Image>();
			string frames = string.Empty;
			float[] times = new float[4];
			// Records each new frame name once and notes when each "Help1" frame first appeared,
			// indexed by the digit after "Help1". For example, "Help12" stores Time.time in
			// times[2]. It returns whether the title shows the given page.
			Func<string, bool> showing = title =>
			{
				string frame = video.sprite == null ? null : video.sprite.name;
				if (frame != null && !frames.EndsWith(frame + " "))
				{
					if (frame.StartsWith("Help1") && times[frame[5] - '0'] == 0) times[frame[5] - '0'] = Time.time;
					frames += frame + " ";
				}
				return Game.Sprite(Help + "/Title") == title;
			};

			string output = Game.Output(() =>
			{
				Session.Click("Canvas/Homepanel/HelpButton");
				Assert.True(Game.RunUntil(() => showing("HelpTitle1"), 1));
			});
			Assert.StartsWith("Swipe the finger", Home.Text(Help + "/InfoText"));
			// The world-space caption must mirror the canvas info text.
			Assert.Equal(Home.Text(Help + "/InfoText"), Engine.FindAny(Controls + "Caption").GetComponent<TextMesh>().text);
			Assert.Equal("PageSelected", Game.Sprite(Help + "/pageIn1"));
			Assert.Equal("PageSelected", Game.Sprite(Controls + "pagein1"));
			Assert.Equal("PageDeselected", Game.Sprite(Controls + "pagein2"));
			Assert.Equal("HelpTitle1", Game.Sprite(Controls + "Title"));

			// Keeps running frames up to 2 seconds until page 2, adding that output to the output
			// from opening.
			output += Game.Output(() => Assert.True(Game.RunUntil(() => showing("HelpTitle2"), 2)));
			Assert.StartsWith("Help10 Help11 Help12 Help13 ", frames);
			// Consecutive first appearances of Help10 through Help13 must be 0.125 seconds apart,
			// within 0.035 seconds either way, which means 8 frames a second.
			for (int i = 1; i < 4; i++) Assert.InRange(times[i] - times[i - 1], 0.125f - 0.035f, 0.125f + 0.035f);
			Assert.StartsWith("Change the color", Home.Text(Help + "/InfoText"));
			// One event per page reached: page 1 logs step 02 and page 2 logs step 03, which is
			// page plus one.
			Assert.Equal(2, HelpEvents(output));
			Assert.Contains("[analytics] 02_Help_step_complete {st1=user, st2=help}", output);
			Assert.Contains("[analytics] 03_Help_step_complete {st1=user, st2=help}", output);

			Session.Tap(Help + "/HelpClose");
			Assert.False(Game.Active(Help));

			// Closed while page 1 is still loading, help opens on page 1 again and plays it.
			Session.Click("Canvas/Homepanel/HelpButton");
			// Closes at once, before page 1 has played.
			Session.Tap(Help + "/HelpClose");
			Session.Click("Canvas/Homepanel/HelpButton");
			// Clears the record so that Help11 has to appear in this new showing.
			frames = string.Empty;
			Assert.True(Game.RunUntil(() => showing("HelpTitle1") && frames.Contains("Help11"), 1));
		}

		[Fact]
		public void HelpPageChangedWhileItPlaysThrowsNothingAndThePageShownPlaysAgain()
		{
			Home.Start();
			Image video = Engine.FindAny(Help + "/VideoScreen").GetComponent<Image>();
			Func<string, bool> showing = frame => video.sprite != null && video.sprite.name == frame;
			int errors = Engine.Errors.Count;
			Session.Click("Canvas/Homepanel/HelpButton");
			// Waits until page 1 is partway through, then selects page 1 again. It must restart at
			// Help10 within 3 frames and still move on to page 2 afterwards.
			Assert.True(Game.RunUntil(() => showing("Help11"), 1));
			Session.Tap(Controls + "pagein1");
			Assert.True(Game.RunUntil(() => showing("Help10"), 0.1f));
			Assert.True(Game.RunUntil(() => showing("Help21"), 1));
			// Jumping straight to page 3 mid-play must show its frames, and none of these changes
			// may log an error.
			Session.Tap(Controls + "pagein3");
			Assert.True(Game.RunUntil(() => showing("Help31"), 1));
			Assert.Equal(errors, Engine.Errors.Count);
		}

		[Fact]
		public void BackKeyAfterTheWorldSpaceHelpCloseOffersQuit()
		{
			Home.Start();
			Session.Click("Canvas/Homepanel/HelpButton");
			// A tap on the world-space close button, not a canvas click, must still leave home so
			// that Escape offers quit.
			Session.Tap(Help + "/HelpClose");
			Session.Key(KeyCode.Escape);
			Assert.True(Game.Active("Canvas/QuitPanel"));
		}

		[Fact]
		public void HelpPageButtonsShowTheirPageAndNextOrPreviousMoveOnePageWithWrapping()
		{
			Home.Start();
			Session.Click("Canvas/Homepanel/HelpButton");
			Assert.True(Game.RunUntil(() => Game.Sprite(Help + "/Title") == "HelpTitle1", 1));
			// Performs the action, waits for that page's title, and checks for exactly one help
			// event numbered page plus one and for that page's dot being selected.
			Action<Action, int> shows = (act, page) =>
			{
				string output = Game.Output(() =>
				{
					act();
					Assert.True(Game.RunUntil(() => Game.Sprite(Help + "/Title") == "HelpTitle" + page, 1), "page " + page);
				});
				Assert.Equal(1, HelpEvents(output));
				Assert.Contains("0" + (page + 1) + "_Help_step_complete", output);
				Assert.Equal("PageSelected", Game.Sprite(Controls + "pagein" + page));
			};
			shows(() => Session.Click(Help + "/pageIn2"), 2);
			shows(() => Session.Tap(Controls + "pagein5"), 5);
			// Next from page 5 wraps to page 1, and Previous from page 1 wraps back to page 5.
			shows(() => Session.Tap(Controls + "HelpNext"), 1);
			shows(() => Session.Tap(Controls + "HelpPrevious"), 5);
			shows(() => Session.Tap(Controls + "HelpPrevious"), 4);
			shows(() => Session.Tap(Controls + "pagein3"), 3);
			shows(() => Session.Tap(Controls + "HelpNext"), 4);
		}

		[Fact]
		public void GateRunsTheChosenActionOnceItsSpelledDigitsAreTyped()
		{
			Home.ResetPacks();
			Home.Start();
			Session.Click("Canvas/Homepanel/ShopButton");
			// The Helper sku constants, in the same order as Home.Packs and Game.PackKeys.
			string[] skus = { Helper.PackHero, Helper.PackStyle, Helper.PackArtsy, Helper.PackFunInSun, Helper.PackRedCarpetGlam, Helper.PackRockStarCool, Helper.PackSweetHeart, Helper.PackPlayWithColor, Helper.PackAllCollections };
			for (int i = 0; i < skus.Length; i++)
			{
				Session.Click(Home.Shop + "/" + Home.Packs[i] + "Pack/BuyButton");
				Assert.True(Game.Active(Home.Gate));
				// The prompt must spell three known digit words; an unknown word would give -1.
				Assert.Equal(3, Home.Prompt().Count(d => d >= 0));
				// Typing the prompt's own digits must complete the lock and send the purchase.
				// Billing reports it unpaid, so analytics logs a cancel with value 0 under the
				// pack's key.
				string output = Game.Output(() => Home.Type(Home.Prompt()));
				Assert.Contains("child_lock_completed", output);
				Assert.Contains("[billing] purchase " + skus[i] + ": not paid", output);
				Assert.Contains("[analytics] canceled {st1=iap, st2=purchase, st3=" + Game.PackKeys[i] + ", v=0}", output);
				Assert.False(Game.Active(Home.Gate));
			}

			Session.Click(Home.Shop + "/CloseButton");
			Session.Click("Canvas/Homepanel/PrivacyButton");
			string[] links = { "PrivacyStatementLink", "AdrLink", "JamsAdrLink" };
			string[] urls = { "http://corporate.example/privacy-statement.aspx", "http://www.adr.org/", "http://www.jamsadr.com" };
			for (int i = 0; i < links.Length; i++)
			{
				// Privacy links are behind the gate too: no address is opened until the right
				// digits are typed.
				Assert.DoesNotContain("[url]", Game.Output(() => Session.Click("Canvas/PrivacyPanel/" + links[i])));
				Assert.True(Game.Active(Home.Gate));
				Assert.Contains("[url] " + urls[i], Game.Output(() => Home.Type(Home.Prompt())));
				Assert.False(Game.Active(Home.Gate));
			}
		}

		[Fact]
		public void BackKeyAfterAWrongGateAnswerClosesTheGate()
		{
			Home.Start();
			Session.Click("Canvas/Homepanel/ShopButton");
			Session.Click(Home.Shop + "/HeroPack/BuyButton");
			int[] digits = Home.Prompt();
			// Adding 1 modulo 10 always makes the last digit differ, so 9 becomes 0 and 4 becomes
			// 5.
			Home.Type(digits[0], digits[1], (digits[2] + 1) % 10);
			Session.Key(KeyCode.Escape);
			Assert.False(Game.Active(Home.Gate));
			Assert.True(Game.Active(Home.Shop));
		}

		[Fact]
		public void GateStartsOverOnAWrongDigitAndClearOrCloseDiscardTheEntry()
		{
			Home.Start();
			Session.Click("Canvas/Homepanel/PrivacyButton");
			Session.Click("Canvas/PrivacyPanel/AdrLink");
			int[] digits = Home.Prompt();
			// A wrong last digit logs a cancel, opens nothing and clears the typed text, but keeps
			// the gate open.
			string wrong = Game.Output(() => Home.Type(digits[0], digits[1], (digits[2] + 1) % 10));
			Assert.Contains("[analytics] child_lock_canceled {st1=child_lock}", wrong);
			Assert.DoesNotContain("[url]", wrong);
			Assert.Equal(string.Empty, Home.Text(Home.Gate + "/TypedText"));
			Assert.True(Game.Active(Home.Gate));
			// The prompt is read again, so the correct answer that follows uses the gate's current
			// digits.
			Assert.Contains("[url] http://www.adr.org/", Game.Output(() => Home.Type(Home.Prompt())));

			Session.Click("Canvas/PrivacyPanel/AdrLink");
			// Types one right digit only, so there is something for Clear to discard.
			Home.Type(Home.Prompt()[0]);
			Assert.Equal(1, Home.Text(Home.Gate + "/TypedText").Length);
			Session.Click(Home.Gate + "/ClearButton");
			Assert.Equal(string.Empty, Home.Text(Home.Gate + "/TypedText"));
			// With nothing typed, the clear button is hidden.
			Assert.False(Game.Active(Home.Gate + "/ClearButton"));
			Session.Click(Home.Gate + "/CloseButton");
			Assert.False(Game.Active(Home.Gate));
			Assert.True(Game.Active("Canvas/PrivacyPanel"));
		}

		[Fact]
		public void StoreKeepsItsPricesRestoresWithAMessageInTheDevicesLanguage()
		{
			Home.ResetPacks();
			Home.Start();
			Session.Click("Canvas/Homepanel/ShopButton");
			// Prices come from the scene, not from any purchase state, so every pack is unowned
			// after ResetPacks.
			Assert.Equal(new[] { "1.99", "1.99", "1.99", "1.99", "1.99", "1.99", "1.99", "0.99", "6.99" }, Home.Labels());

			string message = Home.Shop + "/RestoreSuccessfulPanel";
			Button restore = Engine.FindAny(Home.Shop + "/RestoreButton").GetComponent<Button>();
			Assert.Contains("[billing] restore", Game.Output(() => Session.Click(Home.Shop + "/RestoreButton")));
			// The restore button stays disabled until the message is dismissed.
			Assert.False(restore.interactable);
			Assert.True(Game.Active(message));
			Assert.Equal("All Purchases Have Already Been Restored...", Home.Text(message + "/ConfirmationText"));
			Session.Click(message + "/OkButton");
			Assert.False(Game.Active(message));
			Assert.True(restore.interactable);

			// The message follows Application.systemLanguage at the time of the click; finally
			// restores English for the tests after this one.
			Application.systemLanguage = SystemLanguage.German;
			try
			{
				Session.Click(Home.Shop + "/RestoreButton");
				Assert.Equal("Alle Käufe wurden bereits wiederhergestellt ...", Home.Text(message + "/ConfirmationText"));
			}
			finally
			{
				Application.systemLanguage = SystemLanguage.English;
			}
			Session.Click(message + "/OkButton");

			// The tap and half a second of frames must send exactly one restore request.
			string press = Game.Output(() => { Session.Tap(Home.Shop + "/btnRestoreDn-ipad"); Engine.RunSeconds(0.5f); });
			Assert.Single(Regex.Matches(press, @"\[billing\] restore"));
			Session.Click(message + "/OkButton");
			Assert.False(Game.Active(message));
		}

		[Fact]
		public void PriceLabelsReadPurchasedForOwnedPacksAndAnOwnedPackIsNotBoughtAgain()
		{
			try
			{
				Home.ResetPacks();
				// Marks the style pack as owned before Start, so its label reads Purchased and
				// passing the gate sends no billing request.
				PlayerPrefs.SetInt("stylePack", 1);
				Home.Start();
				Session.Click("Canvas/Homepanel/ShopButton");
				Assert.Equal(new[] { "1.99", "Purchased", "1.99", "1.99", "1.99", "1.99", "1.99", "0.99", "6.99" }, Home.Labels());
				Session.Click(Home.Shop + "/StylePack/BuyButton");
				Assert.DoesNotContain("[billing]", Game.Output(() => Home.Type(Home.Prompt())));
			}
			finally
			{
				Home.ResetPacks();
			}
		}

		[Fact]
		public void CompletedPurchaseUnlocksOnlyItsPacksItemsAndAllCollectionsUnlocksEverything()
		{
			try
			{
				Home.ResetPacks();
				// Removes the data files so that the game writes them again with fresh lock
				// states.
				Home.DeleteData();
				Home.Start();
				Session.Click("Canvas/Homepanel/ShopButton");
				Dress[] dresses = Game.Dresses();
				FabricsItem[] fabrics = Game.Read<AllFabrics>("Fabrics.xml").FabricItems;
				// Both kinds of locked item must exist, or the later comparisons would prove
				// nothing.
				Assert.Contains(dresses, d => d.locked && d.iapId == 5);
				Assert.Contains(dresses, d => d.locked && d.iapId != 5);
				Assert.Contains(fabrics, f => f.Locked && f.IAPID == 5);
				Assert.Contains(fabrics, f => f.Locked && f.IAPID != 5);

				SmartIAP.CompletePurchaseForTest(Helper.PackFunInSun);
				Assert.Equal(1, PlayerPrefs.GetInt("FunintheSun", 0));
				Assert.Equal(new[] { "1.99", "1.99", "1.99", "Purchased", "1.99", "1.99", "1.99", "0.99", "6.99" }, Home.Labels());
				// After this purchase, exactly the items with id 5 unlock. Each item's new lock
				// must equal its old lock and its id not being 5, which relies on Game.Dresses
				// reading the lists in the same order each time.
				Assert.Equal(dresses.Select(d => d.locked && d.iapId != 5), Game.Dresses().Select(d => d.locked));
				Assert.Equal(fabrics.Select(f => f.Locked && f.IAPID != 5), Game.Read<AllFabrics>("Fabrics.xml").FabricItems.Select(f => f.Locked));

				// The all-collections purchase must set every pack key and unlock every item.
				SmartIAP.CompletePurchaseForTest(Helper.PackAllCollections);
				Assert.All(Game.PackKeys, key => Assert.Equal(1, PlayerPrefs.GetInt(key, 0)));
				Assert.All(Home.Labels(), label => Assert.Equal("Purchased", label));
				Assert.DoesNotContain(Game.Dresses(), d => d.locked);
				Assert.DoesNotContain(Game.Read<AllFabrics>("Fabrics.xml").FabricItems, f => f.Locked);
			}
			finally
			{
				// Resets the keys, deletes the purchase's files and restarts the player, so the
				// next test finds no purchase left behind.
				Home.ResetPacks();
				Home.DeleteData();
				Game.Restart(720, 1280);
				Engine.RunFrame();
			}
		}
	}
}
