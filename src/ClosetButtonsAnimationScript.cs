using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ClosetButtonsAnimationScript : MonoBehaviour 
{ 

	public static ClosetButtonsAnimationScript Instance;

	public Animator ColorPickerPanelAnimator; 										//!<The Animator for color picker
	public Animator ButtonsPanelAnimator;											//!<The Animator for buttons panel
	public Animator DressSelectionAnimator;											//!<The Animator for dress selection

	/// <summary>
	/// Set by each public call and cleared when its coroutine ends.
	/// </summary>
	public bool animationRunning;													//!<Boolean used for stopping multiple instances of a coroutine

	private float startTime;																							

	public GameObject ButtonsPanel;													//!<Reference to buttons panel
	public GameObject ColorPickerCloseBtn;											//!<Button for closing color picker
	public GameObject ColorPickerOpenBtn;											//!<Button for opening color picker
	public GameObject ItemSelectionPanel;											//!<Reference to item selection panel 
	public GameObject ItemsScrollPanel;												//!<Horizontal Scrollview
	public GameObject ColorPickerButton;											//!<Reference to color picker button
	public GameObject DressButtonPanel;												//!<Reference to dress button panel 
	public GameObject AccessoriesPanel;												//!<Reference to accessories panel
	public bool itemsAdded;															//!<Bool for determining when to check the alternate pieces based on selected item 

    void OnDestroy()
    {
        ColorPickerPanelAnimator = null;
        ButtonsPanel = null;
        ItemSelectionPanel = null;
        DressButtonPanel = null;

        ButtonsPanelAnimator = null;
        ColorPickerCloseBtn = null;
        ItemsScrollPanel = null;
        AccessoriesPanel = null;
        DressSelectionAnimator = null;
        ColorPickerOpenBtn = null;
        ColorPickerButton = null;
        Instance = null;
    }
	void Awake()																							//!< Setting the static instance to this Script
	{
		Instance = this;
	}

	public void ToggleButtonsPanel()																		//!<Method called by buttons to toggle buttons panel
	{
		ButtonClickSound.instance.playButtonClickSound();
		animationRunning = true;

		StartCoroutine(ToggleButtonsPanelEnumerator());	
	}
	public void ToggleDressTypeSelectionPanel()																//!<Method called by button for opening/closing dress selection and toggling colorpicker
	{
		ButtonClickSound.instance.playButtonClickSound();
		animationRunning = true;

		StartCoroutine(ToggleDressTypeSelectionPanelEnumerator());	
	}

	public void OpenDressTypeSelectionPanel()																//!<Method called by button for opening dresstypeselection panel
	{
        Upsight.instance.ButtonClickEvents("ClosetScene", "DressScolls");
		ButtonClickSound.instance.playButtonClickSound();
		animationRunning = true;

		StartCoroutine(OpenDressTypeSelection());	
	}

	public void CloseDressTypeSelectionPanel()																//!<Method called by button for closing dresstypeselection panel
	{
        Upsight.instance.ButtonClickEvents("DressScolls", "ClosetScene");
		ButtonClickSound.instance.playButtonClickSound();
		animationRunning = true;

		StartCoroutine(CloseDressTypeSelection());	
	}

	public void OpenScrollForSelection(int type)															//!<Method for opening item selection panel based on a type
	{
		ButtonClickSound.instance.playButtonClickSound();
		animationRunning = true;
		StartCoroutine(OpenScrollForSelectionEnumerator(type));	
	}

	public void CloseScrollForSelection()																	//!<Method for closing item selection panel 
	{
		ButtonClickSound.instance.playButtonClickSound();
		animationRunning = true;
		StartCoroutine(CloseScrollForSelectionEnumerator());	
	}

	/// <summary>
	/// Shows the colour picker and starts a four second timer that closes it.
	/// </summary>
	public void ShowColorSelection(Slider slider)															//!<Method for showing color picker when open
	{
		ButtonClickSound.instance.playButtonClickSound();
		ColorPickerButton.transform.GetChild(0).gameObject.SetActive(true);
		startTime = Time.time;
		slider.value = 0;
		// A doll change made while the picker was closed must not close it at once.
		DollManager.Instance.CloseColorPanel = false;

		StartCoroutine(CloseColorSelection());
	}




	/// <summary>
	/// Takes the colour from the slider's background texture at the slider position and applies it
	/// to the selected dress.
	/// </summary>
	public void ChangeSliderValue(Slider slider)															//!<Method that is used for setting the color of the doll when the value changes on the slider
	{
        // With no dress selected the slider does nothing.
        if (DollManager.Instance.CurrentSelectedDress == null) return;

        // Each slider change restarts the four second timer.
        startTime = Time.time;
        Transform bgTransform = slider.transform.FindChild("Background").transform;
		Image image = bgTransform.GetComponent<Image>();
		Texture2D tex = image.sprite.texture;

		// The sample is taken from the centre column of the texture.
		int centerX = tex.width / 2;

  
        // The slider value 0 to 1 sets the row, so 0.5 on a height of 256 reads row 128.
        Color color = tex.GetPixel(centerX, Mathf.FloorToInt( tex.height * slider.value) );
     
        // Fully black or transparent samples are ignored.
        if (color.r > 0 || color.b > 0 || (color.g > 0 && color.a > 0 ))
		{
            // The colour is applied at full opacity.
            color.a = 1;
            DollManager.Instance.SetMaterialColor(color);
		}
	}

    public void TakeScreenshot()
    {
        Application.CaptureScreenshot("DressedBarbie");
    }

	public void ActiveDressButtons() 																		//!<Open buttons relating to dresses
	{
		DressButtonPanel.SetActive(true);
		AccessoriesPanel.SetActive(false);
	}
	public void ActiveAccessories()																			//!<Open buttons relating to accessories
	{
        Upsight.instance.ButtonClickEvents("DesignStdio", "Accessoriescroll");
        DressButtonPanel.SetActive(false);
		AccessoriesPanel.SetActive(true);
        
    }


	/// <summary>
	/// Hides the colour picker after four seconds without changes, or sooner when CloseColorPanel
	/// is set.
	/// </summary>
	private IEnumerator CloseColorSelection()																//!<Check to close color selecting method
	{
		float duration = 4f;
		while(duration > Time.time - startTime) 
		{
            if (DollManager.Instance.CloseColorPanel)
            {
                // The flag is cleared so the next opening is not closed at once.
                DollManager.Instance.CloseColorPanel = false;
                break;
            }
			yield return new WaitForEndOfFrame();
		}
        DollManager.Instance.CloseColorPanel = false;
		ColorPickerButton.transform.GetChild(0).gameObject.SetActive(false);
	}	

	private IEnumerator ToggleButtonsPanelEnumerator()														//!<Open/CLose buttons panel for dress changes
	{
		ButtonClickSound.instance.playButtonClickSound();
		bool val = !ButtonsPanelAnimator.GetBool("AllButtonsOpen");
		ButtonsPanelAnimator.SetBool("AllButtonsOpen", val);
		// Waits half a second for the panel animation before swapping the picker buttons.
		yield return new WaitForSeconds(0.5f);
		// Each button flips its state, so after one toggle exactly one of the open and close
		// buttons is shown.
		ColorPickerOpenBtn.SetActive(!ColorPickerOpenBtn.activeInHierarchy);
		ColorPickerCloseBtn.SetActive(!ColorPickerCloseBtn.activeInHierarchy);
		animationRunning = false;
	}

	private IEnumerator ToggleDressTypeSelectionPanelEnumerator()											//!<Toggle dress selection panel  
	{
		ButtonClickSound.instance.playButtonClickSound();
		bool val = !DressSelectionAnimator.GetBool("OpenDressTypeSelection");
		DressSelectionAnimator.SetBool("OpenDressTypeSelection", val);
		// This restarts the toggle and sets animationRunning to true, so clearing it on the next
		// line does not hold while that toggle runs.
		ToggleButtonsPanel();
		animationRunning = false;

		yield return null	;
	}
	
	private IEnumerator OpenDressTypeSelection()															//!<Open dress type selection panel
	{


		ColorPickerPanelAnimator.SetBool("OpenColorPicker", false);
		yield return new WaitForSeconds(0.5f);
		DressSelectionAnimator.SetBool("OpenDressTypeSelection", false);
		yield return new WaitForSeconds(0.5f);
		animationRunning = false;
	}

	private IEnumerator CloseDressTypeSelection()															//!<Close dress type selection panel
	{
		DressSelectionAnimator.SetBool("OpenDressTypeSelection", true);
		yield return new WaitForSeconds(0.5f);
		ColorPickerPanelAnimator.SetBool("OpenColorPicker", true);
		yield return new WaitForSeconds(0.5f);
		animationRunning = false;
	}

	/// <summary>
	/// Fills the scroll panel while the buttons close, then swaps in the item panel and reopens the
	/// buttons.
	/// </summary>
	private IEnumerator OpenScrollForSelectionEnumerator(int type)											//!<Open horizontal item selection panel
	{ 
       
        // Not waited on, so the filling runs alongside the animations.
        StartCoroutine(AddItemsToScrollpanel(type));
        yield return StartCoroutine(ToggleButtonsPanelEnumerator());
        
		ItemSelectionPanel.gameObject.SetActive(true);
		ButtonsPanel.SetActive(false);
        yield return StartCoroutine(CloseDressTypeSelection());
        yield return StartCoroutine(ToggleButtonsPanelEnumerator());
       

        yield return new WaitForSeconds(1);
        // Set after a second so checks for alternate pieces only run once the items are in place.
        itemsAdded = true;
		animationRunning = false;
    }

	private IEnumerator CloseScrollForSelectionEnumerator()													//!<Close horizontal item selection panel
	{
		// Cleared first so no checks run while the panel closes.
		itemsAdded = false;
        yield return StartCoroutine(ToggleButtonsPanelEnumerator());
		ItemSelectionPanel.SetActive(false);
		ButtonsPanel.SetActive(true);
		yield return StartCoroutine(ToggleButtonsPanelEnumerator());	
		animationRunning = false;
	}


	private IEnumerator AddItemsToScrollpanel(int type)														//!<Update horizontalscrollsnap
	{
        itemsAdded = false;
        // Waits one frame before updating the scroll items.
        yield return null;
        HorizontalScrollSnap.Instance.UpdateScrollItems(type);
        yield return null;
            
	}
}
