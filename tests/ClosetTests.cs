// The doll selection and the dressing room (HD): choosing a doll, the swipe slots, the item carousel,
// the colour slider, the top bar, the photo, the swipe direction and the parental gate, played through
// the example's scenes and the player's taps, drags, scrolls, clicks and keys.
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
	/// xUnit runs the tests of one collection one after another. These tests share the static game
	/// state (Helper, Game, SoundManager, PlayerPrefs), so they must not run in parallel with the
	/// other "Game" tests.
	/// </summary>
	[Collection("Game")]
	public class ClosetTests
	{
		const string Panel = "UICanvas/DressChangePanel/";
		const string TopBar = Panel + "TopButtonsPanel/TopBar/";
		const string Items = Panel + "ItemSelectionPanel";
		const string Picker = Panel + "ColorPickerButton/ColorPicker";
		const string Gate = Panel + "TopButtonsPanel/AgeGatePanelClosetHD";

		/// <summary>
		/// Starts the player again with the wardrobe of the art alone (no saved designs, no try-on).
		/// </summary>
		static void Restart()
		{
			// Without the saved designs file, the restarted game starts from its own wardrobe.
			// EachVisitLists... reads the file back after Home, so the game writes it again on
			// start.
			File.Delete(Path.Combine(Game.Data, "Dresses.xml"));
			// Clears a try-on that an earlier test may have set, so the next doll is dressed only
			// in its own outfit.
			Helper.TryOnDress = new Dress();
			Helper.loadedLevel = string.Empty;
			// The screen size set here is what the photo test finds in the PNG header: 720 wide
			// and 1280 high.
			Game.Restart(720, 1280);
		}

		static void Home()
		{
			Assert.True(Game.RunUntilScene("SceneHomeHD"));
			Engine.RunFrame();
		}

		static void ToDollSelection()
		{
			Session.Click("Canvas/Homepanel/ClosetButton");
			Assert.True(Game.RunUntilScene("ClosetDollSelectionSceneHD", 1));
			Engine.RunFrame();
			// The doll selection ignores taps until the sprites are done, as the loading test
			// shows, so the wait comes before any tap.
			Assert.True(Game.RunUntil(() => SpriteHelper.Instance.isDoneEdited, 2));
		}

		/// <summary>
		/// From a new start to the dressing room with that doll, dressed.
		/// </summary>
		static void EnterCloset(int doll)
		{
			Restart();
			Home();
			ToDollSelection();
			Session.Tap("Dolls/Doll" + doll);
			Assert.True(Game.RunUntilScene("ClosetSceneHD", 3));
			// Leaves time for the doll to be dressed and faded in, which the first test shows
			// takes under two seconds, before its slots are read.
			Session.Execute("wait 2");
		}

		/// <summary>
		/// The "dress" object under a holder (a doll's slot or a preview), or null.
		/// </summary>
		static Transform Piece(string holder)
		{
			Transform t = Engine.FindAny(holder).transform;
			// A holder's first child is the piece; an empty holder gives null.
			return t.childCount == 0 ? null : t.GetChild(0);
		}

		/// <summary>
		/// The sprite of the piece the doll wears in that slot (Top, AllBottom, Necklace, ...).
		/// </summary>
		static string Worn(string slot)
		{
			Transform piece = Piece("Doll/" + slot);
			// The piece's own first child carries the SpriteRenderer. Null when the slot has no
			// piece or the piece has no child.
			return piece == null || piece.childCount == 0 ? null : piece.GetChild(0).GetComponent<SpriteRenderer>().sprite.name;
		}

		static string[] Thumbnails()
		{
			Transform content = Engine.FindAny(Items + "/ScrollView/Content").transform;
			// One name per carousel child, in order; a child whose Image has no sprite gives "",
			// which is how the empty slot at the end of the necklace and accessory lists shows up.
			return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<Image>().sprite).Select(s => s == null ? "" : s.name).ToArray();
		}

		static void Swipe(string swiper, float dx)
		{
			// Invariant culture keeps the decimal point a dot, so "-0.7" is written the same way
			// whatever the machine's locale.
			Session.Execute("drag Swipers/" + swiper + " " + dx.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A touch pressed at the slot's centre shifted by `from` world units, moved to `to`, held while
		/// `held` runs, then released.
		/// </summary>
		static void Press(string path, float from, float to, Action held)
		{
			Vector3 centre = Engine.FindAny(path).GetComponent<Collider2D>().bounds.center;
			// The offsets are in world units and are turned into screen points through the main
			// camera, so the drag lengths match the ones Swipe uses.
			Vector2 start = Camera.main.WorldToScreenPoint(centre + new Vector3(from, 0, 0));
			Vector2 end = Camera.main.WorldToScreenPoint(centre + new Vector3(to, 0, 0));
			// One frame each for Began and Moved. `held` runs while the finger is still down, so
			// it can inspect the previews mid-drag. Ended is then sent, and an empty touch list
			// with one more frame ensures no touch carries over into the next step.
			Engine.SetTouches(new Touch { fingerId = 0, position = start, phase = TouchPhase.Began });
			Engine.RunFrame();
			Engine.SetTouches(new Touch { fingerId = 0, position = end, deltaPosition = end - start, phase = TouchPhase.Moved });
			Engine.RunFrame();
			held();
			Engine.SetTouches(new Touch { fingerId = 0, position = end, phase = TouchPhase.Ended });
			Engine.RunFrame();
			Engine.SetTouches();
			Engine.RunFrame();
		}

		static void OpenCategory(string button)
		{
			Session.Click(Panel + "DressTypeSelectionPanel/" + button);
			// Gives the category's carousel time to be filled before Thumbnails reads it.
			Session.Execute("wait 3.5");
		}

		static void Scroll(float dx)
		{
			Session.Execute("scroll " + Items + "/ScrollView " + dx.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		[Fact]
		public void ChosenDollFadesTheOthersOutAndComesDressedInItsOutfit()
		{
			Restart();
			Home();
			ToDollSelection();
			// Escape from the doll selection goes back home, and the selection is then entered a
			// second time, so re-entry is exercised too.
			Session.Key(KeyCode.Escape);
			Assert.True(Game.RunUntilScene("SceneHomeHD", 1));
			Engine.RunFrame();

			ToDollSelection();
			Assert.False(Game.Active("Canvas/LoadingPanel"));
			Session.Tap("Dolls/Doll3");
			// The tapped doll's collider is off right after the tap.
			Assert.False(Engine.FindAny("Dolls/Doll3").GetComponent<BoxCollider2D>().enabled);
			int[] others = { 0, 1, 2, 4, 5 };
			// Within 1.5 s every other doll's shadow fades to alpha 0, and the dolls themselves
			// are at 0 too, while the scene is still the doll selection.
			Assert.True(Game.RunUntil(() => others.All(i => Engine.FindAny("Dolls/Doll" + i + "/Shadow").GetComponent<SpriteRenderer>().color.a == 0), 1.5f));
			Assert.All(others, i => Assert.Equal(0f, Engine.FindAny("Dolls/Doll" + i).GetComponent<SpriteRenderer>().color.a));
			Assert.Equal(1f, Engine.FindAny("Dolls/Doll3").GetComponent<SpriteRenderer>().color.a);
			Assert.Equal("ClosetDollSelectionSceneHD", Application.loadedLevelName);

			Assert.True(Game.RunUntilScene("ClosetSceneHD", 1.5f));
			SpriteRenderer head = Engine.FindAny("Doll/Head").GetComponent<SpriteRenderer>();
			Assert.True(Game.RunUntil(() => head.sprite != null, 1));
			// The head is set while still partly transparent and then fades in to full alpha.
			Assert.True(head.color.a < 1);
			Assert.True(Game.RunUntil(() => head.color.a == 1, 1));
			Session.Execute("wait 0.5");
			Assert.Equal("d069_0a", head.sprite.name);
			Assert.Equal("d069", Game.Sprite("Doll/Body"));
			// Doll 3 is d069 and arrives in these five pieces, in the order of the slot names.
			Assert.Equal(new[] { "t193-X-A", "b058-A", "a094", "n030", "s086" }, new[] { "Top", "AllBottom", "Accessories", "Necklace", "Shoe" }.Select(Worn));
			// t193-X-A is one of the tops that shows the skirt slot, as in the table of the
			// carousel test.
			Assert.True(Game.Active("Swipers/AllBottomSwiper"));
			Assert.False(Game.Active("Swipers/PantBottomSwiper"));
		}

		[Fact]
		public void DollSelectionWhileTheWardrobeLoadsShowsItsPanelIgnoresTapsAndAnEmptyPieceIsNotWorn()
		{
			Restart();
			Engine.RunFrame();
			// Loads the selection scene straight after the restart, without passing home, so the
			// wardrobe is still loading when the test taps.
			Application.LoadLevel(Helper.DollSelectionScene);
			Assert.True(Game.RunUntilScene("ClosetDollSelectionSceneHD", 1));
			Engine.RunFrame();
			Assert.False(SpriteHelper.Instance.isDoneEdited);
			Assert.True(Game.Active("Canvas/LoadingPanel"));
			Session.Tap("Dolls/Doll1");
			// Both colliders stay enabled, which shows the tap during loading was ignored.
			Assert.True(Engine.FindAny("Dolls/Doll1").GetComponent<BoxCollider2D>().enabled);
			Assert.True(Engine.FindAny("Dolls/Doll0").GetComponent<BoxCollider2D>().enabled);

			Assert.True(Game.RunUntil(() => SpriteHelper.Instance.isDoneEdited, 3));
			Engine.RunFrame();
			Assert.False(Game.Active("Canvas/LoadingPanel"));
			Assert.Equal(1f, Engine.FindAny("Dolls/Doll0").GetComponent<SpriteRenderer>().color.a);

			// The same tap, made once loading is done, now chooses the doll.
			Session.Tap("Dolls/Doll1");
			Assert.True(Game.RunUntilScene("ClosetSceneHD", 3));
			Session.Execute("wait 2");
			Assert.Equal("d068_0a", Game.Sprite("Doll/Head"));
			Assert.Equal("t169-Z-A", Worn("Top"));
			// Doll 1 has a necklace piece, but it is inactive, so it is not worn.
			Assert.False(Piece("Doll/Necklace").gameObject.activeSelf);
			// t169-Z-A is one of the tops that shows neither bottom slot.
			Assert.False(Game.Active("Doll/AllBottom"));
			Assert.False(Game.Active("Doll/PantBottom"));
		}

		[Fact]
		public void DraggingASlotPastItsThresholdPutsOnTheNeighbourAndAShortDragKeepsTheItem()
		{
			EnterCloset(3);
			Transform top = Piece("Doll/Top"), left = Piece("Swipers/TopSwiper/LeftDress"), right = Piece("Swipers/TopSwiper/RightDress");
			Assert.True(Game.Active("Swipers/AllBottomSwiper"));

			// A drag of -0.7 is enough for the top. The right preview becomes the worn top, the
			// old top becomes the left preview, the old left preview is gone and a new right
			// preview is made.
			Swipe("TopSwiper", -0.7f);
			Assert.Same(right, Piece("Doll/Top"));
			Assert.Same(top, Piece("Swipers/TopSwiper/LeftDress"));
			Assert.True(left == null);
			Assert.NotNull(Piece("Swipers/TopSwiper/RightDress"));
			// Index 5 of the sprite name is the top's letter: "t169-Z-A" gives "Z". Z tops show
			// neither bottom swiper.
			Assert.Equal("Z", Worn("Top").Substring(5, 1));
			Assert.False(Game.Active("Swipers/AllBottomSwiper"));
			Assert.False(Game.Active("Swipers/PantBottomSwiper"));

			// Swiping right undoes the swipe: the first top is back on the doll and the former
			// right preview is again the right preview.
			Swipe("TopSwiper", 1.5f);
			Assert.Same(top, Piece("Doll/Top"));
			Assert.Same(right, Piece("Swipers/TopSwiper/RightDress"));
			Assert.True(Game.Active("Swipers/AllBottomSwiper"));

			Transform shoe = Piece("Doll/Shoe"), next = Piece("Swipers/ShoeSwiper/RightDress");
			// The same -0.7 that changed the top leaves the shoe in place; only the longer -1.5
			// drag changes the shoe.
			Swipe("ShoeSwiper", -0.7f);
			Assert.Same(shoe, Piece("Doll/Shoe"));
			Swipe("ShoeSwiper", -1.5f);
			Assert.Same(next, Piece("Doll/Shoe"));

			// A short drag of 0.3 shows the left preview while the finger is down. On release both
			// previews hide, the top is unchanged and the swiper is back at x 0.
			Press("Swipers/TopSwiper", 0, 0.3f, () => Assert.True(Piece("Swipers/TopSwiper/LeftDress").gameObject.activeSelf));
			Assert.False(Piece("Swipers/TopSwiper/LeftDress").gameObject.activeSelf);
			Assert.False(Piece("Swipers/TopSwiper/RightDress").gameObject.activeSelf);
			Assert.Same(top, Piece("Doll/Top"));
			Assert.Equal(0f, Engine.FindAny("Swipers/TopSwiper").transform.position.x);

			Session.Tap("Swipers/HeadSwiper");
			// After all the swipes, a tap still changes the head's colour, from d069_0a to
			// d069_1a.
			Assert.Equal("d069_1a", Game.Sprite("Doll/Head"));
		}

		/// <summary>
		/// Swipes the slot one more time than it has items: each swipe puts on the next item (the one
		/// before for a swipe to the right), and `each` checks what the doll wears after it.
		/// </summary>
		static void Walk(string swiper, string slot, string[] items, float dx, Action<string> each)
		{
			// A left swipe (dx < 0) moves one item forward; a right swipe adds Length - 1, which
			// modulo Length is one step back. With 8 tops and the worn one at index 0, a right
			// swipe expects index (0 + 7) % 8 = 7, the last top.
			int step = dx < 0 ? 1 : items.Length - 1;
			// Length + 1 swipes pass the end of the list once, so the wrap-around is checked.
			for (int i = 0; i <= items.Length; i++)
			{
				string next = items[(Array.IndexOf(items, Worn(slot)) + step) % items.Length];
				Swipe(swiper, dx);
				Assert.Equal(next, Worn(slot));
				each(next);
			}
		}

		[Fact]
		public void SwipeCarouselsMoveOneItemAtATimeWrapAroundAndTheTopChoosesTheBottomSlots()
		{
			EnterCloset(3);
			string[] tops = { "t164-Z-A", "t165-Z-A", "t167-Z-A", "t169-Z-A", "t170-Y-A", "t190-X-A", "t191-X-P", "t193-X-A" };
			// Which of the skirt and trouser slots each top shows.
			string[] slots = { "none", "none", "none", "none", "trousers", "skirts", "trousers", "skirts" };
			string[] shown = new string[0];
			// Records the kind expected for each top worn, and checks that the skirt or trouser
			// swiper and its doll slot are both active exactly for that kind, and that neither
			// swiper is active for "none".
			Action<string> bottoms = top =>
			{
				string expected = slots[Array.IndexOf(tops, top)];
				shown = shown.Concat(new[] { expected }).ToArray();
				Assert.Equal(expected == "skirts", Game.Active("Swipers/AllBottomSwiper") && Game.Active("Doll/AllBottom"));
				Assert.Equal(expected == "trousers", Game.Active("Swipers/PantBottomSwiper") && Game.Active("Doll/PantBottom"));
				Assert.Equal(expected == "none", !Game.Active("Swipers/AllBottomSwiper") && !Game.Active("Swipers/PantBottomSwiper"));
			};
			Walk("TopSwiper", "Top", tops, -1.5f, bottoms);
			Walk("TopSwiper", "Top", tops, 1.5f, bottoms);
			// Over both walks, every kind appeared; the list is sorted alphabetically so that the
			// order of the visits doesn't matter.
			Assert.Equal(new[] { "none", "skirts", "trousers" }, shown.Distinct().OrderBy(n => n));
			Walk("ShoeSwiper", "Shoe", new[] { "s073", "s078", "s080", "s084", "s085", "s086" }, 1.5f, w => { });
			Walk("NecklaceSwiper", "Necklace", new[] { "n027", "n028", "n029", "n030" }, -1.5f, w => { });
		}

		[Fact]
		public void TapOnTheHeadCyclesItsColoursAndAnotherHeadStartsFromItsBase()
		{
			EnterCloset(0);
			foreach (string colour in new[] { "d064_1a", "d064_2a", "d064_0a" })
			{
				// Doll 0's head is d064: two taps go to colours 1 and 2, and the third wraps back
				// to 0.
				Session.Tap("Swipers/HeadSwiper");
				Assert.Equal(colour, Game.Sprite("Doll/Head"));
			}

			// A press one unit off-centre with no movement leaves the head as it is.
			Press("Swipers/HeadSwiper", 1, 1, () => { });
			Assert.Equal("d064_0a", Game.Sprite("Doll/Head"));

			// A drag to the right puts on the left preview, the head before this one, from the first
			// change on.
			string next = Game.Sprite("Swipers/HeadSwiper/LeftDress");
			// The head list is d064 ... d071, so the one before d064 wraps to d071.
			Assert.Equal("d071_0a", next);
			Swipe("HeadSwiper", 1.5f);
			Assert.Equal(next, Game.Sprite("Doll/Head"));
			Assert.Equal("d070_0a", Game.Sprite("Swipers/HeadSwiper/LeftDress"));
			// The body follows the new head: its first four characters, "d071".
			Assert.Equal(next.Substring(0, 4), Game.Sprite("Doll/Body"));
			Session.Tap("Swipers/HeadSwiper");
			// The new head starts from its base colour, so a single tap gives colour 1.
			Assert.Equal(next.Replace("_0a", "_1a"), Game.Sprite("Doll/Head"));
		}

		[Fact]
		public void ItemCarouselListsEachCategoryByNameAndPutsTheSnappedItemOnTheDoll()
		{
			EnterCloset(0);
			var categories = new[]
			{
				new { Button = "LongTopButton", Items = new[] { "t164-Z-A_a", "t165-Z-A_a", "t167-Z-A_a", "t169-Z-A_a" } },
				new { Button = "LongBottomButton", Items = new[] { "b059-P_a", "b061-P_a" } },
				new { Button = "ShortBottomButton", Items = new[] { "b056-A_a", "b057-A_a", "b058-A_a" } },
				new { Button = "ShoesButton", Items = new[] { "s073_a", "s078_a", "s080_a", "s084_a", "s085_a", "s086_a" } },
				new { Button = "ShortTopButton", Items = new[] { "t170-Y-A_a", "t190-X-A_a", "t191-X-P_a", "t193-X-A_a" } },
				new { Button = "HeadButton", Items = new[] { "d064_0a_a", "d065_0a_a", "d068_0a_a", "d069_0a_a", "d070_0a_a", "d071_0a_a" } },
			};
			// The category buttons are reached through the dress-type panel, which has to be
			// opened first.
			Session.Click(Panel + "ButtonsPanel/DressTypeButton");
			foreach (var c in categories)
			{
				OpenCategory("DressButtonPanel/" + c.Button);
				// Each thumbnail is named after the item's sprite with "_a" added.
				Assert.Equal(c.Items, Thumbnails());
			}
			Assert.True(Game.Active(Items));
			Assert.False(Game.Active(Panel + "ButtonsPanel"));

			// Less than an item: no wrap, the nearest item is the next one.
			Scroll(-150);
			Assert.True(Game.RunUntil(() => Game.Sprite("Doll/Head") == "d070_0a", 2));
			// As with the swipes, the body changes together with the head.
			Assert.Equal("d070", Game.Sprite("Doll/Body"));

			Session.Click(Items + "/CloseButton");
			// After the close button and 1.5 s, the carousel is hidden and the buttons panel is
			// shown again.
			Session.Execute("wait 1.5");
			Assert.False(Game.Active(Items));
			Assert.True(Game.Active(Panel + "ButtonsPanel"));
		}

		[Fact]
		public void ItemCarouselWrapsAroundAndItsEmptySlotTakesThePieceOff()
		{
			EnterCloset(3);
			Session.Click(Panel + "ButtonsPanel/DressTypeButton");
			Session.Click(Panel + "DressTypeSelectionPanel/AccessoriesTab");
			OpenCategory("AccessoriesPanel/NecklacesButton");
			// The four necklaces are followed by one empty slot.
			Assert.Equal(new[] { "n027_a", "n028_a", "n029_a", "n030_a", "" }, Thumbnails());

			Scroll(-350);
			// Scrolling -350 settles on the empty slot, which takes the necklace off by
			// deactivating its piece. The list turns so that n027 moves to the end.
			Assert.True(Game.RunUntil(() => !Piece("Doll/Necklace").gameObject.activeSelf, 2));
			Assert.Equal(new[] { "n028_a", "n029_a", "n030_a", "", "n027_a" }, Thumbnails());

			Scroll(450);
			// Scrolling back 450 puts n029 on the doll, and the list returns to its first order.
			Assert.True(Game.RunUntil(() => Worn("Necklace") == "n029" && Piece("Doll/Necklace").gameObject.activeSelf, 2));
			Assert.Equal(new[] { "n027_a", "n028_a", "n029_a", "n030_a", "" }, Thumbnails());

			OpenCategory("AccessoriesPanel/AccessoriesButton");
			// The accessory list also ends with an empty slot; a scroll of -550 reaches it and
			// takes the accessory off.
			Assert.Equal(new[] { "a086_a", "a090_a", "a093_a", "a094_a", "a095_a", "a096_a", "" }, Thumbnails());
			Scroll(-550);
			Assert.True(Game.RunUntil(() => !Piece("Doll/Accessories").gameObject.activeSelf, 3));
		}

		[Fact]
		public void ColourSliderTintsTheSelectedPieceWithItsBackgroundsColour()
		{
			EnterCloset(0);
			// A change made while the picker is closed leaves it open when it opens.
			Swipe("ShoeSwiper", -1.5f);
			// The click opens the picker, and a swipe on the top closes it again.
			Session.Click(Panel + "ColorPickerButton");
			Engine.RunFrame();
			Assert.True(Game.Active(Picker));
			Swipe("TopSwiper", -1.5f);
			Assert.False(Game.Active(Picker));

			Session.Click(Panel + "ColorPickerButton");
			Assert.True(Game.Active(Picker));
			Texture2D texture = new Texture2D(8, 256);
			// Row y gives red y/256, green x/8 and blue 1 - y/256, with alpha 0.5; row 0 is opaque
			// black. Every row therefore has a colour the test can predict.
			for (int y = 0; y < 256; y++)
			{
				for (int x = 0; x < 8; x++) texture.pixels[y * 8 + x] = y == 0 ? new Color(0, 0, 0, 1) : new Color(y / 256f, x / 8f, 1 - y / 256f, 0.5f);
			}
			Engine.FindAny(Picker + "/ColorSlider/Background").GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, 8, 256), new Vector2(0.5f, 0.5f));
			Material top = Piece("Doll/Top").GetChild(0).GetComponent<SpriteRenderer>().material;

			Session.Slide(Picker + "/ColorSlider", 0.5f);
			// 0.5 selects row 128 (0.5 × 256), so red and blue are 128/256, and green is 0.5 from
			// column 4 of 8. The tint has alpha 1 although the texture's alpha is 0.5.
			Assert.Equal(new Color(128 / 256f, 0.5f, 128 / 256f, 1), top.color);
			Session.Execute("wait 2");
			Session.Slide(Picker + "/ColorSlider", 0.25f);
			// 0.25 selects row 64, so red is 64/256 and blue is 1 - 64/256 = 192/256.
			Assert.Equal(new Color(64 / 256f, 0.5f, 192 / 256f, 1), top.color);
			Session.Slide(Picker + "/ColorSlider", 0);
			// Moving to 0 leaves the previous tint rather than applying the black of row 0.
			Assert.Equal(new Color(64 / 256f, 0.5f, 192 / 256f, 1), top.color);

			float last = Time.time;
			Assert.True(Game.Active(Picker));
			Assert.True(Game.RunUntil(() => !Game.Active(Picker), 5));
			// Measured from the last slide, the picker closes by itself after about four seconds,
			// allowing 0.1 s either way.
			Assert.InRange(Time.time - last, 3.9f, 4.1f);
		}

		[Fact]
		public void TopBarTogglesAndRemembersTheSoundMovesAndGoesHome()
		{
			// Sound is set on here and again in finally, so later tests start with sound on even
			// if an assertion fails.
			SoundManager.instance.SetSoundActive(1);
			try
			{
				// Game.Output returns what the action prints, so the audio calls can be checked as
				// text.
				Assert.Contains("[audio] play DressingRoom", Game.Output(() => EnterCloset(0)));
				AudioSource music = SoundManager.instance.GetComponent<AudioSource>();
				Animator bar = Engine.FindAny(Panel + "TopButtonsPanel/TopBar").GetComponent<Animator>();
				Animator buttons = Engine.FindAny(Panel + "TopButtonsPanel").GetComponent<Animator>();
				Assert.Contains("[audio] play ButtonClick", Game.Output(() => Session.Click(TopBar + "MoveButton")));
				// The move button sets the bar animator's Topbar to 1; the second press below sets
				// it back to 0.
				Assert.Equal(1, bar.GetInteger("Topbar"));

				Session.Click(TopBar + "SoundButton");
				Assert.False(music.isPlaying);
				Assert.False(SoundManager.instance.SoundActive);
				// Sound off stops the music, stores 2 under game_audio and shows the SoundOff
				// sprite; sound on stores 1.
				Assert.Equal(2, PlayerPrefs.GetInt("game_audio"));
				Assert.Equal("SoundOff", Game.Sprite(TopBar + "SoundButton"));
				// With sound off, button clicks print no audio at all.
				Assert.DoesNotContain("[audio]", Game.Output(() => Session.Click(TopBar + "MoveButton")));
				Assert.Equal(0, bar.GetInteger("Topbar"));
				Session.Click(Panel + "TopButtonsPanel/ToggleTopBarButton");
				// Each press of the toggle flips openTopBar.
				Assert.True(buttons.GetBool("openTopBar"));
				Session.Click(Panel + "TopButtonsPanel/ToggleTopBarButton");
				Assert.False(buttons.GetBool("openTopBar"));

				Assert.Contains("[audio] play DressingRoom", Game.Output(() => Session.Click(TopBar + "SoundButton")));
				Assert.True(music.isPlaying);
				Assert.Equal(1, PlayerPrefs.GetInt("game_audio"));
				Assert.Equal("SoundOn", Game.Sprite(TopBar + "SoundButton"));

				Session.Click(TopBar + "SoundButton");
				// PlayerPrefs outlive the restart, so a new visit stays silent and still shows
				// SoundOff.
				Assert.DoesNotContain("[audio]", Game.Output(() => EnterCloset(0)));
				Assert.Equal(2, PlayerPrefs.GetInt("game_audio"));
				Assert.Equal("SoundOff", Game.Sprite(TopBar + "SoundButton"));
				Assert.Contains("[audio] play DressingRoom", Game.Output(() => Session.Click(TopBar + "SoundButton")));
				Assert.Equal(1, PlayerPrefs.GetInt("game_audio"));

				// The home button sends this analytics event before leaving for the home scene.
				Assert.Contains("[analytics] To_Home {st1=user, st2=From_Closet}", Game.Output(() => Session.Click(TopBar + "HomeButton")));
				Assert.True(Game.RunUntilScene("SceneHomeHD", 1));
			}
			finally
			{
				SoundManager.instance.SetSoundActive(1);
			}
		}

		[Fact]
		public void PhotoHidesTheSceneSavesAPngOfTheDevicesSizeAndAPreviewTapRestoresIt()
		{
			EnterCloset(0);
			string[] scene = { "UICanvas", "Swipers", "Doll" };
			Session.Click("Canvas/PhotoButton");
			Assert.True(Game.Active("Camera/ScreenShotBg"));
			Assert.All(scene, path => Assert.False(Game.Active(path)));
			Session.Tap("Camera/ScreenShotBg");
			// A tap right after the photo is taken does not bring the scene back.
			Assert.True(Game.Active("Camera/ScreenShotBg"));
			Assert.False(Game.Active("UICanvas"));

			// After a second, the image has been saved and the gallery line printed with its path
			// and byte count.
			Match saved = Regex.Match(Game.Output(() => Session.Execute("wait 1")), @"\[gallery\] (\S+) (\d+)");
			Assert.True(saved.Success);
			Assert.StartsWith(Path.Combine(Game.Data, "Gallery"), saved.Groups[1].Value);
			byte[] png = File.ReadAllBytes(saved.Groups[1].Value);
			Assert.Equal(int.Parse(saved.Groups[2].Value), png.Length);
			// Bytes 12 to 15 of a PNG are the type of its first chunk, IHDR. Bytes 16 to 23 hold
			// width and height, big-endian: 0,0,2,208 is 2 × 256 + 208 = 720, and 0,0,5,0 is 5 ×
			// 256 = 1280, the size Restart gives.
			Assert.Equal("IHDR", System.Text.Encoding.ASCII.GetString(png, 12, 4));
			Assert.Equal(new byte[] { 0, 0, 2, 208, 0, 0, 5, 0 }, png.Skip(16).Take(8).ToArray());
			// The render texture of the capture is let go.
			Assert.True(Engine.FindAny("RenderCamera").GetComponent<Camera>().targetTexture == null && RenderTexture.active == null);

			Session.Tap("Camera/ScreenShotBg");
			// Now the tap hides the preview and brings back the scene and the colour picker
			// button.
			Assert.False(Game.Active("Camera/ScreenShotBg"));
			Assert.All(scene, path => Assert.True(Game.Active(path)));
			Assert.True(Game.Active(Panel + "ColorPickerButton"));

			Session.Click("Canvas/PhotoButton");
			Session.Execute("wait 1.1");
			// Escape during the preview only closes it; one frame later the dressing room is still
			// loaded.
			Session.Key(KeyCode.Escape);
			Assert.False(Game.Active("Camera/ScreenShotBg"));
			Assert.All(scene, path => Assert.True(Game.Active(path)));
			Engine.RunFrame();
			Assert.Equal("ClosetSceneHD", Application.loadedLevelName);
		}

		[Fact]
		public void TheGalleryBridgeWritesEachImageItIsGiven()
		{
			AndroidBridge bridge = new AndroidBridge();
			string output = Game.Output(() =>
			{
				bridge.SaveToGallery(new byte[] { 1 });
				bridge.SaveToGallery(new byte[] { 2, 3 });
			});
			// Each call prints one line, with the length of the bytes it was given.
			Assert.Equal(new[] { "1", "2" }, Regex.Matches(output, @"\[gallery\] \S+ (\d+)").Select(m => m.Groups[1].Value));
		}

		[Fact]
		public void ScreenshotOverlayHidesTheCanvasOnEachScreenshotAndATapBringsItBack()
		{
			EnterCloset(0);
			// Run twice, so the overlay works again after being dismissed once.
			for (int i = 0; i < 2; i++)
			{
				Assert.Contains("[screenshot]", Game.Output(() => Session.Click("Canvas/ScreenshotButton")));
				Assert.False(Game.Active("Canvas"));
				Session.Tap("ScreenshotOverlay");
				Assert.True(Game.Active("Canvas"));
			}
		}

		[Fact]
		public void SwipeDetectorReportsTheDirectionOfTheLastHorizontalSwipe()
		{
			EnterCloset(0);
			Swipe("TopSwiper", 1.5f);
			Assert.Equal(TKSwipeDirection.Right, SwipeDetectHorizontal.Instance.SwipeDirection);
			Swipe("ShoeSwiper", -1.5f);
			Assert.Equal(TKSwipeDirection.Left, SwipeDetectHorizontal.Instance.SwipeDirection);
			Swipe("TopSwiper", 0.3f);
			// The 0.3 drag leaves the last reported direction as Left.
			Assert.Equal(TKSwipeDirection.Left, SwipeDetectHorizontal.Instance.SwipeDirection);
		}

		[Fact]
		public void ClosetGateOpensTheShopLinkOnceItsDigitsAreTyped()
		{
			EnterCloset(0);
			Session.Click(TopBar + "InfoButton");
			Assert.True(Game.Active(Gate));
			int[] digits = Game.Prompt(Gate);
			// Three entries of the prompt are digits to type; the others are negative.
			Assert.Equal(3, digits.Count(d => d >= 0));
			string output = Game.Output(() => Game.Type(Gate, digits));
			Assert.Contains("[url] http://shop.example/", output);
			Assert.False(Game.Active(Gate));
		}

		[Fact]
		public void InfoButtonShowsTheGateAsTheOtherScreensDoAndTheBackKeyClosesIt()
		{
			EnterCloset(0);
			Assert.Contains("[audio] play ButtonClick", Game.Output(() => Session.Click(TopBar + "InfoButton")));
			Assert.True(Game.Active(Gate));
			// The first Escape only closes the gate, and the scene stays the dressing room; a
			// second Escape goes home.
			Session.Key(KeyCode.Escape);
			Assert.False(Game.Active(Gate));
			Engine.RunFrame();
			Assert.Equal("ClosetSceneHD", Application.loadedLevelName);
			Session.Key(KeyCode.Escape);
			Assert.True(Game.RunUntilScene("SceneHomeHD", 1));
		}

		[Fact]
		public void DollSelectionPlaysItsOwnMusicOnlyWhenTheSoundIsOn()
		{
			Restart();
			Home();
			try
			{
				Assert.Contains("[audio] play DollSelectionScreen", Game.Output(ToDollSelection));
				Session.Key(KeyCode.Escape);
				Home();
				SoundManager.instance.SetSoundActive(2);
				// With sound off, entering the selection prints no audio.
				Assert.DoesNotContain("[audio]", Game.Output(ToDollSelection));
			}
			finally
			{
				SoundManager.instance.SetSoundActive(1);
			}
		}

		[Fact]
		public void EachVisitListsTheDefaultTopsThenEachSavedDesignOnceAndADeletedOneNoMore()
		{
			Restart();
			Home();
			// Read after Home, the file holds what the game wrote on start; it is kept to restore
			// the file later.
			string file = Path.Combine(Game.Data, "Dresses.xml"), seeded = File.ReadAllText(file);
			// The two tops after the last default one (the one doll 3 wears), and back home.
			Func<string> visit = () =>
			{
				ToDollSelection();
				Session.Tap("Dolls/Doll3");
				Assert.True(Game.RunUntilScene("ClosetSceneHD", 3));
				Session.Execute("wait 2");
				Swipe("TopSwiper", -1.5f);
				string worn = Worn("Top");
				Swipe("TopSwiper", -1.5f);
				worn += " " + Worn("Top");
				Session.Click(TopBar + "HomeButton");
				Home();
				return worn;
			};
			File.WriteAllText(file, seeded.Replace("<dressId>t101_8aW</dressId>", "<dressId>1000000001E</dressId>"));
			// The first visit's result is not checked. The second shows the design listed once
			// after the last default top, not once per visit.
			visit();
			Assert.Equal("t101_8a0 t164-Z-A", visit());
			// With the file back as written, that design is no longer listed and the next two
			// default tops follow.
			File.WriteAllText(file, seeded);
			Assert.Equal("t164-Z-A t165-Z-A", visit());

			// Two designs that share a piece other than their first.
			AllDresses all = Game.Read<AllDresses>("Dresses.xml");
			Dress other = Game.Read<AllDresses>("Dresses.xml").LongTops[0];
			all.LongTops[0].dressId = "1000000001E";
			other.dressId = "1000000002E";
			// The copy differs from the first design only in its first piece; both are listed in
			// the order they were written.
			other.dressItems[0].itemName = "t102_8a0";
			all.LongTops = all.LongTops.Concat(new[] { other }).ToArray();
			Game.Write(all);
			Assert.Equal("t101_8a0 t102_8a0", visit());
		}

		[Fact]
		public void ATriedOnNecklaceIsWornByADollThatComesWithoutOne()
		{
			Restart();
			Home();
			string file = Path.Combine(Game.Data, "Dresses.xml");
			File.WriteAllText(file, File.ReadAllText(file).Replace("<dressId>n101_4aW</dressId>", "<dressId>1000000001E</dressId>"));
			// What trying the design on leaves for the dressing room.
			Helper.TryOnDress = Game.Read<AllDresses>("Dresses.xml").Necklace.Single(d => d.dressId == "1000000001E");
			ToDollSelection();
			Session.Tap("Dolls/Doll1");
			Assert.True(Game.RunUntilScene("ClosetSceneHD", 3));
			Session.Execute("wait 2");
			Assert.True(Piece("Doll/Necklace").gameObject.activeSelf);
			Assert.Equal("n101_4a0", Worn("Necklace"));
		}
	}
}
