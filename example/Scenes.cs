// The scenes, built in code with the objects, field values and button wiring that the scripts use.
// A builder is chosen by the scene name's prefix, so every device class works.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		public const string FirstScene = "Start";

		/// <summary>
		/// Sets up the device and loads the first scene, as the player does when it starts.
		/// </summary>
		public static void Start(int width, int height, string dataPath, SystemLanguage language)
		{
			// Engine.Configure is called before any scene is registered or loaded. The builders
			// read the device through Build.Device and Build.CameraSize, so it must be set up
			// before any of them runs.
			Engine.Configure(width, height, dataPath, language);
			// The six names registered here are the only scenes this code can build.
			// BuildDollSelection and BuildCloset are in ScenesCloset.cs, and BuildDesignStudio is
			// in ScenesDesign.cs.
			Engine.RegisterScene(FirstScene, BuildFirst);
			Engine.RegisterScene("SceneSplash", BuildSplash);
			Engine.RegisterScene("SceneHome", BuildHome);
			Engine.RegisterScene("ClosetDollSelectionScene", BuildDollSelection);
			Engine.RegisterScene("ClosetScene", BuildCloset);
			Engine.RegisterScene("DesignStudio", BuildDesignStudio);
			// Loading comes after every registration, so any scene the first scene moves on to
			// already has a builder.
			Engine.LoadFirstScene(FirstScene);
		}

		/// <summary>
		/// SaveXmlAtStart and the objects that live across scenes.
		/// </summary>
		static void BuildFirst(string scene)
		{
			Build.MainCamera();
			// Each object here is built with a null parent, so all of them are root objects rather
			// than children of the camera or of each other.
			Build.Obj("SaveXmlAtStart", null).AddComponent<SaveXmlAtStart>();
			GameObject sound = Build.Obj("SoundManager", null);
			sound.AddComponent<AudioSource>();
			SoundManager manager = sound.AddComponent<SoundManager>();
			// Each clip comes from Build.Clip and is one second of mono audio, 44100 samples at
			// 44100 Hz. Each is named after the field it fills.
			manager.buttonClickSound = Build.Clip("ButtonClick");
			manager.DollSelectionScreen = Build.Clip("DollSelectionScreen");
			manager.DressingRoom = Build.Clip("DressingRoom");
			manager.InsideElevator = Build.Clip("InsideElevator");
			GameObject click = Build.Obj("ButtonClickSound", null);
			click.AddComponent<AudioSource>();
			// ButtonClickSound gets the same AudioClip object as SoundManager.buttonClickSound, so
			// both components refer to one clip.
			click.AddComponent<ButtonClickSound>().buttonClickSound = manager.buttonClickSound;
			Build.Obj("Upsight", null).AddComponent<Upsight>();
			Build.Obj("BackButtonPress", null).AddComponent<BackButtonPress>();
			Build.Obj("SmartIAPListener", null).AddComponent<SmartIAPListener>();
			// The material uses the built-in "Sprites/Default" shader, looked up by name.
			Build.Obj("SpriteHelper", null).AddComponent<SpriteHelper>().materialPrefab = new Material(Shader.Find("Sprites/Default"));
		}

		static void BuildSplash(string scene)
		{
			Build.MainCamera();
			Transform canvas = Build.Canvas("Canvas");
			UI_ShowSplahScreen splash = canvas.gameObject.AddComponent<UI_ShowSplahScreen>();
			// Both panels are full-canvas images at the centre, and both start active because
			// Build.Image leaves objects active. UI_ShowSplahScreen reaches them only through
			// these two fields.
			splash.SplashPanel = Build.Image("SplashPanel", canvas, 0, 0, Build.Blank("Splash")).gameObject;
			splash.LoadingPanel = Build.Image("LoadingPanel", canvas, 0, 0, Build.Blank("Loading")).gameObject;
		}

		/// <summary>
		/// The parental gate: a spelled-out prompt, the typed text, a clear button, digits 0-9 and close.
		/// </summary>
		static AgeRestrictionCheck BuildGate(string name, Transform parent, PurchaseItems store, GameObject shop)
		{
			// The gate panel starts inactive. Its AgeRestrictionPanel field points back at the
			// very object the component lives on.
			GameObject panel = Build.Ui(name, parent, 0, 0, false);
			panel.AddComponent<Image>();
			AgeRestrictionCheck gate = panel.AddComponent<AgeRestrictionCheck>();
			gate.AgeRestrictionPanel = panel;
			gate.NumberText = Build.Text("NumberText", panel.transform, string.Empty, 0, 300);
			gate.getText = Build.Text("TypedText", panel.transform, string.Empty, 0, 200);
			// gate.ClearText is bound as a method group, so the clear button calls it on this gate
			// instance.
			gate.ValueCancelButton = Build.Button("ClearButton", panel.transform, gate.ClearText, 200, 200).gameObject;
			// store and shop may be null; BuildCloset passes null for both.
			gate.getItem = store;
			gate.ShoppingCart = shop;
			for (int i = 0; i <= 9; i++)
			{
				// The copy matters because a for loop shares one variable across all iterations.
				// Without it, every digit button would call printNumbers(10).
				int digit = i;
				// The digits form two rows of five, 100 px apart: x = -200 + 100 * (i % 5) and y =
				// -100 * (i / 5). Digits 0 to 4 sit on y = 0 and 5 to 9 on y = -100. For example,
				// 7 lands at x = -200 + 200 = 0, y = -100.
				Build.Button("Digit" + i, panel.transform, () => gate.printNumbers(digit), -200 + 100 * (i % 5), -100 * (i / 5));
			}
			Build.Button("CloseButton", panel.transform, gate.CloseButton, 300, 400);
			return gate;
		}

		/// <summary>
		/// The top bar of the dressing room and the design studio: its toggle, and the move, home and
		/// sound buttons.
		/// </summary>
		static TopBarButtonScript BuildTopBar(Transform parent)
		{
			// The panel sits 550 px above its parent's centre; its parent is DressChangePanel in
			// the closet and LayoutCanvas in the studio.
			GameObject topButtons = Build.Ui("TopButtonsPanel", parent, 0, 550);
			topButtons.AddComponent<Animator>();
			TopBarButtonScript topBar = topButtons.AddComponent<TopBarButtonScript>();
			// The toggle is a child of TopButtonsPanel, not of TopBar. It is therefore outside the
			// panel that the move, home and sound buttons share.
			Build.Button("ToggleTopBarButton", topButtons.transform, topBar.ToggleTopBar, 300, 0);
			topBar.TopBarPanel = Build.Ui("TopBar", topButtons.transform);
			topBar.TopBarPanel.AddComponent<Animator>();
			topBar.SoundOn = Build.Blank("SoundOn");
			topBar.SoundOff = Build.Blank("SoundOff");
			Build.Button("MoveButton", topBar.TopBarPanel.transform, topBar.MoveTopBar, -300, 0);
			Build.Button("HomeButton", topBar.TopBarPanel.transform, topBar.GoToHome, -200, 0);
			// Build.Button adds its Image before the Button, so GetComponent<Image> returns that
			// image, whose sprite starts as Blank("SoundButton").
			topBar.soundBtn = Build.Button("SoundButton", topBar.TopBarPanel.transform, topBar.SoundToggle, -100, 0).GetComponent<Image>();
			return topBar;
		}

		/// <summary>
		/// The store: nine price labels holding numbers, a buy button for each pack through the gate,
		/// restore and its message.
		/// </summary>
		static PurchaseItems BuildStore(GameObject shop, out Button[] buyButtons)
		{
			PurchaseItems store = shop.AddComponent<PurchaseItems>();
			// packs and prices are parallel arrays: index i's price goes into priceTabs[i].
			// Callers number the packs from 1, so AllCollections at index 8 is pack 9.
			string[] packs = { "Hero", "Style", "Artsy", "FunInSun", "RedCarpetGlam", "RockStar", "SweetHeart", "PlayWithColor", "AllCollections" };
			string[] prices = { "1.99", "1.99", "1.99", "1.99", "1.99", "1.99", "1.99", "0.99", "6.99" };
			store.priceTabs = new Text[packs.Length];
			buyButtons = new Button[packs.Length];
			for (int i = 0; i < packs.Length; i++)
			{
				// The packs stack downward 90 px apart starting at y = 400. The first is at 400
				// and the ninth at 400 - 90 * 8 = -320.
				Transform pack = Build.Ui(packs[i] + "Pack", shop.transform, 0, 400 - 90 * i).transform;
				store.priceTabs[i] = Build.Text("Price", pack, prices[i]);
				// The buy buttons get no listener here. BuildHome and BuildDesignStudio each add
				// two, first the pack number to the gate and then the call that shows it.
				buyButtons[i] = Build.Button("BuyButton", pack, null, 200, 0);
			}
			store.restorePurchaseBtn = Build.Button("RestoreButton", shop.transform, store.RestorePurchase, 0, -450);
			// RestoreSuccessfulPanel is left active by Build.Ui's default, inside the shop panel
			// that its callers build inactive.
			store.RestoreSuccessfulPanel = Build.Ui("RestoreSuccessfulPanel", shop.transform);
			store.confirmationText = Build.Text("ConfirmationText", store.RestoreSuccessfulPanel.transform);
			Build.Button("OkButton", store.RestoreSuccessfulPanel.transform, store.HideRestoreSuccessful, 0, -100);
			return store;
		}

		static void BuildHome(string scene)
		{
			Build.MainCamera();
			Transform canvas = Build.Canvas("Canvas");
			HomeScreenController home = canvas.gameObject.AddComponent<HomeScreenController>();
			// Homepanel holds the main buttons. The other panels below are its siblings under the
			// canvas, and each is built inactive.
			GameObject homePanel = Build.Ui("Homepanel", canvas);
			home.Homepanel = homePanel;
			home.ClosetButton = Build.Button("ClosetButton", homePanel.transform, home.MoveToCloset, -150, 0);
			home.DesignButton = Build.Button("DesignButton", homePanel.transform, home.MoveToDesignStudio, 150, 0);
			Build.Button("EulaButton", homePanel.transform, home.ShowEulaScreen, -200, -500);
			Build.Button("PrivacyButton", homePanel.transform, home.ShowPrivacyScreen, 0, -500);
			Build.Button("HelpButton", homePanel.transform, home.ShowHelp, 200, -500);
			Build.Button("ShopButton", homePanel.transform, home.ShowShoppingCart, 0, 500);

			home.EulaPanel = Build.Ui("EulaPanel", canvas, 0, 0, false);
			// EulaAlignment's Panel points back at the object it is added to.
			home.EulaPanel.AddComponent<EulaAlignment>().Panel = home.EulaPanel;
			Build.Button("CloseButton", home.EulaPanel.transform, home.CloseEulaScreen, 300, 500);
			// These Eula links call the home controller directly. The same-named links on
			// PrivacyPanel, built at the end of this method, go through the gate instead.
			Build.Button("PrivacyStatementLink", home.EulaPanel.transform, home.PrivacyStatementClick, 0, -200);
			Build.Button("AdrLink", home.EulaPanel.transform, home.AdrClick, 0, -300);
			Build.Button("JamsAdrLink", home.EulaPanel.transform, home.JamsAdrClick, 0, -400);

			home.PrivacyPanel = Build.Ui("PrivacyPanel", canvas, 0, 0, false);
			Build.Button("CloseButton", home.PrivacyPanel.transform, home.ClosePrivacyScreen, 300, 500);

			home.HelpPanel = Build.Ui("HelpPanel", canvas, 0, 0, false);
			BuildHelp(home);

			home.QuitPanel = Build.Ui("QuitPanel", canvas, 0, 0, false);
			Build.Button("YesButton", home.QuitPanel.transform, home.Quit, -100, 0);
			Build.Button("NoButton", home.QuitPanel.transform, home.HideQuit, 100, 0);

			home.ShoppingCart = Build.Ui("ShoppingCart", canvas, 0, 0, false);
			Button[] buy;
			PurchaseItems store = BuildStore(home.ShoppingCart, out buy);
			Build.Button("CloseButton", home.ShoppingCart.transform, home.CloseShoppingCart, 300, 550);
			// The restore sprite is a world-space SpriteRenderer inside the UI. Its scale of 100
			// cancels the canvas's 0.01, so its 100-pixel blank at 100 pixels a unit spans 100 *
			// 0.01 = 1 world unit, the same 100 px it would cover as UI.
			GameObject restore = Build.Sprite("btnRestoreDn-ipad", home.ShoppingCart.transform, Build.Blank("btnRestoreDn-ipad"), 0, -550).gameObject;
			restore.transform.localScale = new Vector3(100, 100, 1);
			// This object takes a 3D BoxCollider, unlike the BoxCollider2D that Build.Tappable
			// adds.
			restore.AddComponent<BoxCollider>();
			restore.AddComponent<RestorePurchase>();

			// The gate's name ends with the device, for example "AgeGatePanelHomeIpad" on the
			// iPad; on other devices the enum name is used.
			AgeRestrictionCheck gate = BuildGate("AgeGatePanelHome" + Build.Device, canvas, store, home.ShoppingCart);
			home.AgeGatePanel = gate.gameObject;
			for (int i = 0; i < buy.Length; i++)
			{
				int pack = i + 1;
				// Listeners run in the order they were added, so the gate receives the pack
				// number, 1 to 9, before ShowAgeRestrictionPanel runs.
				buy[i].onClick.AddListener(() => gate.getStoreValue(pack));
				buy[i].onClick.AddListener(home.ShowAgeRestrictionPanel);
			}
			string[] links = { "PrivacyStatementLink", "AdrLink", "JamsAdrLink" };
			for (int i = 0; i < links.Length; i++)
			{
				// The three privacy links pass codes 10, 11 and 12, which follow the nine pack
				// numbers; the closet's InfoButton uses 13.
				int action = 10 + i;
				// These links sit at y = -200, -300 and -400, the same places as the Eula panel's
				// links of the same names.
				Button link = Build.Button(links[i], home.PrivacyPanel.transform, () => gate.getStoreValue(action), 0, -200 - 100 * i);
				link.onClick.AddListener(home.ShowAgeRestrictionPanel);
			}
		}

		/// <summary>
		/// The help view: the animated page with its title, caption and page buttons, and the
		/// world-space controls over it.
		/// </summary>
		static void BuildHelp(HomeScreenController home)
		{
			Transform panel = home.HelpPanel.transform;
			HelpScreenSpriteHelper help = home.HelpPanel.AddComponent<HelpScreenSpriteHelper>();
			help.videoScreen = Build.Image("VideoScreen", panel, 0, 100);
			help.Title = Build.Image("Title", panel, 0, 450);
			help.infoText = Build.Text("InfoText", panel, string.Empty, 0, -300);
			// Build.Blank caches by name and size, so the UI helper and SetSelectedButton below
			// receive the very same two 20 by 20 sprite objects.
			help.SelectedSprite = Build.Blank("PageSelected", 20, 20);
			help.DeselectedSprite = Build.Blank("PageDeselected", 20, 20);
			help.TitleSprites = new Sprite[5];
			help.buttons = new Image[5];
			// Pages are numbered 1 to 5 for LoadScreens, while the arrays are 0-based, hence i -
			// 1. The page buttons run from x = -200 to 200.
			for (int i = 1; i <= 5; i++)
			{
				int page = i;
				help.TitleSprites[i - 1] = Build.Blank("HelpTitle" + i);
				help.buttons[i - 1] = Build.Button("pageIn" + i, panel, () => help.LoadScreens(page), -200 + 100 * (i - 1), -400).GetComponent<Image>();
			}
			Build.Button("NextButton", panel, help.NextScreen, 300, -500);
			Build.Button("PreviousButton", panel, help.PreviousScreen, -300, -500);
			Build.Button("CloseButton", panel, home.HideHelp, 300, 550);

			// The board has the same 100 scale as the restore sprite, so its 600 by 300 blank
			// spans 6 by 3 world units, and its children's local units are world units.
			SpriteRenderer board = Build.Sprite("HelpControls", panel, Build.Blank("HelpControls", 600, 300), 0, -500, -1);
			board.transform.localScale = new Vector3(100, 100, 1);
			SetSelectedButton selected = board.gameObject.AddComponent<SetSelectedButton>();
			selected.SelectedSprite = help.SelectedSprite;
			selected.DeselectedSprite = help.DeselectedSprite;
			// Both helpers hold the same TitleSprites array instance, so a change to one element
			// is seen by both.
			selected.TitleSprites = help.TitleSprites;
			selected.Title = Build.Sprite("Title", board.transform, null, 0, 1);
			// The TextMesh goes on the object that Build.Add has already given the MeshRenderer.
			TextMesh caption = Build.Add<MeshRenderer>("Caption", board.transform, 0, -1).gameObject.AddComponent<TextMesh>();
			caption.gameObject.AddComponent<SetSortingLayerForText>();
			selected.infoText = caption;
			selected.buttons = new SpriteRenderer[5];
			for (int i = 1; i <= 5; i++)
			{
				// The page dots sit at x = i - 3, that is -2 to 2 for pages 1 to 5. Tappable
				// fitted each collider to its 50-pixel blank, 0.5 units. Setting the 20-pixel
				// DeselectedSprite afterwards does not resize the collider, so the tap area stays
				// larger than the dot.
				SpriteRenderer r = Build.Tappable("pagein" + i, board.transform, i - 3, 0, -1, 50, 50).GetComponent<SpriteRenderer>();
				r.sprite = help.DeselectedSprite;
				r.gameObject.AddComponent<HelpDirectSelect>();
				selected.buttons[i - 1] = r;
			}
			// Next and previous sit at x = 2.5 and -2.5, one unit below the dots.
			Build.Tappable("HelpNext", board.transform, 2.5f, -1, -1, 50, 50).AddComponent<HelpNextButton>();
			Build.Tappable("HelpPrevious", board.transform, -2.5f, -1, -1, 50, 50).AddComponent<HelpPreviousButton>();
			// The close control is a child of the help panel, not of the board, so it needs its
			// own scale of 100. Its position (300, 450) is in panel pixels, and its z of -2 puts
			// it in front of the board at -1.
			GameObject close = Build.Tappable("HelpClose", panel, 300, 450, -2, 50, 50);
			close.transform.localScale = new Vector3(100, 100, 1);
			close.AddComponent<HelpCloseButton>();
		}
	}
}
