// The design studio: the board of closets and the silhouette where a design is edited.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// A board cell in pixels: the board of at least 9 by 9 cells is larger than every device's
		/// screen, as DragController's limits take it to be.
		/// </summary>
		const int Cell = 150;

		/// <summary>
		/// A closet box prefab of w by h cells: its pivot at the top left cell's corner, the design's
		/// pieces under Dress, a lock, and a collider for the board's ray test.
		/// </summary>
		static GameObject BoxPrefab(string name, int w, int h)
		{
			// The blank is Cell * w by Cell * h pixels with a top-left pivot. For example, a 2 by
			// 3 box is 300 by 450 pixels, which is 3 by 4.5 units.
			GameObject box = Build.Sprite(name, null, Build.Blank(name, Cell * w, Cell * h, true)).gameObject;
			// The collider is fitted to the sprite, so it extends right and down from the top-left
			// pivot.
			box.AddComponent<BoxCollider2D>();
			// Cell * w / 200 is half the box's width in units (pixels, divided by 100 per unit,
			// then halved), which puts Dress at the box's centre. For w = 2, h = 3 that is 1.5
			// right and 2.25 down, at z -0.1 in front of the box.
			GameObject dress = Build.Obj("Dress", box.transform, Cell * w / 200f, -Cell * h / 200f, -0.1f);
			for (int i = 0; i < 3; i++) Build.Add<SpriteRenderer>("item" + i, dress.transform);
			// The lock sits at the same centre, at z -0.2, in front of Dress.
			Build.Sprite("lockCloset", box.transform, Build.Blank("lockCloset", 40, 40), Cell * w / 200f, -Cell * h / 200f, -0.2f);
			return Engine.MakePrefab(box);
		}

		static void BuildDesignStudio(string scene)
		{
			Build.MainCamera();
			// IPad and Tabs share the "IPad" assets and NHD has its own; every other device uses
			// "HD". This is the same grouping as Build.CameraSize.
			string set = Helper.Device == DeviceResolutionTypes.IPad || Helper.Device == DeviceResolutionTypes.Tabs ? "IPad" : Helper.Device == DeviceResolutionTypes.NHD ? "NHD" : "HD";

			Transform canvas = Build.Canvas("Canvas");
			GameObject shop = Build.Ui("ShoppingCart", canvas, 0, 0, false);
			Button[] buy;
			PurchaseItems store = BuildStore(shop, out buy);
			AgeRestrictionCheck gate = BuildGate("AgeGatePanelDesign" + Build.Device, canvas, store, shop);

			Transform layoutCanvas = Build.Canvas("LayoutCanvas");
			CreateLayoutWithSprites layout = Build.Obj("Layout", null).AddComponent<CreateLayoutWithSprites>();
			layout.LoadingPanel = Build.Image("LoadingPanel", layoutCanvas, 0, 0, Build.Blank("Loading")).gameObject;
			layout.Drawers1By1 = Engine.MakePrefab(Build.Sprite("Drawers1By1", null, Build.Blank("Drawer1By1", Cell, Cell, true)).gameObject);
			layout.Drawers1By2 = Engine.MakePrefab(Build.Sprite("Drawers1By2", null, Build.Blank("Drawer1By2", 2 * Cell, Cell, true)).gameObject);
			layout.Box1By1Mannlegs = BoxPrefab("Box1By1Mannlegs", 1, 1);
			// The width and height are taken as passed: each Box2By1 prefab is one cell wide and
			// two tall, 150 by 300 pixels.
			layout.Box2By1MannLegs = BoxPrefab("Box2By1MannLegs", 1, 2);
			layout.Box2By1Hook = BoxPrefab("Box2By1Hook", 1, 2);
			layout.Box2By1HookFront = BoxPrefab("Box2By1HookFront", 1, 2);
			layout.Box2By2DressForm = BoxPrefab("Box2By2DressForm", 2, 2);
			layout.Box2By2Hanger = BoxPrefab("Box2By2Hanger", 2, 2);
			layout.Box2By2Necklace = BoxPrefab("Box2By2Necklace", 2, 2);
			layout.Box2By3DressForm = BoxPrefab("Box2By3DressForm", 2, 3);
			layout.Box2By3Hanger = BoxPrefab("Box2By3Hanger", 2, 3);
			layout.Box2By4DressForm = BoxPrefab("Box2By4DressForm", 2, 4);
			// The board is built with no sprite and then made into a prefab, so every board clone
			// carries its collider and DragController.
			GameObject board = Build.Obj("BoardParent", null);
			board.AddComponent<BoxCollider2D>();
			board.AddComponent<DragController>();
			layout.boxesParent = Engine.MakePrefab(board);
			layout.prefabMaterial = new Material(Shader.Find("Sprites/Default"));
			// The white silhouettes, one for each design model (the first 7 characters of a piece).
			Dictionary<string, List<Sprite>> silhouettes = new Dictionary<string, List<Sprite>>();
			// The folder is, for example, "IPad/DesignStudio/WhiteDressPieces".
			foreach (Sprite piece in Resources.LoadAll<Sprite>(set + "/DesignStudio/WhiteDressPieces"))
			{
				// A piece name shorter than 7 characters makes Substring throw
				// ArgumentOutOfRangeException.
				string model = piece.name.Substring(0, 7);
				// The kind is the model's first and sixth characters. For example, a model
				// beginning with "t" with "8" at index 5 gives "t8", which goes to LongTops.
				string kind = model.Substring(0, 1) + model.Substring(5, 1);
				if (!silhouettes.ContainsKey(kind)) silhouettes[kind] = new List<Sprite>();
				// The Exists check keeps each model once per kind even when several pieces share
				// it. Each entry is a blank named after the model.
				if (!silhouettes[kind].Exists(s => s.name == model)) silhouettes[kind].Add(Build.Blank(model));
			}
			// A kind with no pieces yields an empty array, never null.
			System.Func<string, Sprite[]> kindOf = k => silhouettes.ContainsKey(k) ? silhouettes[k].ToArray() : new Sprite[0];
			layout.LongTops = kindOf("t8");
			layout.MediumTops = kindOf("t6");
			layout.ShortTops = kindOf("t4");
			layout.LongBottoms = kindOf("b6");
			layout.ShortBottoms = kindOf("b4");
			layout.LongShoes = kindOf("s2");
			layout.SmallShoes = kindOf("s1");
			layout.Necklace = kindOf("n4");
			layout.Accessories = kindOf("a2");

			FilterDresses filter = Build.Ui("FilterTray", layoutCanvas, 0, -550).AddComponent<FilterDresses>();
			filter.gameObject.AddComponent<Animator>();
			// The close panel is built inactive, far off at (2000, 2000).
			filter.FilterClosePanel = Build.Button("FilterClosePanel", layoutCanvas, filter.CloseFilter, 2000, 2000).gameObject;
			filter.FilterClosePanel.SetActive(false);
			Build.Button("FilterButton", filter.transform, () => filter.FilterDress(0), 0, 100);
			string[] kinds = { "AllDress", "LongTops", "ShortTops", "LongBottoms", "ShortBottoms", "Accessories" };
			UnityEngine.Events.UnityAction[] shows = { filter.ShowAllDresses, filter.ShowLongTops, filter.ShowShortTops, filter.ShowLongBottoms, filter.ShowShortBottoms, filter.ShowAccessories };
			string[] imageFields = { "allDress", "LongTops", "ShortTops", "LongBottoms", "ShortBottoms", "Accessories" };
			for (int i = 0; i < kinds.Length; i++)
			{
				Image image = Build.Button(kinds[i] + "Button", filter.transform, shows[i], -250 + 100 * i, 0).GetComponent<Image>();
				// The fields are found by name: imageFields[i], then kinds[i] + "Active" and
				// kinds[i] + "Inactive". For example, i = 1 sets LongTops, LongTopsActive and
				// LongTopsInactive. GetField finds only public fields, and if a name is missing it
				// returns null, so SetValue throws NullReferenceException.
				typeof(FilterDresses).GetField(imageFields[i]).SetValue(filter, image);
				typeof(FilterDresses).GetField(kinds[i] + "Active").SetValue(filter, Build.Blank(kinds[i] + "Active"));
				typeof(FilterDresses).GetField(kinds[i] + "Inactive").SetValue(filter, Build.Blank(kinds[i] + "Inactive"));
			}
			// The top bar's script is not kept; its buttons are wired inside BuildTopBar.
			BuildTopBar(layoutCanvas);

			LoadSelectedDressToSilo silo = BuildSilo(layout, layoutCanvas, shop, gate.gameObject);
			// BuildEditing reads silo.item, so BuildSilo must run first.
			BuildEditing(silo);
			Build.Button("CloseButton", shop.transform, silo.CloseShoppingCart, 300, 550);
			for (int i = 0; i < buy.Length; i++)
			{
				int pack = i + 1;
				buy[i].onClick.AddListener(() => gate.getStoreValue(pack));
				// This is the same listener order as on the home screen, but the gate is shown
				// through silo.ShowAgeGatePanel.
				buy[i].onClick.AddListener(silo.ShowAgeGatePanel);
			}
		}

		/// <summary>
		/// BoardGrid: the silhouette with the ray test, and the silo whose children are the pieces.
		/// </summary>
		static LoadSelectedDressToSilo BuildSilo(CreateLayoutWithSprites layout, Transform layoutCanvas, GameObject shop, GameObject gate)
		{
			// BoardGrid is a root object at world x = 100, z = -5.
			LoadSelectedDressToSilo silo = Build.Obj("BoardGrid", null, 100, 0, -5).AddComponent<LoadSelectedDressToSilo>();
			silo.SiloRenderer = Build.Sprite("Silhouette", silo.transform, null, 0.5f, 0, -0.5f);
			// With no sprite on the renderer, the collider's size is set explicitly to 4 by 9
			// units.
			silo.SiloRenderer.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(4f, 9f);
			silo.SiloRenderer.gameObject.AddComponent<RayTest>();
			silo.ShoesSilo = Build.Blank("ShoesSilo", 300, 300);
			silo.AccessoriesSilo = Build.Blank("AccessoriesSilo", 300, 300);
			// The silo blanks are sized in pixels. LongTopsSilo, for example, is 300 by 800, which
			// is 3 by 8 units.
			silo.LongTopsSilo = Build.Blank("LongTopsSilo", 300, 800);
			silo.MediumTopSilo = Build.Blank("MediumTopSilo", 300, 600);
			silo.ShortTopSilo = Build.Blank("ShortTopSilo", 300, 400);
			silo.ShortSkirtSilo = Build.Blank("ShortSkirtSilo", 300, 400);
			silo.LongPantSilo = Build.Blank("LongPantSilo", 300, 600);
			silo.neckSilo = Build.Blank("NeckSilo", 300, 300);
			// SiloObject uses the same 0.5 offset as the silhouette, so the pieces line up over
			// it.
			GameObject pieces = Build.Obj("SiloObject", silo.transform, 0.5f, 0);
			silo.item = new SpriteRenderer[3];
			silo.itemMasks = new SpriteMask[3];
			for (int i = 0; i < silo.item.Length; i++)
			{
				SpriteRenderer piece = Build.Add<SpriteRenderer>("item" + i, pieces.transform);
				// Each piece's sharedMaterial is the very Material instance held in
				// layout.prefabMaterial.
				piece.sharedMaterial = layout.prefabMaterial;
				// itemMasks[i] is the mask on the child of item[i].
				silo.itemMasks[i] = Build.Add<SpriteMask>("mask", piece.transform);
				Build.Obj("swatch", piece.transform);
				piece.gameObject.AddComponent<ClickByMouse>();
				piece.gameObject.AddComponent<EmbelParent>();
				silo.item[i] = piece;
			}
			GameObject embel = Build.Add<SpriteRenderer>("Embel", null).gameObject;
			embel.AddComponent<EmbelChild>();
			// The embellishment object becomes a prefab, EmbelObj.
			silo.EmbelObj = Engine.MakePrefab(embel);
			silo.LayoutCanvas = layoutCanvas.gameObject;
			silo.SpriteLayout = layout.gameObject;
			silo.ShoppingCart = shop;
			silo.AgeGatePanel = gate;
			return silo;
		}

		/// <summary>
		/// UICanvas with PatternPanelAnimations and the lock icons, awake from the start; its EditPanel
		/// (the editing buttons, the colour, fabric and embellishment panels and the popups) shows while
		/// a design is open.
		/// </summary>
		static void BuildEditing(LoadSelectedDressToSilo silo)
		{
			Transform canvas = Build.Canvas("UICanvas");
			PatternPanelAnimations patterns = canvas.gameObject.AddComponent<PatternPanelAnimations>();
			Transform ui = Build.Ui("EditPanel", canvas, 0, 0, false).transform;
			// silo.UICanvas is EditPanel, not the canvas itself.
			silo.UICanvas = ui.gameObject;
			// SiloObject is reached as the parent of item0, the object built in BuildSilo.
			patterns.SiloObject = silo.item[0].transform.parent.gameObject;
			patterns.whiteTexture = Resources.Load<Texture>("Color/color4");
			// The bottom row sits at y = -550, from x = -300 to 300 in steps of 150. Back and home
			// sit at the top, at y = 550.
			silo.UndoButton = Build.Button("UndoButton", ui, silo.UndoButtonClick, -300, -550);
			silo.SaveButton = Build.Button("SaveButton", ui, patterns.ShowSaveNewDressPanel, -150, -550);
			silo.DeleteButton = Build.Button("DeleteButton", ui, patterns.ShowDeletePanel, 0, -550);
			Build.Button("NewButton", ui, patterns.ShowAddNewDressPanel, 150, -550);
			Build.Button("TryItOnButton", ui, silo.TryItOn, 300, -550);
			Build.Button("BackButton", ui, silo.OnBackButtonPress, -300, 550);
			Build.Button("HomeButton", ui, silo.showHomeScreen, -200, 550);

			patterns.ColorImage = Build.Button("ColorTab", ui, patterns.ToggleForColor, -300, 400).GetComponent<Image>();
			patterns.FabricImage = Build.Button("FabricTab", ui, patterns.ToggleFabricPanel, -300, 300).GetComponent<Image>();
			patterns.EmbelishImage = Build.Button("EmbelishTab", ui, patterns.ToggleEmbilishmentPanel, -300, 200).GetComponent<Image>();
			patterns.ColorButton = Build.Blank("ColorButton");
			patterns.ColorActiveButton = Build.Blank("ColorActiveButton");
			patterns.FabricButton = Build.Blank("FabricButton");
			patterns.FabricActiveButton = Build.Blank("FabricActiveButton");
			patterns.EmbelishButton = Build.Blank("EmbelishButton");
			patterns.EmbelishActiveButton = Build.Blank("EmbelishActiveButton");
			// The fabric and embellishment panels share the position (-250, 0), and both start
			// active.
			GameObject fabricPanel = Build.Ui("FabricPanel", ui, -250, 0);
			patterns.FabricAnimator = fabricPanel.AddComponent<Animator>();
			GameObject embelPanel = Build.Ui("EmbelishmentPanel", ui, -250, 0);
			patterns.EmbelishAnimator = embelPanel.AddComponent<Animator>();

			UpdateColorsAndFabricLocks locks = canvas.gameObject.AddComponent<UpdateColorsAndFabricLocks>();
			// The colour and fabric contents both sit under FabricPanel. The chained assignments
			// make locks and silo refer to the same objects.
			locks.color = silo.ColorContent = Build.Ui("ColorContent", fabricPanel.transform);
			locks.fabric = silo.FabricContent = Build.Ui("FabricContent", fabricPanel.transform);
			locks.embelishment = Build.Ui("EmbelishmentContent", embelPanel.transform);
			for (int i = 1; i <= 12; i++)
			{
				int id = i;
				// The "00" format pads to two digits, giving "color01" to "color12". Each button
				// sits at y = 600 - 80 * i, so color01 is at 520 and color12 at -360.
				Swatch("color" + i.ToString("00"), locks.color.transform, () => silo.UpdateDetailColorTex(id), i);
			}
			for (int i = 1; i <= 8; i++)
			{
				int id = i;
				Swatch("fabric" + i.ToString("00"), locks.fabric.transform, () => silo.UpdateDetailFabricTex(id), i);
			}
			for (int i = 1; i <= 6; i++)
			{
				int id = i;
				Swatch("Embel" + i.ToString("00"), locks.embelishment.transform, () => { silo.UpdateEmbelTexture(id); locks.UpdateEmbelActive(id); }, i);
				// Embellishments take slots 1 to 6 and swatches slots 7 to 12 in one column. For
				// example, Swatch01 sits at y = 600 - 560 = 40. Each click calls silo first and
				// locks second.
				Swatch("Swatch" + i.ToString("00"), locks.embelishment.transform, () => { silo.UpadteSwatchTexture(id); locks.UpdateSwatchActive(id); }, i + 6);
			}

			patterns.SaveNewDressPanel = Popup("SaveNewDressPanel", ui, patterns, silo.SaveAsNewDressForSaveButton, null);
			// On AddNewDressPanel, yes saves and then calls AddNewSilo, while no only calls
			// AddNewSilo.
			patterns.AddNewDressPanel = Popup("AddNewDressPanel", ui, patterns, () => { silo.SaveAsNewDressForAddButton(); patterns.AddNewSilo(); }, patterns.AddNewSilo);
			patterns.DeleteDressPanel = Popup("DeleteDressPanel", ui, patterns, silo.DeleteDress, null);
			// On the back popup, yes saves and no runs BackButtonClick.
			patterns.BackButtonSavePanel = Popup("BackButtonSavePanel", ui, patterns, silo.SaveAsNewDressForSaveButton, silo.BackButtonClick);
		}

		/// <summary>
		/// A colour, fabric or embellishment button named as in Fabrics.xml, with its selection mark,
		/// its lock and its marker image.
		/// </summary>
		static void Swatch(string name, Transform panel, UnityEngine.Events.UnityAction onClick, int index)
		{
			// The buttons stack 80 px apart, with index 1 at y = 520.
			Button b = Build.Button(name, panel, onClick, 0, 600 - 80 * index);
			// Selected and Image start inactive, while Lock starts active.
			Build.Image("Selected", b.transform).gameObject.SetActive(false);
			Build.Image("Lock", b.transform);
			Build.Image("Image", b.transform).gameObject.SetActive(false);
		}

		/// <summary>
		/// A popup: YesButton closes it and runs yes; NoButton closes it and runs no; CancelButton
		/// closes it.
		/// </summary>
		static GameObject Popup(string name, Transform ui, PatternPanelAnimations patterns, UnityEngine.Events.UnityAction yes, UnityEngine.Events.UnityAction no)
		{
			GameObject popup = Build.Ui(name, ui, 0, 0, false);
			Button yesButton = Build.Button("YesButton", popup.transform, patterns.ClosePopupPanels, -100, 0);
			// Build.Button has already added ClosePopupPanels, so the popup closes before yes
			// runs.
			yesButton.onClick.AddListener(yes);
			// Without a no action there is no NoButton, which leaves an empty space at x = 0
			// between yes and cancel.
			if (no != null)
			{
				Button noButton = Build.Button("NoButton", popup.transform, patterns.ClosePopupPanels, 0, 0);
				noButton.onClick.AddListener(no);
			}
			Build.Button("CancelButton", popup.transform, patterns.ClosePopupPanels, 100, 0);
			return popup;
		}
	}
}
