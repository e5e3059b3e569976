/*
 * Keeps one global stack of open screens and, on the Escape key (the Android back button), pops
 * the top entry and closes or leaves that screen. Screens register with AddToStack, which moves an
 * entry that is already present to the top, so no type appears twice. RemoveFromStack drops an
 * entry from anywhere in the stack. Update dispatches on the popped type: most cases find a scene
 * object by name or path and call its close method, and only when the loaded scene is the one that
 * holds it. The object survives scene loads and is reached through the static Instance set in
 * Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class BackButtonPress : MonoBehaviour {

	/// <summary>
	/// Set by whichever instance ran Awake last; nothing here stops a second copy from replacing
	/// it.
	/// </summary>
	public static BackButtonPress Instance;
	/// <summary>
	/// A non-generic stack of boxed ScreenTypes values, so every read casts back to ScreenTypes.
	/// </summary>
	Stack ScreenStack = new Stack();


	void Awake()
	{
		Instance = this;
	}

	void Start () {
		DontDestroyOnLoad (gameObject);
		
	}

	public void RemoveFromStack(ScreenTypes t)
	{


		// An absent type leaves the stack as it is, so a repeated call does nothing.
		if(ScreenStack.Contains(t))
		{
			// ToArray lists the top first. With top-first A, B, C and t = B, the list becomes A,
			// C; then C and A are pushed, so A is on top again and the order is kept.
			object[] arr = ScreenStack.ToArray();

			List<ScreenTypes> getList = new List<ScreenTypes>();

			for(int i =0 ; i < arr.Length ; i++)
			{

				// Drops every copy of t, not only the first.
				if(t != (ScreenTypes)(arr[i]))
				{
					getList.Add((ScreenTypes)(arr[i]));
				}
			}
			ScreenStack = new Stack();

			for(int i = getList.Count-1 ; i >=0 ; i--)
			{
				ScreenStack.Push(getList[i]);
			}


		}



	}

	public void AddToStack(ScreenTypes types)
	{

		if(ScreenStack.Contains(types))
		{
			object[] arr = ScreenStack.ToArray();
			
			List<ScreenTypes> getList = new List<ScreenTypes>();
			
			for(int i =0 ; i < arr.Length ; i++)
			{
				if(types != (ScreenTypes)(arr[i]))
				{
					getList.Add((ScreenTypes)(arr[i]));
				}
			}


			// types is put first in the list, which is pushed from its end, so types becomes the new
			// top and the others keep their order.
			getList.Insert(0, types);
			ScreenStack = new Stack();
			for(int i = getList.Count-1 ; i >= 0 ; i--)
			{
				ScreenStack.Push(getList[i]);
			}
		}
		else
		{
			// A type not yet present simply goes on top.
			ScreenStack.Push(types);
		}
	}

	private ScreenTypes GetFromStack() {
		
		// None comes back only when the stack is empty, and no case in Update handles it, so
		// Escape then does nothing.
		ScreenTypes type = ScreenTypes.None;
		
		if (ScreenStack.Count > 0) {
			type = (ScreenTypes)ScreenStack.Pop ();
		}
		return type ;
	}

	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape))
		{

			// The entry is popped before it is handled. A type with no case below, or a close that
			// finds no object, still loses its place.
			ScreenTypes type = GetFromStack();
			switch (type)
			{		
				case ScreenTypes.AgeRestriction: 
				{
					HideAgeRestrictionPanel();
				}
				break;
				case ScreenTypes.Closet:
				// Leaving these screens loads the home scene; the popped entry is not pushed back.
				UnityEngine.SceneManagement.SceneManager.LoadScene(Helper.HomeScene);
				break;
				case ScreenTypes.DesignStudio:
				UnityEngine.SceneManagement.SceneManager.LoadScene(Helper.HomeScene);
				break;
				case ScreenTypes.DollSelection:
				UnityEngine.SceneManagement.SceneManager.LoadScene(Helper.HomeScene);
				break;
				case ScreenTypes.Eula:
				HideEulaScreen();
				break;
				case ScreenTypes.HelpScreen:
				HideHelpScreen();
				break;
				case ScreenTypes.HomeScreen:
				// Escape on the home screen opens the quit prompt instead of closing anything.
				// HomeScreen has been popped here, so it must be added again for the next press to
				// do the same.
				ActivateQuitScreen();
				break;
				case ScreenTypes.Privacy:
				HidePrivacyPanel();
				break;
				case ScreenTypes.Quit:
				HideQuitScreen();
				break;
				case ScreenTypes.ScreenShot:
				HideScreenShot();
				break;
				case ScreenTypes.Shopping:
				HideShoppingPanel();
				break;
				case ScreenTypes.DesignBoard:
				CloseDesignBoard();
				break;
				case ScreenTypes.DesignBoardPopups:
				CloseDesignBoardPopups();
				break;
			}
		}

			




			
		
		
	}

	private void CloseDesignBoard()
	{

		// GameObject.Find only returns active objects, so this lookup works only while the board
		// grid is active.
		GameObject obj = GameObject.Find ("BoardGrid");
		LoadSelectedDressToSilo loadBoardDressPanelScript = obj.transform.GetComponent<LoadSelectedDressToSilo> ();
		loadBoardDressPanelScript.OnBackButtonPress ();

	}

	private void CloseDesignBoardPopups()
	{
		
		GameObject obj = GameObject.Find ("UICanvas");
		PatternPanelAnimations patternPanelController = obj.transform.GetComponent<PatternPanelAnimations> ();
		patternPanelController.ClosePopupPanels ();

	}

	private void HideEulaScreen()
	{
		
		// The scene check keeps the lookup from running in scenes that have no home canvas.
		if (Application.loadedLevelName.Equals(Helper.HomeScene)) 
		{
			
			GameObject obj = GameObject.Find ("Canvas");
			HomeScreenController homeScreenControllerScript = obj.transform.GetComponent<HomeScreenController> ();
			homeScreenControllerScript.CloseEulaScreen ();
		}
		
		
	}

	private void HideHelpScreen()
	{
		
		if (Application.loadedLevelName.Equals(Helper.HomeScene)) 
		{
			
			GameObject obj = GameObject.Find ("Canvas");
			HomeScreenController homeScreenControllerScript = obj.transform.GetComponent<HomeScreenController> ();
			homeScreenControllerScript.HideHelp ();
		}
	}

	private void HidePrivacyPanel()
	{
		
		if (Application.loadedLevelName.Equals(Helper.HomeScene)) 
		{
			
			GameObject obj = GameObject.Find ("Canvas");
			HomeScreenController homeScreenControllerScript = obj.transform.GetComponent<HomeScreenController> ();
			homeScreenControllerScript.ClosePrivacyScreen ();
		}
		
	}

	private void HideScreenShot()
	{
		
		// Calls the screenshot's own mouse-down handler to close it, the same method a click on it
		// runs.
		if (Application.loadedLevelName.Equals(Helper.DressingRoomScene)) 
		{
			
			GameObject obj = GameObject.Find ("/Camera/ScreenShotBg");
			ScreenShotScript screenShotScript = obj.transform.GetComponent<ScreenShotScript> ();
			screenShotScript.OnMouseDown();
			
		}
		
		
		
	}

	private void HideShoppingPanel()
	{
		
		// The shopping cart exists in two scenes, each with its own controller and close method.
		if (Application.loadedLevelName.Equals(Helper.DesignStudioScene)) 
		{
			
			GameObject obj = GameObject.Find ("BoardGrid");
			LoadSelectedDressToSilo loadBoardDressPanelScript = obj.transform.GetComponent<LoadSelectedDressToSilo> ();
			loadBoardDressPanelScript.CloseShoppingCart ();
			
		} else if (Application.loadedLevelName.Equals(Helper.HomeScene)) 
		{
			GameObject obj = GameObject.Find ("Canvas");
			HomeScreenController homeScreenControllerScript = obj.transform.GetComponent<HomeScreenController> ();
			homeScreenControllerScript.CloseShoppingCart ();
			
		}
		
	}

	private void HideAgeRestrictionPanel()
	{
		// The panel path depends on both the scene and Helper.Device, because each resolution has
		// its own copy of the age gate.
		if (Application.loadedLevelName.Equals(Helper.DesignStudioScene)) 
		{
			GameObject obj = null;
			if(Helper.Device == DeviceResolutionTypes.HD)
			{
				obj = GameObject.Find ("/Canvas/AgeGatePanelDesignHD");
			}else if(Helper.Device == DeviceResolutionTypes.HDPlus)
			{
				obj = GameObject.Find ("/Canvas/AgeGatePanelDesignHDPlus");
			}else if(Helper.Device == DeviceResolutionTypes.IPad)
			{
				obj = GameObject.Find ("/Canvas/AgeGatePanelDesignIpad");
			}else if(Helper.Device == DeviceResolutionTypes.NHD)
			{
				obj = GameObject.Find ("/Canvas/AgeGatePanelDesignNHD");
			}else if(Helper.Device == DeviceResolutionTypes.Tabs)
			{
				obj = GameObject.Find ("/Canvas/AgeGatePanelDesignTabs");
			}
			
			// obj stays null for a device type with no branch, or when Find gets nothing because
			// the panel is inactive; then nothing is closed.
			if(obj != null)
			{
				AgeRestrictionCheck ageRestrictionManager = obj.transform. GetComponent<AgeRestrictionCheck> ();
				// AddToStack keeps at most one AgeRestriction entry, and it was just popped, so
				// the RemoveFromStack inside CloseButton finds nothing to remove.
				ageRestrictionManager.CloseButton ();
			}
			
			
		} else if (Application.loadedLevelName.Equals(Helper.HomeScene)) 
		{
			
			GameObject obj = null;
			if(Helper.Device == DeviceResolutionTypes.HD)
			{
				obj = GameObject.Find ("/Canvas/AgeGatePanelHomeHD");
			}else if(Helper.Device == DeviceResolutionTypes.HDPlus)
			{
				obj = GameObject.Find ("/Canvas/AgeGatePanelHomeHDPlus");
			}else if(Helper.Device == DeviceResolutionTypes.IPad)
			{
				obj = GameObject.Find ("/Canvas/AgeGatePanelHomeIpad");
			}else if(Helper.Device == DeviceResolutionTypes.NHD)
			{
				obj = GameObject.Find ("/Canvas/AgeGatePanelHomeNHD");
			}else if(Helper.Device == DeviceResolutionTypes.Tabs)
			{
				obj = GameObject.Find ("/Canvas/AgeGatePanelHomeTabs");
			}
			
			if(obj != null)
			{
				AgeRestrictionCheck ageRestrictionManager = obj.transform.GetComponent<AgeRestrictionCheck> ();
				ageRestrictionManager.CloseButton ();
			}
			
		} else if (Application.loadedLevelName.Equals(Helper.DressingRoomScene)) 
		{
			
			GameObject obj = null;
			if(Helper.Device == DeviceResolutionTypes.HD)
			{
				// The dressing room panels sit under the closet's top button panel rather than the
				// root canvas.
				obj = GameObject.Find ("/UICanvas/DressChangePanel/TopButtonsPanel/AgeGatePanelClosetHD");
			}else if(Helper.Device == DeviceResolutionTypes.HDPlus)
			{
				obj = GameObject.Find ("/UICanvas/DressChangePanel/TopButtonsPanel/AgeGatePanelHomeHDPlus");
			}else if(Helper.Device == DeviceResolutionTypes.IPad)
			{
				obj = GameObject.Find ("/UICanvas/DressChangePanel/TopButtonsPanel/AgeGatePanelHomeIpad");
			}else if(Helper.Device == DeviceResolutionTypes.NHD)
			{
				obj = GameObject.Find ("/UICanvas/DressChangePanel/TopButtonsPanel/AgeGatePanelHomeNHD");
			}else if(Helper.Device == DeviceResolutionTypes.Tabs)
			{
				obj = GameObject.Find ("/UICanvas/DressChangePanel/TopButtonsPanel/AgeGatePanelHomeTabs");
			}
			
			if(obj != null)
			{
				AgeRestrictionCheck ageRestrictionManager = obj.transform.GetComponent<AgeRestrictionCheck> ();
				ageRestrictionManager.CloseButton ();
			}
			
		}
	}

	private void ActivateQuitScreen()
	{
		
		
		if (Application.loadedLevelName.Equals(Helper.HomeScene)) 
		{
			
			GameObject obj = GameObject.Find ("Canvas");
			HomeScreenController homeScreenControllerScript = obj.transform.GetComponent<HomeScreenController> ();
			homeScreenControllerScript.ShowQuit ();
		}
		
	}

	private void HideQuitScreen()
	{
		
		if (Application.loadedLevelName.Equals(Helper.HomeScene)) 
		{
			
			GameObject obj = GameObject.Find ("Canvas");
			HomeScreenController homeScreenControllerScript = obj.transform.GetComponent<HomeScreenController> ();
			homeScreenControllerScript.HideQuit ();
		}
		
	}

	
}
