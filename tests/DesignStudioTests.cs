// The design studio (HD): the board of closets, opening and editing a design, saving, new and
// deleted designs, trying a design on and the store, played through the example's scene and the
// player's clicks, taps, drags, pinches and keys; and the wardrobe rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// xUnit runs the tests of one collection one at a time. These tests share the static Game,
	/// Engine, Session and singleton state, the data files and PlayerPrefs, so they must not run
	/// side by side.
	/// </summary>
	[Collection("Game")]
	public class DesignStudioTests : IDisposable
	{
		/// <summary>
		/// The board is the clone under Layout. Its children are the closets, each named by its
		/// dress id, and the drawers, whose names start with "Drawers".
		/// </summary>
		const string Board = "Layout/BoardParent(Clone)";
		/// <summary>
		/// The index of a piece of the open design is appended, so Piece + 0 is the first piece
		/// shown on the silhouette; its mask and swatch children hold embellishments.
		/// </summary>
		const string Piece = "BoardGrid/SiloObject/item";
		/// <summary>
		/// It ends in a slash so that a popup, button or panel name can be appended straight on.
		/// </summary>
		const string Ui = "UICanvas/EditPanel/";
		/// <summary>
		/// The panel paths end in a slash so an item name can follow; TrimEnd('/') turns one back
		/// into the panel itself.
		/// </summary>
		const string Colors = Ui + "FabricPanel/ColorContent/";
		const string Fabrics = Ui + "FabricPanel/FabricContent/";
		const string Embels = Ui + "EmbelishmentPanel/EmbelishmentContent/";
		const string Shop = "Canvas/ShoppingCart";
		const string Gate = "Canvas/AgeGatePanelDesignHD";
		/// <summary>
		/// Both files are deleted by Dispose, so the next EnterStudio without keepData starts from
		/// freshly seeded data.
		/// </summary>
		static readonly string DressesFile = Path.Combine(Game.Data, "Dresses.xml");
		static readonly string FabricsFile = Path.Combine(Game.Data, "Fabrics.xml");

		/// <summary>
		/// The box each kind of design stands in, by the first letter and the size digit of its first
		/// piece, with its width and height in cells.
		/// </summary>
		static readonly Dictionary<string, string> BoxOf = new Dictionary<string, string>
		{
			{ "t8", "Box2By4DressForm 2x4" }, { "t6", "Box2By3DressForm 2x3" }, { "b6", "Box2By3Hanger 2x3" },
			{ "t4", "Box2By2DressForm 2x2" }, { "b4", "Box2By2Hanger 2x2" }, { "n4", "Box2By2Necklace 2x2" },
			{ "s2", "Box2By1MannLegs 1x2" }, { "a2", "Box2By1Hook 1x2" }, { "s1", "Box1By1Mannlegs 1x1" },
		};

		/// <summary>
		/// Engine.Errors.Count taken at the end of EnterStudio; NoErrors checks only the errors
		/// logged after that point.
		/// </summary>
		int errors;

		/// <summary>
		/// Leaves no data files and no bought packs behind.
		/// </summary>
		public void Dispose()
		{
			// File.Delete does not throw when the file is already gone, so Dispose can run before
			// any test has written data.
			File.Delete(DressesFile);
			File.Delete(FabricsFile);
			// Every pack key is reset to 0, so a purchase made in one test leaves no closet or
			// fabric unlocked in the next.
			foreach (string key in Game.PackKeys) PlayerPrefs.SetInt(key, 0);
		}

		/// <summary>
		/// Starts the player again (with the data seeded afresh unless keepData) and goes from home to
		/// the design studio, waiting for its board.
		/// </summary>
		void EnterStudio(bool keepData = false)
		{
			// With keepData the wardrobe a test has just written with Game.Write is loaded instead
			// of being wiped and seeded again.
			if (!keepData) Dispose();
			Game.Restart(720, 1280);
			Assert.True(Game.RunUntilScene("SceneHomeHD"));
			Engine.RunFrame();
			Session.Click("Canvas/Homepanel/DesignButton");
			Assert.True(Game.RunUntilScene("DesignStudioHD"));
			// The board is built behind the loading panel, so the test waits until that panel is
			// hidden. The extra half second lets the closets settle before the error count is
			// taken.
			Assert.True(Game.RunUntil(() => !Engine.FindAny("LayoutCanvas/LoadingPanel").activeSelf));
			Engine.RunSeconds(0.5f);
			errors = Engine.Errors.Count;
		}

		void NoErrors()
		{
			// Skip(errors) ignores errors logged before entering the studio, such as those from
			// earlier scenes.
			Assert.Empty(Engine.Errors.Skip(errors));
		}

		static GameObject Find(string path)
		{
			return Engine.FindAny(path);
		}

		/// <summary>
		/// Each piece of a design with its texture and embellishments (name and whether clipped).
		/// </summary>
		static string[] Pieces(Dress d)
		{
			// Each entry is "name texture embels". A piece with no embellishments ends in a
			// trailing space, as in "t101_8a1 color05 ". Several embellishments are comma-joined
			// as "name blend".
			return d.dressItems.Select(i => i.itemName + " " + i.appliedTexture + " " + string.Join(",", i.Embels.Select(e => e.EmbelName + " " + e.Blend))).ToArray();
		}

		static string[] Closets()
		{
			// Drawers are left out and the names are sorted, so the result can be compared with
			// sorted dress ids.
			return Find(Board).transform.Cast<Transform>().Where(t => !t.name.StartsWith("Drawers")).Select(t => t.name).OrderBy(n => n).ToArray();
		}

		static string Texture(Transform piece)
		{
			// The applied colour or fabric sits in the material's _DetailAlbedoMap slot; null
			// means no texture was set there.
			Texture t = piece.GetComponent<SpriteRenderer>().sharedMaterial.GetTexture("_DetailAlbedoMap");
			return t == null ? null : t.name;
		}

		static bool Enabled(string button)
		{
			return Find(button).GetComponent<Button>().interactable;
		}

		static int Children(string path)
		{
			return Find(path).transform.childCount;
		}

		static string Texture(int piece)
		{
			return Texture(Find(Piece + piece).transform);
		}

		static void Open(string id)
		{
			// Tapping a closet that opens the editor hides Layout. A locked closet opens the shop
			// instead, so the locked closet in the store test is tapped directly, not through
			// Open.
			Session.Tap(Board + "/" + id);
			Assert.False(Game.Active("Layout"));
		}

		/// <summary>
		/// Chooses a colour, fabric, embellishment or swatch and taps the piece with it.
		/// </summary>
		static void Apply(string choice, int piece)
		{
			// The click picks the item in its panel, and only the tap on the piece applies it.
			Session.Click(choice);
			Session.Tap(Piece + piece);
		}

		/// <summary>
		/// Answers a popup and gives the board time to be drawn again.
		/// </summary>
		static void Answer(string popup, string button)
		{
			Session.Click(Ui + popup + "/" + button);
			Engine.RunSeconds(0.5f);
		}

		/// <summary>
		/// Dress ids count seconds (AllDresses.GetDressId), so a test that saves twice waits for the
		/// next second in between.
		/// </summary>
		static void NextSecond()
		{
			// The current Unix second is polled every 20 ms until it changes, so the next id made
			// from the clock cannot equal the last.
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			while (DateTimeOffset.UtcNow.ToUnixTimeSeconds() == now) System.Threading.Thread.Sleep(20);
		}

		static AllDresses Seed()
		{
			// A fresh wardrobe from the DressesHD.xml copied next to the test binaries, for a test
			// to alter and write before entering with keepData.
			return Game.Read<AllDresses>(Path.Combine(AppContext.BaseDirectory, "Resources", "DressesHD.xml"));
		}

		static Dress Saved(string id)
		{
			// Single fails the test if the id is missing or appears twice.
			return Game.Dresses().Single(d => d.dressId == id);
		}

		static Dress[] Made()
		{
			// A design the player made has an id ending in "E"; the seeded white designs end in
			// "W".
			return Game.Dresses().Where(d => d.dressId.EndsWith("E")).ToArray();
		}

		/// <summary>
		/// A wardrobe with no designs of any kind.
		/// </summary>
		static AllDresses Empty()
		{
			// Every kind gets an empty array rather than null, so the counting methods can walk
			// each one.
			Dress[] none = new Dress[0];
			return new AllDresses { LongBottoms = none, LongTops = none, LongShoes = none, MediumTops = none, ShortTops = none, ShortShoes = none, ShortBottoms = none, Necklace = none, Accessories = none };
		}

		static Dress Design(string id, DressType type, bool visible, string item, string texture = "color4")
		{
			// One piece with no embellishments. The design is unlocked, and its id and visibility
			// are set after construction.
			DressItem piece = new DressItem(item, texture, Vector2.zero, Vector2.one, Vector2.zero, new Vector2(0.4f, 0.4f), Vector2.zero, Vector2.one, new Embelishments[0]);
			return new Dress(new[] { piece }, false, 0, type) { dressId = id, visible = visible };
		}

		/// <summary>
		/// Everything a design keeps, as text, its numbers in full.
		/// </summary>
		static string Describe(Dress d)
		{
			// "R" writes each float so that it reads back exactly, so two designs compare equal
			// only if every stored number matches.
			Func<float[], string> numbers = f => string.Join(" ", f.Select(x => x.ToString("R")));
			return string.Join(" | ", new[] { d.dressId + " " + d.type + " " + d.locked + " " + d.visible + " " + d.iapId }.Concat(d.dressItems.Select(i =>
				i.itemName + " " + i.appliedTexture + " " + numbers(new[] { i.siloX, i.siloY, i.siloScaleX, i.siloScaleY, i.boxX, i.boxY, i.boxScaleX, i.boxScaleY, i.dollX, i.dollY, i.dollScaleX, i.dollScaleY }) + " " +
				string.Join(",", i.Embels.Select(e => e.EmbelName + " " + numbers(new[] { e.PosX, e.PosY, e.PosZ }) + " " + e.Blend)))));
		}

		/// <summary>
		/// The grid cells that the closets and drawers cover, from their top left corner and size; side
		/// is the board's width in cells.
		/// </summary>
		static List<int> Cells(out int side)
		{
			// Cells are counted in drawer widths. The board's width in cells comes from its
			// collider, so side is the collider width divided by the cell size.
			Transform board = Find(Board).transform;
			float cell = Cell();
			int n = side = Mathf.RoundToInt(board.GetComponent<BoxCollider2D>().size.x / cell);
			List<int> cells = new List<int>();
			foreach (Transform t in board)
			{
				Vector3 size = t.GetComponent<SpriteRenderer>().sprite.bounds.size / cell;
				// Column and row are taken from each child's local top-left corner, shifted by
				// half the board so the board's centre lies at n/2. For example, with n = 9 and
				// cell = 1, a corner at (-4.5, 4.5) gives x = 0 and top = 9 - 1 = 8.
				int x = Mathf.RoundToInt(t.localPosition.x / cell + n / 2f), top = Mathf.RoundToInt(t.localPosition.y / cell + n / 2f) - 1;
				for (int i = 0; i < Mathf.RoundToInt(size.x); i++)
				{
					// Rows are numbered from the bottom, so cell index = row * n + column. A 2x2
					// box at that corner adds 72, 73, 63 and 64.
					for (int j = 0; j < Mathf.RoundToInt(size.y); j++) cells.Add((top - j) * n + x + i);
				}
			}
			return cells;
		}

		/// <summary>
		/// A grid cell's size in world units: the drawer's, as the board takes it.
		/// </summary>
		static float Cell()
		{
			// The cell size is the world width of the 1x1 drawer's sprite bounds.
			return CreateLayoutWithSprites.Instance.Drawers1By1.GetComponent<SpriteRenderer>().bounds.size.x;
		}

		static List<Dress> SwipeItems(string list)
		{
			// The list is a private instance field of the SpriteHelper singleton, read by name
			// through reflection. A renamed field makes GetField return null, and the call then
			// throws.
			return (List<Dress>)typeof(SpriteHelper).GetField(list, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SpriteHelper.Instance);
		}

		// ---- The board ----

		[Fact]
		public void BoardStandsEachVisibleDesignInABoxOfItsSizeAndFillsTheOtherCellsWithDrawers()
		{
			EnterStudio();
			Dress[] dresses = Game.Dresses();
			// Every dress in the data file has a closet, and no other closet is on the board.
			Assert.Equal(dresses.Select(d => d.dressId).OrderBy(n => n), Closets());
			foreach (Dress d in dresses)
			{
				Transform closet = Find(Board + "/" + d.dressId).transform;
				string item = d.dressItems[0].itemName;
				Sprite box = closet.GetComponent<SpriteRenderer>().sprite;
				// The box key is the first letter of the first piece's name plus its character at
				// index 5. "t101_8a0" gives "t8", which expects "Box2By4DressForm 2x4", with the
				// sprite measured in cells.
				Assert.Equal(BoxOf[item.Substring(0, 1) + item[5]], box.name + " " + Mathf.RoundToInt(box.bounds.size.x / Cell()) + "x" + Mathf.RoundToInt(box.bounds.size.y / Cell()));
				// The first seven characters of the piece name, e.g. "t101_8a", are the sprite
				// shown as item0 on the closet's dress.
				Assert.Equal(item.Substring(0, 7), closet.FindChild("Dress").FindChild("item0").GetComponent<SpriteRenderer>().sprite.name);
				Assert.Equal(d.locked, closet.FindChild("lockCloset").gameObject.activeSelf);
			}
			Assert.Contains(dresses, d => d.locked);
			string[] closets = Closets();
			// Every board child that is not a closet must be a 1x1 or a 1x2 drawer clone.
			Assert.All(Find(Board).transform.Cast<Transform>().Where(t => !closets.Contains(t.name)), t => Assert.Matches("^Drawers1By[12]\\(Clone\\)$", t.name));
			int side;
			List<int> cells = Cells(out side);
			// The side is the integer square root of the coloured designs' square count, but at
			// least 81 squares, so at least 9.
			Assert.Equal((int)Math.Sqrt(Math.Max(81, Game.Read<AllDresses>(DressesFile).GetMinSquaresForColoredDresses())), side);
			// Sorted cells equal to 0..side²-1 means the boxes and drawers cover each cell exactly
			// once, with no gap and no overlap.
			Assert.Equal(Enumerable.Range(0, side * side), cells.OrderBy(c => c));

			Session.Key(KeyCode.Escape);
			Assert.True(Game.RunUntilScene("SceneHomeHD", 1));
		}

		[Fact]
		public void FilterButtonsRebuildTheBoardWithTheirKindOnlyAndTheTrayOpensAndCloses()
		{
			EnterStudio();
			// The tray's Animator integer OpenBottom is 1 while the tray is open and 0 when
			// closed. The close panel is shown only while it is open.
			Animator tray = Find("LayoutCanvas/FilterTray").GetComponent<Animator>();
			Session.Click("LayoutCanvas/FilterTray/FilterButton");
			Assert.Equal(1, tray.GetInteger("OpenBottom"));
			Assert.True(Game.Active("LayoutCanvas/FilterClosePanel"));
			Session.Click("LayoutCanvas/FilterClosePanel");
			Assert.Equal(0, tray.GetInteger("OpenBottom"));
			Assert.False(Game.Active("LayoutCanvas/FilterClosePanel"));

			string[] all = Closets();
			// Each row holds the button name prefix, the analytics event it logs and the id
			// prefixes it should keep. ShortBottomsButton logs "ShortSkirts".
			string[][] filters =
			{
				new[] { "LongTops", "LongTops", "t1 t2" },
				new[] { "ShortTops", "ShortTops", "t3" },
				new[] { "LongBottoms", "LongBottoms", "b1" },
				new[] { "ShortBottoms", "ShortSkirts", "b2" },
				new[] { "Accessories", "Accessories", "n1 s1 s2 a1" },
				new[] { "AllDress", "AllDress", "t b n s a" },
			};
			string previous = "AllDress";
			foreach (string[] f in filters)
			{
				Session.Click("LayoutCanvas/FilterTray/FilterButton");
				string output = Game.Output(() => Session.Click("LayoutCanvas/FilterTray/" + f[0] + "Button"));
				// st2 carries the event name of the filter chosen before, starting from AllDress.
				Assert.Contains("[analytics] " + f[1] + " {st1=user, st2=" + previous + "}", output);
				Assert.Equal(0, tray.GetInteger("OpenBottom"));
				Engine.RunSeconds(0.5f);
				// The expected list keeps the sorted full board's order and takes only the ids
				// that start with one of the row's prefixes.
				Assert.Equal(all.Where(id => f[2].Split(' ').Any(id.StartsWith)), Closets());
				Assert.Equal(f[0] + "Active", Game.Sprite("LayoutCanvas/FilterTray/" + f[0] + "Button"));
				// Exactly one filter button shows its Active sprite after each choice.
				Assert.Single(filters, g => Game.Sprite("LayoutCanvas/FilterTray/" + g[0] + "Button").EndsWith("Active"));
				previous = f[1];
			}

			GameObject board = Find(Board);
			// The loop ends on AllDress. Choosing it again logs nothing, and the same board object
			// stays, so the board is not rebuilt.
			Assert.DoesNotContain("[analytics]", Game.Output(() => Session.Click("LayoutCanvas/FilterTray/AllDressButton")));
			Engine.RunSeconds(0.5f);
			Assert.Same(board, Find(Board));
		}

		[Fact]
		public void GridGrowsARowAndAColumnAtATimeUntilEveryBoxFitsWithoutOverlap()
		{
			Dispose();
			AllDresses all = Empty();
			// Enumerable.Range(10, 15) yields 10..24, giving ids "t110_8aW" to "t124_8aW". All of
			// them use the piece "t101_8a0", so each asks for a 2x4 box.
			all.LongTops = Enumerable.Range(10, 15).Select(i => Design("t1" + i + "_8aW", DressType.LongTops, true, "t101_8a0")).ToArray();
			Game.Write(all);
			EnterStudio(true);
			Assert.Equal(all.LongTops.Select(d => d.dressId), Closets());
			int side;
			List<int> cells = Cells(out side);
			// 15 boxes of 2x4 cells ask for the power of two above 120, 128: an 11 by 11 grid, too small.
			Assert.Equal(128, all.GetMinSquaresForColoredDresses());
			// Checking the side against 12 and the cover check below show that the grid grew until
			// all fifteen boxes fit.
			Assert.True(side >= 12, "side " + side);
			Assert.Equal(Enumerable.Range(0, side * side), cells.OrderBy(c => c));
		}

		[Fact]
		public void AllDressesCountsItsBoxesAndSizesTheirGridToThePowerOfTwoAboveTheirCells()
		{
			AllDresses all = Empty();
			// With no designs at all, the white square count is still 1.
			Assert.Equal(1, all.GetMinSquaresForAllWhites());
			all.LongTops = new[] { Design("t101_8aW", DressType.LongTops, true, "t101_8a0"), Design("t102_8aW", DressType.LongTops, false, "t102_8a0") };
			all.ShortShoes = new[] { Design("1E", DressType.ShortShoes, true, "s201_1a0") };
			all.Necklace = new[] { Design("n101_4aW", DressType.Necklace, true, "n101_4a0") };
			// Both long tops are counted as white whatever their visibility, but only the visible
			// one counts as coloured. The own design "1E" counts as coloured and not white.
			Assert.Equal(2, all.GetWhiteCount(all.LongTops));
			Assert.Equal(1, all.GetColoredCount(all.LongTops));
			Assert.Equal(0, all.GetWhiteCount(all.ShortShoes));
			Assert.Equal(1, all.GetColoredCount(all.ShortShoes));
			// Each count is the power of two strictly above the cells: two 2x4 whites are 16
			// cells, giving 32, and one visible 2x4 is 8 cells, giving 16.
			Assert.Equal(32, all.GetMinSquaresForWhiteLongTops());
			Assert.Equal(16, all.GetMinSquaresForColoredLongTops());
			Assert.Equal(16, all.GetMinSquaresForColoredDresses());
			Assert.Equal(8, all.GetMinSquaresForWhiteAccessories());
			Assert.Equal(8, all.GetMinSquaresForColoredAccessories());
		}

		[Fact]
		public void DraggingTheBoardStopsAtItsLimitsAndPinchingZoomsWithinItsBounds()
		{
			EnterStudio();
			Transform board = Find(Board).transform;
			DragController drag = DragController.Instance;
			// half is half the board's collider width in world units. The drag limit keeps 3.6
			// units less than that.
			float half = board.GetComponent<BoxCollider2D>().size.x / 2;
			Assert.Equal(half - 3.6f, drag.limitX, 3);
			Session.Execute("drag " + Board + " 10");
			// A 10 drag pushes the board past its limit, so its x is clamped to limitX and its y
			// stays at 0.
			Assert.Equal(drag.limitX, board.position.x, 3);
			Assert.Equal(0f, board.position.y, 3);
			Session.Execute("drag " + Board + " -20");
			Assert.Equal(-drag.limitX, board.position.x, 3);

			// Zooming in to size 2.5 widens the limit by the size change times the target aspect,
			// so more of the board can be dragged into view.
			Session.Execute("pinch 200");
			Assert.Equal(2.5f, Camera.main.orthographicSize, 3);
			Assert.Equal(half - 3.6f + (drag.initialCamSize - 2.5f) * Helper.targetAspect, drag.limitX, 3);
			Session.Execute("drag " + Board + " 20");
			Assert.Equal(drag.limitX, board.position.x, 3);
			// A large outward pinch stops at maxZoom, which equals half the board's width.
			Session.Execute("pinch -1000");
			Assert.Equal(half, drag.maxZoom, 3);
			Assert.Equal(drag.maxZoom, Camera.main.orthographicSize, 3);
		}

		[Fact]
		public void DraggingTheBoardAlongACircleAboutTheScreenCornerOpensNoCloset()
		{
			EnterStudio();
			Vector2 start = Session.ScreenPoint(Find(Board + "/t301_4aW"));
			// A tenth of a radian about the screen's corner: the pointer moves some 70 pixels, but
			// stays as far from the corner as it was.
			float cos = (float)Math.Cos(0.1), sin = (float)Math.Sin(0.1);
			// This is the standard 2D rotation about the origin, where screen point (0, 0) is the
			// corner.
			Vector2 end = new Vector2(start.x * cos - start.y * sin, start.x * sin + start.y * cos);
			Session.Drag(Board + "/t301_4aW", end);
			// The board is still shown and the shop is closed, so the drag opened neither the
			// closet nor the locked-closet shop.
			Assert.True(Game.Active("Layout"));
			Assert.False(Game.Active(Shop));
			NoErrors();
		}

		// ---- Opening and editing a design ----

		[Fact]
		public void TappingAClosetShowsItsDesignOnTheSilhouetteOfItsKind()
		{
			EnterStudio();
			// Each pair holds a closet id and the silhouette sprite expected for its kind. Both
			// shoe sizes use ShoesSilo.
			string[][] kinds =
			{
				new[] { "t101_8aW", "LongTopsSilo" }, new[] { "t201_6aW", "MediumTopSilo" }, new[] { "t301_4aW", "ShortTopSilo" },
				new[] { "b101_6aW", "LongPantSilo" }, new[] { "b201_4aW", "ShortSkirtSilo" }, new[] { "s101_2aW", "ShoesSilo" },
				new[] { "s201_1aW", "ShoesSilo" }, new[] { "n101_4aW", "NeckSilo" }, new[] { "a101_2aW", "AccessoriesSilo" },
			};
			foreach (string[] k in kinds)
			{
				Open(k[0]);
				Assert.True(Game.Active("UICanvas/EditPanel"));
				Assert.Equal(k[1], Game.Sprite("BoardGrid/Silhouette"));
				DressItem[] items = Saved(k[0]).dressItems;
				// Piece n on the silhouette shows the saved piece n's sprite and texture, in the
				// saved order.
				Assert.Equal(items.Select(i => i.itemName + " " + i.appliedTexture), items.Select((i, n) => Game.Sprite(Piece + n) + " " + Texture(n)));
				// The slot after the last piece shows no sprite, so no leftover piece from an
				// earlier design remains.
				Assert.Null(Game.Sprite(Piece + items.Length));
				Session.Click(Ui + "BackButton");
				Engine.RunSeconds(0.5f);
				Assert.True(Game.Active("Layout"));
			}
			NoErrors();
		}

		[Fact]
		public void ChosenColoursFabricsEmbellishmentsAndSwatchesLandOnTheTappedPieceAndAnEmbellishmentDragsToAnother()
		{
			EnterStudio();
			Open("t101_8aW");
			Apply(Colors + "color05", 1);
			// Only the tapped piece changes; piece 0 keeps the seeded color4.
			Assert.Equal("color4 color05", Texture(0) + " " + Texture(1));
			Apply(Fabrics + "fabric03", 0);
			Assert.Equal("fabric03 color05", Texture(0) + " " + Texture(1));

			Apply(Embels + "Embel02", 0);
			// An embellishment's object is named by its sprite plus the piece index: Embel02 on
			// piece 0 becomes Embel020. It goes under the piece's mask and is clipped by that
			// SpriteMask.
			SpriteRenderer embel = Find(Piece + "0/mask/Embel020").GetComponent<SpriteRenderer>();
			Assert.Contains(embel, Find(Piece + "0/mask").GetComponent<SpriteMask>().clippedRenderers);
			Apply(Embels + "Swatch03", 1);
			// A swatch goes under the piece's swatch child, not its mask, and draws 5 sorting
			// orders above the piece.
			SpriteRenderer swatch = Find(Piece + "1/swatch/Swatch031").GetComponent<SpriteRenderer>();
			Assert.Equal(Find(Piece + "1").GetComponent<SpriteRenderer>().sortingOrder + 5, swatch.sortingOrder);

			// The dragged embellishment keeps its name, leaves piece 0's mask empty and is clipped
			// by piece 1's mask.
			Session.Execute("drag " + Piece + "0/mask/Embel020 to " + Piece + "1");
			Assert.Equal(0, Children(Piece + "0/mask"));
			SpriteRenderer moved = Find(Piece + "1/mask/Embel020").GetComponent<SpriteRenderer>();
			Assert.Contains(moved, Find(Piece + "1/mask").GetComponent<SpriteMask>().clippedRenderers);
			NoErrors();
		}

		[Fact]
		public void UndoTakesBackTheLastTextureOrPlacementOneAtATime()
		{
			EnterStudio();
			Open("t101_8aW");
			Button undo = Find(Ui + "UndoButton").GetComponent<Button>();
			Assert.False(undo.interactable);
			Apply(Colors + "color05", 1);
			Apply(Fabrics + "fabric03", 1);
			Apply(Embels + "Embel02", 0);
			Apply(Embels + "Swatch03", 1);
			Session.Execute("drag " + Piece + "0/mask/Embel020 to " + Piece + "1");
			Assert.True(undo.interactable);

			// The first undo removes the swatch; the dragged embellishment is still on piece 1.
			Session.Click(Ui + "UndoButton");
			Assert.Null(Find(Piece + "1/swatch/Swatch031"));
			Assert.NotNull(Find(Piece + "1/mask/Embel020"));
			// The second undo takes the embellishment off piece 1; the third and fourth undo piece
			// 1's fabric and then its colour, in reverse order.
			Session.Click(Ui + "UndoButton");
			Assert.Null(Find(Piece + "1/mask/Embel020"));
			Assert.Equal("fabric03", Texture(1));
			Session.Click(Ui + "UndoButton");
			Assert.Equal("color05", Texture(1));
			Session.Click(Ui + "UndoButton");
			Assert.Equal("color4", Texture(1));
			// The undo button's state is checked after one more frame.
			Engine.RunFrame();
			Assert.False(undo.interactable);
			NoErrors();
		}


		[Fact]
		public void AReloadedSwatchDraggedOntoAnotherPieceStaysASwatch()
		{
			Dispose();
			AllDresses all = Seed();
			// An id ending in "E" makes the altered first long top an own design.
			all.LongTops[0].dressId = "1E";
			// The swatch is stored as an embellishment with Blend false. The loaded swatch's
			// object name is read from the scene rather than assumed.
			all.LongTops[0].dressItems[0].Embels = new[] { new Embelishments("Swatch03", new Vector3(0, 0, -1), false) };
			Game.Write(all);
			EnterStudio(true);
			Open("1E");
			Session.Execute("drag " + Piece + "0/swatch/" + Find(Piece + "0/swatch").transform.GetChild(0).name + " to " + Piece + "1");
			// After the drag, piece 1 holds the swatch under its swatch child and nothing under
			// its mask.
			Assert.Equal(new[] { 0, 1 }, new[] { Children(Piece + "1/mask"), Children(Piece + "1/swatch") });
		}

		[Fact]
		public void TabsSwitchTheirPanelsAsPatternPanelAnimationsSaysAndIgnoreATapWhileSwitching()
		{
			EnterStudio();
			Open("t101_8aW");
			Animator fabric = Find(Ui + "FabricPanel").GetComponent<Animator>();
			Animator embel = Find(Ui + "EmbelishmentPanel").GetComponent<Animator>();
			Func<string> state = () => embel.GetBool("EmbelishActive") + " " + fabric.GetBool("fabricActive") + " " + Game.Sprite(Ui + "ColorTab") + " " + Game.Sprite(Ui + "FabricTab") + " " + Game.Sprite(Ui + "EmbelishTab");
			// Clicking the tab that is already active changes nothing.
			Session.Click(Ui + "ColorTab");
			Assert.Equal("True True ColorActiveButton FabricButton EmbelishButton", state());
			// A tab clicked right after another is ignored; after half a second the fabric tab
			// takes effect at once.
			Session.Click(Ui + "FabricTab");
			Assert.Equal("True True ColorActiveButton FabricButton EmbelishButton", state());
			Engine.RunSeconds(0.5f);
			Session.Click(Ui + "FabricTab");
			Assert.Equal("True False ColorButton FabricActiveButton EmbelishButton", state());
			// Opening the fabric tab marks fabric01 as selected.
			Assert.True(Find(Fabrics + "fabric01/Selected").activeSelf);
			Engine.RunSeconds(0.5f);
			Session.Click(Ui + "EmbelishTab");
			Assert.Equal("False False ColorButton FabricButton EmbelishActiveButton", state());
			Engine.RunSeconds(0.5f);
			Session.Click(Ui + "ColorTab");
			Engine.RunSeconds(0.5f);
			// This time the embellishment tab's state is still the old one right after the click
			// and has changed half a second later.
			Session.Click(Ui + "EmbelishTab");
			Assert.StartsWith("True False ", state());
			Engine.RunSeconds(0.5f);
			Assert.Equal("False False ColorButton FabricButton EmbelishActiveButton", state());
		}

		[Fact]
		public void LockIconsFollowFabricsXmlUnknownNamesAreLockedAndTheChosenSwatchOrEmbellishmentIsMarked()
		{
			EnterStudio();
			Open("t101_8aW");
			AllFabrics fabrics = Game.Read<AllFabrics>(FabricsFile);
			Assert.Contains(fabrics.FabricItems, f => f.Locked);
			foreach (string panel in new[] { Colors, Fabrics, Embels })
			{
				foreach (Transform item in Find(panel.TrimEnd('/')).transform)
				{
					// Each item's Lock child mirrors Locked for the same name in Fabrics.xml.
					// Single fails if a panel item has no entry or more than one.
					Assert.Equal(fabrics.FabricItems.Single(f => f.FabricName == item.name).Locked, item.FindChild("Lock").gameObject.activeSelf);
				}
			}
			// A name missing from Fabrics.xml counts as locked; a known unlocked name does not.
			Assert.True(PatternPanelAnimations.Instance.IsLocked("color99"));
			Assert.False(PatternPanelAnimations.Instance.IsLocked("color01"));

			// It gives the names of a panel's items whose mark child (Image or Selected) is
			// active.
			Func<string, string, string[]> marked = (panel, mark) => Find(panel.TrimEnd('/')).transform.Cast<Transform>().Where(t => t.FindChild(mark).gameObject.activeSelf).Select(t => t.name).ToArray();
			Session.Click(Embels + "Swatch02");
			Assert.Equal(new[] { "Swatch02" }, marked(Embels, "Image"));
			Session.Click(Embels + "Embel01");
			Assert.Equal(new[] { "Embel01" }, marked(Embels, "Image"));
			// Embel05 opens the shop instead of being chosen, and no embellishment stays marked.
			Session.Click(Embels + "Embel05");
			Assert.Empty(marked(Embels, "Image"));
			Assert.True(Game.Active(Shop));
			Session.Click(Shop + "/CloseButton");
			Session.Click(Colors + "color05");
			Assert.Equal(new[] { "color05" }, marked(Colors, "Selected"));
		}

		// ---- Saving, new and deleted designs, back ----

		[Fact]
		public void SavingAnEditedWhiteDesignAddsItBehindTheHiddenWhiteAndSavingItAgainReplacesIt()
		{
			EnterStudio();
			Open("t101_8aW");
			// Save stays disabled until something has been edited.
			Assert.False(Enabled(Ui + "SaveButton"));
			Apply(Colors + "color05", 1);
			Apply(Embels + "Embel02", 0);
			Session.Click(Ui + "SaveButton");
			Assert.True(Game.Active(Ui + "SaveNewDressPanel"));
			Answer("SaveNewDressPanel", "YesButton");
			Assert.False(Game.Active(Ui + "SaveNewDressPanel"));
			Assert.True(Game.Active("Layout"));

			// Saving hides the white design and adds an own design in its place.
			Assert.False(Saved("t101_8aW").visible);
			Dress design = Made().Single();
			// The new design keeps the long top's type number 7, is unlocked and visible, and has
			// iapId 0.
			Assert.Equal("7 False True 0", design.type + " " + design.locked + " " + design.visible + " " + design.iapId);
			// Blend is True for an embellishment.
			Assert.Equal(new[] { "t101_8a0 color4 Embel02 True", "t101_8a1 color05 " }, Pieces(design));
			Assert.DoesNotContain("t101_8aW", Closets());
			Transform closet = Find(Board + "/" + design.dressId).transform;
			Assert.Equal("Box2By4DressForm", closet.GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal("color05", Texture(closet.FindChild("Dress").FindChild("item1")));

			// The studio is entered again with the saved data, so the design and its hidden white
			// must have been written to disk.
			EnterStudio(true);
			Assert.DoesNotContain("t101_8aW", Closets());
			Open(design.dressId);
			Assert.Equal("color4 color05", Texture(0) + " " + Texture(1));
			Transform mask = Find(Piece + "0/mask").transform;
			Assert.Equal("Embel02", mask.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
			Assert.Contains(mask.GetChild(0).GetComponent<SpriteRenderer>(), mask.GetComponent<SpriteMask>().clippedRenderers);

			Apply(Fabrics + "fabric03", 1);
			Apply(Embels + "Swatch03", 1);
			Session.Click(Ui + "SaveButton");
			Answer("SaveNewDressPanel", "YesButton");
			Dress replaced = Made().Single();
			// The id stays the same, so saving an opened own design replaces it instead of adding
			// another.
			Assert.Equal(design.dressId, replaced.dressId);
			Assert.Equal(new[] { "t101_8a0 color4 Embel02 True", "t101_8a1 fabric03 Swatch03 False" }, Pieces(replaced));
			NoErrors();
		}

		[Fact]
		public void NewButtonSlidesInABlankWhiteCopyAskingFirstToSaveEditsAndTheNextSaveMakesANewDesign()
		{
			EnterStudio();
			Open("t101_8aW");
			// With no edits, New asks nothing. A temporary copy slides in, is removed after half a
			// second, and the silhouette ends at x 0.5.
			Session.Click(Ui + "NewButton");
			Assert.False(Game.Active(Ui + "AddNewDressPanel"));
			Assert.NotNull(Find("BoardGrid/temp"));
			Engine.RunSeconds(0.5f);
			Assert.Null(Find("BoardGrid/temp"));
			Assert.Equal(0.5f, Find("BoardGrid/SiloObject").transform.localPosition.x, 3);

			Apply(Colors + "color05", 1);
			Apply(Embels + "Embel02", 0);
			Session.Click(Ui + "NewButton");
			// With unsaved edits, New first asks whether to save them.
			Assert.True(Game.Active(Ui + "AddNewDressPanel"));
			Session.Click(Ui + "AddNewDressPanel/YesButton");
			Assert.False(Game.Active(Ui + "AddNewDressPanel"));
			Assert.NotNull(Find("BoardGrid/temp"));
			Engine.RunSeconds(0.5f);
			Dress first = Made().Single();
			Assert.Equal(new[] { "t101_8a0 color4 Embel02 True", "t101_8a1 color05 " }, Pieces(first));
			// Saving through New leaves the white visible, and the editor stays open on a blank
			// copy.
			Assert.True(Saved("t101_8aW").visible);
			Assert.False(Game.Active("Layout"));
			Assert.Equal("color4 color4", Texture(0) + " " + Texture(1));
			Assert.Equal(0, Children(Piece + "0/mask"));
			Assert.False(Enabled(Ui + "SaveButton"));

			// Ids are built from seconds, so without this wait the second save could take the
			// first design's id.
			NextSecond();
			Apply(Fabrics + "fabric03", 0);
			Session.Click(Ui + "SaveButton");
			Answer("SaveNewDressPanel", "YesButton");
			Dress second = Made().Single(d => d.dressId != first.dressId);
			Assert.Equal(new[] { "t101_8a0 fabric03 ", "t101_8a1 color4 " }, Pieces(second));
			// Describe compares every stored number, so saving the second design left the first
			// one untouched.
			Assert.Equal(Describe(first), Describe(Saved(first.dressId)));
			Assert.Equal(new[] { first.dressId, second.dressId, "t101_8aW" }.OrderBy(n => n), Closets().Where(n => n.StartsWith("t101") || n.EndsWith("E")));
			NoErrors();
		}

		[Fact]
		public void DeleteIsOfferedForOwnDesignsOnlyAndDeletingTheLastEditOfAWhiteShowsItAgain()
		{
			Dispose();
			AllDresses all = Seed();
			// The first short top's white is hidden behind two own edits of it.
			all.ShortTops[0].visible = false;
			all.ShortTops = all.ShortTops.Concat(new[] { Design("1000000001E", DressType.ShortTops, true, "t301_4a0", "color05"), Design("1000000002E", DressType.ShortTops, true, "t301_4a0", "fabric03") }).ToArray();
			Game.Write(all);
			EnterStudio(true);
			Assert.DoesNotContain("t301_4aW", Closets());

			Open("t101_8aW");
			// Delete is disabled for a white design.
			Assert.False(Enabled(Ui + "DeleteButton"));
			Session.Click(Ui + "BackButton");
			Engine.RunSeconds(0.5f);
			Open("1000000001E");
			Session.Click(Ui + "DeleteButton");
			Assert.True(Game.Active(Ui + "DeleteDressPanel"));
			Session.Click(Ui + "DeleteDressPanel/CancelButton");
			Assert.False(Game.Active(Ui + "DeleteDressPanel"));
			// Cancel keeps all four short tops of type 9.
			Assert.Equal(4, Game.Dresses().Count(d => d.type == 9));
			Session.Click(Ui + "DeleteButton");
			Answer("DeleteDressPanel", "YesButton");
			Assert.True(Game.Active("Layout"));
			Assert.Equal(new[] { "t301_4aW", "t302_4aW", "1000000002E" }, Game.Dresses().Where(d => d.type == 9).Select(d => d.dressId));
			// The white stays hidden while another edit of it remains.
			Assert.False(Saved("t301_4aW").visible);
			Assert.DoesNotContain("1000000001E", Closets());

			Open("1000000002E");
			Session.Click(Ui + "DeleteButton");
			Answer("DeleteDressPanel", "YesButton");
			Assert.Equal(new[] { "t301_4aW", "t302_4aW" }, Game.Dresses().Where(d => d.type == 9).Select(d => d.dressId));
			// Deleting the last edit shows the white again, on the board as well.
			Assert.True(Saved("t301_4aW").visible);
			Assert.Contains("t301_4aW", Closets());
			Assert.DoesNotContain("1000000002E", Closets());
			NoErrors();
		}

		[Fact]
		public void BackWithUnsavedEditsOffersToSaveWithoutThemReturnsToTheBoardAndTheBackKeyClosesAPopup()
		{
			EnterStudio();
			Open("t101_8aW");
			Session.Click(Ui + "BackButton");
			Engine.RunSeconds(0.5f);
			Assert.True(Game.Active("Layout"));
			Assert.False(Game.Active("UICanvas/EditPanel"));

			Open("t101_8aW");
			Apply(Colors + "color05", 1);
			// With unsaved edits, the back key asks to save, and a second press only closes that
			// popup.
			Session.Key(KeyCode.Escape);
			Assert.True(Game.Active(Ui + "BackButtonSavePanel"));
			Session.Key(KeyCode.Escape);
			Assert.False(Game.Active(Ui + "BackButtonSavePanel"));
			Assert.False(Game.Active("Layout"));
			Session.Click(Ui + "BackButton");
			Assert.True(Game.Active(Ui + "BackButtonSavePanel"));
			// No returns to the board without saving anything.
			Answer("BackButtonSavePanel", "NoButton");
			Assert.True(Game.Active("Layout"));
			Assert.Empty(Made());

			Open("t101_8aW");
			Apply(Colors + "color05", 1);
			Session.Click(Ui + "BackButton");
			Answer("BackButtonSavePanel", "YesButton");
			Assert.True(Game.Active("Layout"));
			Assert.Equal("color05", Made().Single().dressItems[1].appliedTexture);
			NoErrors();
		}

		// ---- Trying a design on ----

		[Fact]
		public void TryItOnSavesTheDesignAndTheDollInTheDressingRoomWearsItInItsSlot()
		{
			// Each row holds a closet id, the doll slot that should wear it and the SpriteHelper
			// list field that should hold it.
			string[][] slots =
			{
				new[] { "t301_4aW", "Top", "topDresses" }, new[] { "b201_4aW", "AllBottom", "bottomDresses" },
				new[] { "s101_2aW", "Shoe", "shoesDresses" }, new[] { "n101_4aW", "Necklace", "necklaceDresses" },
				new[] { "a101_2aW", "Accessories", "accessoriesDresses" },
			};
			foreach (string[] s in slots)
			{
				EnterStudio();
				Open(s[0]);
				Apply(Fabrics + "fabric03", 0);
				Apply(Embels + "Embel02", 0);
				Session.Click(Ui + "TryItOnButton");
				// Try It On passes through the doll selection scene on the way to the closet
				// scene.
				Assert.True(Game.RunUntilScene("ClosetDollSelectionSceneHD", 1));
				Assert.True(Game.RunUntilScene("ClosetSceneHD"));
				Assert.True(Game.RunUntil(() => Find("Doll/" + s[1] + "/dress/item0") != null, 5), s[1]);

				Dress design = Made().Single();
				Assert.Equal("fabric03", design.dressItems[0].appliedTexture);
				Transform worn = Find("Doll/" + s[1] + "/dress/item0").transform;
				// The worn sprite is the closet id with W changed to 0: "t301_4aW" becomes
				// "t301_4a0".
				Assert.Equal(s[0].Replace("W", "0"), worn.GetComponent<SpriteRenderer>().sprite.name);
				Assert.Equal("fabric03", Texture(worn));
				Assert.Equal("Embel02", worn.FindChild("mask").GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
				// The saved design is in the slot's private swipe list exactly once.
				Assert.Single(SwipeItems(s[2]), d => d.dressId == design.dressId);
				NoErrors();
			}
		}


		// ---- The store from the studio ----

		[Fact]
		public void ALockedClosetOrFabricOpensTheShopWhoseGateAndItselfTheBackKeyCloses()
		{
			EnterStudio();
			// t102_8aW is a locked closet: tapping it opens the shop and hides the board's canvas.
			Session.Tap(Board + "/t102_8aW");
			Assert.True(Game.Active(Shop));
			Assert.False(Game.Active("LayoutCanvas"));
			Session.Click(Shop + "/CloseButton");
			Assert.False(Game.Active(Shop));
			Assert.True(Game.Active("LayoutCanvas"));

			Open("t101_8aW");
			Apply(Fabrics + "fabric03", 0);
			Session.Click(Fabrics + "fabric07");
			Assert.True(Game.Active(Shop));
			Assert.False(Game.Active("UICanvas/EditPanel"));
			// Buying opens the age gate over the shop. The back key closes the gate first and then
			// the shop.
			Session.Click(Shop + "/ArtsyPack/BuyButton");
			Assert.True(Game.Active(Gate));
			Session.Key(KeyCode.Escape);
			Assert.False(Game.Active(Gate));
			Assert.True(Game.Active(Shop));
			Session.Key(KeyCode.Escape);
			Assert.False(Game.Active(Shop));
			Assert.True(Game.Active("UICanvas/EditPanel"));
			// The locked fabric was not chosen, so tapping the piece keeps the fabric applied
			// before it.
			Session.Tap(Piece + 0);
			Assert.Equal("fabric03", Texture(0));
			NoErrors();
		}

		[Fact]
		public void APurchaseCompletedWhileADesignIsOpenRefreshesLocksAndLabelsAndTheBoardShowsThePackUnlocked()
		{
			EnterStudio();
			Open("t101_8aW");
			Assert.True(Find(Fabrics + "fabric07/Lock").activeSelf);
			Assert.True(Saved("s202_1aW").locked);
			Session.Click(Fabrics + "fabric07");
			// The Artsy purchase is completed directly, without going through the gate.
			SmartIAP.CompletePurchaseForTest(Helper.PackArtsy);
			Engine.RunFrame();
			NoErrors();
			Assert.False(PatternPanelAnimations.Instance.IsLocked("fabric07"));
			Assert.False(Find(Fabrics + "fabric07/Lock").activeSelf);
			// color09 stays locked and HeroPack is not marked purchased, so only the bought pack's
			// items change.
			Assert.True(Find(Colors + "color09/Lock").activeSelf);
			Assert.Equal("Purchased", Find(Shop + "/ArtsyPack/Price").GetComponent<Text>().text);
			Assert.NotEqual("Purchased", Find(Shop + "/HeroPack/Price").GetComponent<Text>().text);
			Session.Click(Shop + "/CloseButton");
			Apply(Fabrics + "fabric07", 0);
			Assert.Equal("fabric07", Texture(0));

			Session.Click(Ui + "BackButton");
			Answer("BackButtonSavePanel", "NoButton");
			// Back on the board, s202_1aW's closet shows no lock, while t102_8aW's lock stays.
			Assert.False(Find(Board + "/s202_1aW/lockCloset").activeSelf);
			Assert.True(Find(Board + "/t102_8aW/lockCloset").activeSelf);
			NoErrors();
		}

		// ---- The wardrobe's rules ----

		[Fact]
		public void AllDressesAddsWithATimeIdAndHidesUpdatesAndDeletesOnlyOwnDesignsShowingTheWhiteAfterItsLastEdit()
		{
			AllDresses all = Seed();
			// Changes are made between Init and AddDressesToArray, which writes them back into the
			// kind arrays.
			all.Init();
			all.UpdateDressVisibility(all.GetDress("t301_4aW"), false);
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			// A null id is replaced by AddNewDress with the current Unix second plus "E".
			Dress first = Design(null, DressType.ShortTops, true, "t301_4a0", "color05");
			all.AddNewDress(first);
			Dress second = Design(null, DressType.ShortTops, true, "t301_4a0", "fabric03");
			all.AddNewDress(second);
			// The stored entry is this same object (see Assert.Same below), so renaming it here
			// renames the stored design.
			second.dressId = "1E";
			// A design of type 10 is not filed among the short tops, and the total below counts
			// only the two short tops added.
			all.AddNewDress(Design(null, (DressType)10, true, "t301_4a0"));
			all.AddDressesToArray();
			Assert.Matches("^[0-9]+E$", first.dressId);
			// The id's seconds must fall between the time read before adding and two seconds
			// later.
			Assert.InRange(long.Parse(first.dressId.TrimEnd('E')), now, now + 2);
			Assert.Equal(new[] { "t301_4aW", "t302_4aW", first.dressId, "1E" }, all.ShortTops.Select(d => d.dressId));
			Assert.Equal(18 + 2, Game.Dresses(all).Length);
			Assert.False(all.GetDress("t301_4aW").visible);
			Assert.Same(first, all.GetDress(first.dressId));

			all.Init();
			all.UpdateDress(Design(first.dressId, DressType.ShortTops, true, "t301_4a0", "fabric05"));
			// Deleting the white design is ignored, since only own designs are deleted.
			all.DeleteDress(all.GetDress("t301_4aW"));
			all.DeleteDress(first);
			all.AddDressesToArray();
			Assert.Equal(new[] { "t301_4aW", "t302_4aW", "1E" }, all.ShortTops.Select(d => d.dressId));
			// The white stays hidden because its edit "1E" remains.
			Assert.False(all.GetDress("t301_4aW").visible);

			all.Init();
			all.UpdateDress(Design("1E", DressType.ShortTops, true, "t301_4a0", "fabric05"));
			all.AddDressesToArray();
			Assert.Equal("fabric05", all.GetDress("1E").dressItems[0].appliedTexture);
			all.Init();
			all.DeleteDress(all.GetDress("1E"));
			all.AddDressesToArray();
			Assert.Equal(new[] { "t301_4aW", "t302_4aW" }, all.ShortTops.Select(d => d.dressId));
			// Deleting the last own edit shows the white again.
			Assert.True(all.GetDress("t301_4aW").visible);
		}


		// ---- An embellishment moved to another piece, delete after new ----

		[Fact]
		public void AnEmbellishmentDroppedOnAnotherPieceStaysThereWhenAPieceIsTappedLater()
		{
			EnterStudio();
			Open("t101_8aW");
			Apply(Embels + "Embel01", 1);
			// Embel01 on piece 1 is named Embel010 and is dragged to piece 0.
			Session.Execute("drag " + Piece + "1/mask/Embel010 to " + Piece + "0");
			Apply(Colors + "color02", 1);
			// Tapping piece 1 again with a colour leaves the moved embellishment on piece 0.
			Assert.Equal(new[] { 1, 0 }, new[] { Children(Piece + "0/mask"), Children(Piece + "1/mask") });
			NoErrors();
		}

		[Fact]
		public void NewAfterOpeningASavedDesignLeavesThatDesignUndeletable()
		{
			Dispose();
			AllDresses all = Seed();
			all.ShortTops = all.ShortTops.Concat(new[] { Design("1000000001E", DressType.ShortTops, true, "t301_4a0", "color05") }).ToArray();
			Game.Write(all);
			EnterStudio(true);
			Open("1000000001E");
			Session.Click(Ui + "NewButton");
			Engine.RunSeconds(0.5f);
			// After New from a saved own design, Delete is disabled.
			Assert.False(Enabled(Ui + "DeleteButton"));
		}
	}
}
