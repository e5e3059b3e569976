// The doll selection and the dressing room.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		static void BuildDollSelection(string scene)
		{
			Build.MainCamera();
			Transform canvas = Build.Canvas("Canvas");
			// The loading image is built active and then switched off; the manager keeps it
			// through LoadingPanel.
			GameObject loading = Build.Image("LoadingPanel", canvas, 0, 0, Build.Blank("Loading")).gameObject;
			loading.SetActive(false);
			// Dolls is a root object outside the canvas, so the doll positions below are in world
			// units.
			DollSelectionManager manager = Build.Obj("Dolls", null).AddComponent<DollSelectionManager>();
			manager.LoadingPanel = loading;
			for (int i = 0; i < 6; i++)
			{
				// The six dolls form a 3 by 2 grid. x = -2.4 + 2.4 * (i % 3) gives -2.4, 0 or 2.4,
				// and the first three sit at y = 2.5, the rest at -2.5; for example, Doll4 is at
				// (0, -2.5). Each 150 by 400 blank is 1.5 by 4 units, with a collider fitted to
				// it.
				GameObject doll = Build.Tappable("Doll" + i, manager.transform, -2.4f + 2.4f * (i % 3), i < 3 ? 2.5f : -2.5f, 0, 150, 400);
				// The shadow sits 2 units down, at the bottom edge of the 4-unit-tall doll. Its z
				// of 0.1 puts it farther from the camera at z = -10.
				Build.Sprite("Shadow", doll.transform, Build.Blank("DollShadow", 150, 40), 0, -2, 0.1f);
				doll.AddComponent<SelectDoll>();
			}
		}

		/// <summary>
		/// A swipe slot: a collider across the doll with the left and right previews as children.
		/// </summary>
		static GameObject Slot<T>(string name, Transform parent, float y, bool spritePreviews) where T : Component
		{
			GameObject slot = Build.Obj(name, parent, 0, y);
			// The collider is 5 by 1 units, centred on the slot. Its half-width is 2.5, so the
			// previews at x = -3 and 3 sit just outside it.
			slot.AddComponent<BoxCollider2D>().size = new Vector2(5f, 1f);
			GameObject left = Build.Obj("LeftDress", slot.transform, -3f, 0);
			GameObject right = Build.Obj("RightDress", slot.transform, 3f, 0);
			// In BuildCloset only the head slot asks for sprite previews; the other slots get bare
			// preview objects.
			if (spritePreviews)
			{
				left.AddComponent<SpriteRenderer>();
				right.AddComponent<SpriteRenderer>();
			}
			// The swipe component is added last. AddComponent runs its Awake at once, and by then
			// LeftDress and RightDress already exist as children.
			slot.AddComponent<T>();
			return slot;
		}

		static void BuildCloset(string scene)
		{
			// The camera is named "Camera", but Build.MainCamera still gives it the MainCamera tag
			// and the device's orthographic size.
			Camera cam = Build.MainCamera("Camera");
			// RenderCamera is a plain Camera at the main camera's position. It has no tag and no
			// orthographic size set here.
			Camera renderCam = Build.Add<Camera>("RenderCamera", null, 0, 0, -10);
			// The screenshot background is a child of the camera at local z 9, which is world z -1
			// while the camera sits at -10.
			GameObject shot = Build.Sprite("ScreenShotBg", cam.transform, null, 0, 0, 9).gameObject;
			// The collider matches the camera's view: its height is 2 * orthographicSize and its
			// width follows the screen's aspect. For example, with a size of 6.4 on a 720 by 1280
			// screen it is 12.8 tall and 12.8 * 720 / 1280 = 7.2 wide.
			shot.AddComponent<BoxCollider2D>().size = new Vector2(2 * cam.orthographicSize * Screen.width / Screen.height, 2 * cam.orthographicSize);
			ScreenShotScript shotScript = shot.AddComponent<ScreenShotScript>();
			// The object is switched off only after ScreenShotScript is added, so that script's
			// Awake has already run.
			shot.SetActive(false);

			// The slots come first, so their Start runs before DollManager hands them their items.
			GameObject swipers = Build.Obj("Swipers", null);
			Slot<SwipeForHeadChange>("HeadSwiper", swipers.transform, 5f, true);
			Slot<SwipeForAccessoriesChange>("AccessoriesSwiper", swipers.transform, 3.8f, false);
			Slot<SwipeForNecklaceChange>("NecklaceSwiper", swipers.transform, 2.6f, false);
			Slot<SwipeForTopChange>("TopSwiper", swipers.transform, 1f, false);
			Transform allBottomSwiper = Slot<SwipeForAllBottomsChange>("AllBottomSwiper", swipers.transform, -1.5f, false).transform;
			// Both bottom slots sit at y = -1.5, one over the other. Their transforms are kept
			// here and handed to DollManager below.
			Transform pantBottomSwiper = Slot<SwipeForPantBottomsChange>("PantBottomSwiper", swipers.transform, -1.5f, false).transform;
			Slot<SwipeForShoeChange>("ShoeSwiper", swipers.transform, -4.5f, false);
			DollManager doll = Build.Obj("Doll", null).AddComponent<DollManager>();
			doll.BodyRenderer = Build.Sprite("Body", doll.transform, null);
			// The anchors, from top to bottom, sit at y = 4.5 for the head, 3 for the necklace,
			// 2.5 for accessories, 1.5 for the top, -1 and -1.5 for the two bottoms, and -5 for
			// shoes.
			doll.HeadRenderer = Build.Sprite("Head", doll.transform, null, 0, 4.5f);
			doll.TopTransform = Build.Obj("Top", doll.transform, 0, 1.5f).transform;
			doll.AllBottomTransform = Build.Obj("AllBottom", doll.transform, 0, -1f).transform;
			doll.PantBottomTransform = Build.Obj("PantBottom", doll.transform, 0, -1.5f).transform;
			doll.NecklaceTransform = Build.Obj("Necklace", doll.transform, 0, 3f).transform;
			doll.ShoeTransform = Build.Obj("Shoe", doll.transform, 0, -5f).transform;
			doll.AccessoriesTransform = Build.Obj("Accessories", doll.transform, 0, 2.5f).transform;

			doll.AllBottomSwiper = allBottomSwiper;
			doll.PantBottomSwiper = pantBottomSwiper;
			Build.Obj("SwipeDetect", null).AddComponent<SwipeDetectHorizontal>();

			Transform ui = Build.Canvas("UICanvas");
			ClosetButtonsAnimationScript buttons = ui.gameObject.AddComponent<ClosetButtonsAnimationScript>();
			GameObject panel = Build.Image("DressChangePanel", ui, 0, 0, Build.Blank("DressChangePanel")).gameObject;
			panel.AddComponent<GraphicIgnoreRaycast>();
			panel.AddComponent<CheckDressChangePanel>();

			TopBarButtonScript topBar = BuildTopBar(panel.transform);
			topBar.AllButtonChangePanel = panel;
			// HD gets its own closet gate name; other devices reuse the home name with the device,
			// for example "AgeGatePanelHomeNHD". The gate is parented to TopButtonsPanel, and it
			// has no store or shop.
			AgeRestrictionCheck gate = BuildGate(Helper.Device == DeviceResolutionTypes.HD ? "AgeGatePanelClosetHD" : "AgeGatePanelHome" + Build.Device, topBar.transform, null, null);
			topBar.AgeGatePanel = gate.gameObject;
			// The info button follows the same listener order as the store's buy buttons: code 13
			// reaches the gate before ShowAgeGatePanel runs.
			Button info = Build.Button("InfoButton", topBar.TopBarPanel.transform, () => gate.getStoreValue(13), 0, 0);
			info.onClick.AddListener(topBar.ShowAgeGatePanel);

			GameObject buttonsPanel = Build.Ui("ButtonsPanel", panel.transform, 0, -500);
			buttonsPanel.AddComponent<Animator>();
			// The Animator is reached through GetComponent because Build.Ui returns only the
			// GameObject.
			buttons.ButtonsPanelAnimator = buttonsPanel.GetComponent<Animator>();
			buttons.ButtonsPanel = buttonsPanel;
			Build.Button("DressTypeButton", buttonsPanel.transform, buttons.OpenDressTypeSelectionPanel, -200, 0);
			// The colour button gets no listener at first. Its listener is added below, once the
			// slider its closure needs exists.
			GameObject colorButton = Build.Button("ColorPickerButton", panel.transform, null, 300, 0).gameObject;
			buttons.ColorPickerButton = colorButton;
			// The picker is a child of the colour button and starts inactive.
			GameObject picker = Build.Ui("ColorPicker", colorButton.transform, 0, 0, false);
			picker.AddComponent<Animator>();
			buttons.ColorPickerPanelAnimator = picker.GetComponent<Animator>();
			Slider slider = Build.Ui("ColorSlider", picker.transform).AddComponent<Slider>();
			Build.Image("Background", slider.transform, 0, 0, Build.Blank("ColorSliderBackground", 20, 256));
			// The slider's value v is ignored; the handler is given the whole Slider.
			slider.onValueChanged.AddListener(v => buttons.ChangeSliderValue(slider));
			colorButton.GetComponent<Button>().onClick.AddListener(() => buttons.ShowColorSelection(slider));
			buttons.ColorPickerOpenBtn = Build.Button("ColorPickerOpenBtn", panel.transform, buttons.ToggleButtonsPanel, 300, -450).gameObject;
			// The open and close buttons share the spot (300, -450). The close button starts
			// inactive, so only the open button shows at first.
			buttons.ColorPickerCloseBtn = Build.Button("ColorPickerCloseBtn", panel.transform, buttons.ToggleDressTypeSelectionPanel, 300, -450).gameObject;
			buttons.ColorPickerCloseBtn.SetActive(false);

			GameObject types = Build.Ui("DressTypeSelectionPanel", panel.transform, 0, -300);
			types.AddComponent<Animator>();
			buttons.DressSelectionAnimator = types.GetComponent<Animator>();
			Build.Button("DressTab", types.transform, buttons.ActiveDressButtons, -100, 100);
			Build.Button("AccessoriesTab", types.transform, buttons.ActiveAccessories, 100, 100);
			Build.Button("CloseButton", types.transform, buttons.CloseDressTypeSelectionPanel, 300, 100);
			buttons.DressButtonPanel = Build.Ui("DressButtonPanel", types.transform);
			buttons.AccessoriesPanel = Build.Ui("AccessoriesPanel", types.transform, 0, 0, false);
			DressTypes[] dressButtons = { DressTypes.Head, DressTypes.LongTop, DressTypes.ShortTop, DressTypes.LongBottom, DressTypes.ShortBottom, DressTypes.Shoes };
			for (int i = 0; i < dressButtons.Length; i++)
			{
				int type = (int)dressButtons[i];
				// Each button passes its DressTypes value as an int, and the buttons run from x =
				// -250 to 250; for example, Shoes at index 5 sits at 250.
				Build.Button(dressButtons[i] + "Button", buttons.DressButtonPanel.transform, () => buttons.OpenScrollForSelection(type), -250 + 100 * i, 0);
			}
			Build.Button("NecklacesButton", buttons.AccessoriesPanel.transform, () => buttons.OpenScrollForSelection((int)DressTypes.Necklaces), -50, 0);
			Build.Button("AccessoriesButton", buttons.AccessoriesPanel.transform, () => buttons.OpenScrollForSelection((int)DressTypes.Accessories), 50, 0);

			buttons.ItemSelectionPanel = Build.Ui("ItemSelectionPanel", panel.transform, 0, -500, false);
			GameObject view = Build.Ui("ScrollView", buttons.ItemSelectionPanel.transform);
			buttons.ItemsScrollPanel = view;
			ScrollRect scroll = view.AddComponent<ScrollRect>();
			scroll.content = (RectTransform)Build.Ui("Content", view.transform).transform;
			Build.Button("CloseButton", buttons.ItemSelectionPanel.transform, buttons.CloseScrollForSelection, 300, 100);

			// The item template is built with no parent and becomes the snap's prefab. Highlight
			// is its only child.
			GameObject item = Build.Image("Item", null, 0, 0, null).gameObject;
			Build.Image("Highlight", item.transform);
			HorizontalScrollSnap snap = Build.Ui("ScrollSnap", ui).AddComponent<HorizontalScrollSnap>();
			snap.scrollpanel = scroll.content;
			snap.scrollRect = scroll;
			snap.itemPrefab = Engine.MakePrefab(item);
			snap.centerObjToSnapTo = (RectTransform)Build.Ui("CenterMarker", view.transform).transform;
			// The pool sits under the UI canvas and starts inactive.
			snap.poolParent = Build.Ui("Pool", ui, 0, 0, false).transform;
			// The snap is updated on every change of the scroll position.
			scroll.onValueChanged.AddListener(v => snap.UpdateNow());
			// StartDrag and EndDrag are registered with Session under the ScrollView object, in
			// that order.
			Session.ScrollHandlers[view] = new System.Action[] { snap.StartDrag, snap.EndDrag };

			CaptureImage capture = Build.Obj("CaptureImage", null).AddComponent<CaptureImage>();
			capture.renderCam = renderCam;
			capture.ScreenShotBg = shot.transform;
			// These chained assignments give CaptureImage and ScreenShotScript the same canvas,
			// swipers and doll objects.
			capture.Canvas = shotScript.Canvas = ui.gameObject;
			capture.Swipers = shotScript.Swipers = swipers;
			capture.Doll = shotScript.Doll = doll.gameObject;
			// ColorSlider receives the picker panel, not the Slider inside it.
			capture.ColorSlider = picker;
			capture.layerObj = doll.gameObject;

			Transform photo = Build.Canvas("Canvas");
			Build.Button("PhotoButton", photo, capture.CaptureScreen, -300, 550);
			// The overlay is a root object whose blank is Screen.width by Screen.height pixels,
			// that is, a hundredth of that in world units. Its z of -2 puts it in front of the
			// doll.
			GameObject overlay = Build.Tappable("ScreenshotOverlay", null, 0, 0, -2, Screen.width, Screen.height);
			overlay.SetActive(false);
			overlay.AddComponent<CloseScreeshot>();
			Button screenshot = Build.Button("ScreenshotButton", photo, buttons.TakeScreenshot, -200, 550);
			// This listener is added after TakeScreenshot, so the overlay is shown only once
			// TakeScreenshot has returned.
			screenshot.onClick.AddListener(() => overlay.SetActive(true));
		}
	}
}
