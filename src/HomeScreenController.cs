/*
 * Drives the home menu: each handler toggles a panel, plays the click sound, logs a From/To pair
 * through ButtonClickEvents and pushes or pops the matching entry on the shared BackButtonPress
 * stack, so the back key can close whatever is open. The help, quit, shopping and age-gate
 * overlays open over the still-active home panel, which is moved to the first sibling slot so it
 * draws behind them. The EULA and privacy screens hide the home panel instead. Scene loads use the
 * names in Helper, which SaveXmlAtStart fills in from the screen aspect.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;
public class HomeScreenController : MonoBehaviour {

	#region Public Members
	public GameObject Homepanel;
	public GameObject EulaPanel;
	public GameObject PrivacyPanel;
	public GameObject AgeGatePanel;
    public GameObject ShoppingCart;
	public bool isSoundon;
	public GameObject HelpPanel;
	public GameObject QuitPanel;
	public Button ClosetButton;
	public Button DesignButton;
    #endregion

    #region Unity Methods
    void OnDestroy(){
		Homepanel = null;
		EulaPanel = null;
		PrivacyPanel = null;
		AgeGatePanel = null;
		ShoppingCart = null;
		ClosetButton = null;
		DesignButton = null;
		HelpPanel = null;
		QuitPanel = null;
	}
	private void Start () {
		// An interstitial is requested at the default location before the home screen is set up,
		// each time this scene starts.
		Chartboost.showInterstitial(CBLocation.Default);
	
		ShowHomeScreen();
	
	}

	/// <summary>
	/// Unity calls this with false when the app returns to the foreground. The menu is reset to the
	/// plain home state, and the home panel is moved to the last sibling slot so it draws above its
	/// siblings, undoing the first-slot move made by the overlay handlers.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			ShowHomeScreen();
			Debug.Log("resume");	
			Homepanel.transform.SetAsLastSibling();
		}
	}
	#endregion

	#region Screen Managers
	/// <summary>
	/// Leaves HomeScreen as the only home-level entry on the back stack, dropping any DesignStudio
	/// or Closet entries and those of the overlays. Restarts the elevator music and hides every overlay.
	/// </summary>
	public void ShowHomeScreen()
	{	
		SoundManager.instance.playInsideElevator();

		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.DesignStudio);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.Closet);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.Eula);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.Privacy);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.AgeRestriction);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.Shopping);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.Quit);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.HelpScreen);
		BackButtonPress.Instance.AddToStack(ScreenTypes.HomeScreen);
		Homepanel.SetActive(true);
		EulaPanel.SetActive(false);
		PrivacyPanel.SetActive(false);
		AgeGatePanel.SetActive(false);
		ShoppingCart.SetActive(false);
		QuitPanel.SetActive(false);
		HelpPanel.SetActive(false);
	}

     public void ShowQuit()
    {
		
		// As the first sibling, the home panel is drawn before the quit panel by Unity UI, so the
		// quit panel appears on top.
		Homepanel.transform.SetAsFirstSibling();
        ButtonClickSound.instance.playButtonClickSound();
		QuitPanel.SetActive(true);
		BackButtonPress.Instance.AddToStack(ScreenTypes.Quit);
     }

     public void HideQuit()
     {
		ButtonClickSound.instance.playButtonClickSound();
		QuitPanel.SetActive(false);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.Quit);
		// HomeScreen is pushed again after Quit is popped; HideHelp, by contrast, only pops its
		// own entry.
		BackButtonPress.Instance.AddToStack(ScreenTypes.HomeScreen);
	 }

	public void Quit()
	{
		ButtonClickSound.instance.playButtonClickSound();
		Application.Quit();
	
	}

	public void ShowHelp()
	{
		Homepanel.transform.SetAsFirstSibling();
		HelpPanel.SetActive(true);
		ButtonClickSound.instance.playButtonClickSound();
		BackButtonPress.Instance.AddToStack(ScreenTypes.HelpScreen);
	}

	public void HideHelp()
	{
		HelpPanel.SetActive(false);
		ButtonClickSound.instance.playButtonClickSound();
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.HelpScreen);
	}

	public void MoveToCloset()
	{
		
		// The other scene button is disabled so it cannot be pressed before this scene load takes
		// over.
		DesignButton.interactable=false;
		Upsight.instance.ButtonClickEvents("From_Home","To_Closet");
		ButtonClickSound.instance.playButtonClickSound();
		Application.LoadLevel(Helper.DollSelectionScene);
	}

	public void MoveToDesignStudio()
	{
		ClosetButton.interactable =false; 
		Upsight.instance.ButtonClickEvents("From_Home","To_DesignStudio");
		ButtonClickSound.instance.playButtonClickSound();
		Application.LoadLevel(Helper.DesignStudioScene);
	}

	public void ShowEulaScreen(){
		Homepanel.transform.SetAsFirstSibling();
		Upsight.instance.ButtonClickEvents("From_Home","To_Eula");
		ButtonClickSound.instance.playButtonClickSound();
		// Unlike the overlays, the EULA replaces the home panel; CloseEulaScreen reactivates it.
		Homepanel.SetActive(false);
		EulaPanel.SetActive(true);
		BackButtonPress.Instance.AddToStack(ScreenTypes.Eula);

	}

	public void ShowPrivacyScreen(){
		Homepanel.transform.SetAsFirstSibling();
		Upsight.instance.ButtonClickEvents("From_Home","To_Privacy");
		ButtonClickSound.instance.playButtonClickSound();
		Homepanel.SetActive(false);
		PrivacyPanel.SetActive(true);
		BackButtonPress.Instance.AddToStack(ScreenTypes.Privacy);
	}

	public void CloseEulaScreen(){
		Upsight.instance.ButtonClickEvents("From_Eula","To_Home");
		ButtonClickSound.instance.playButtonClickSound();
		Homepanel.SetActive(true);
		EulaPanel.SetActive(false);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.Eula);
	}

	public void ClosePrivacyScreen(){
		Upsight.instance.ButtonClickEvents("From_Privacy","To_Home");
		ButtonClickSound.instance.playButtonClickSound();
		Homepanel.SetActive(true);
		PrivacyPanel.SetActive(false);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.Privacy);
	}

    public void ShowShoppingCart(){
		Homepanel.transform.SetAsFirstSibling();
		Upsight.instance.ButtonClickEvents("From_Home","To_ShoppingCart");
		ButtonClickSound.instance.playButtonClickSound();
		ShoppingCart.SetActive(true);
		BackButtonPress.Instance.AddToStack(ScreenTypes.Shopping);
	}

	public void ShowAgeRestrictionPanel(){
		Homepanel.transform.SetAsFirstSibling();
		Upsight.instance.ButtonClickEvents("From_Home","To_AgeRestrictionPanel");
		// The back-stack entry is pushed before the panel is shown, and the click sound comes
		// last.
		BackButtonPress.Instance.AddToStack(ScreenTypes.AgeRestriction);
		AgeGatePanel.SetActive(true);
		ButtonClickSound.instance.playButtonClickSound();
	}
	

	public void CloseAgeRestrictionPanel(){
		ButtonClickSound.instance.playButtonClickSound();
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.AgeRestriction);
		AgeGatePanel.SetActive(false);
	}


	public void CloseShoppingCart(){
		Upsight.instance.ButtonClickEvents("From_ShoppingCart","To_Home");
		ShoppingCart.SetActive(false);
        // After the cart is hidden, the purchase script's restore button is reactivated, and then
        // the Shopping entry is popped.
        PurchaseItems.instance.ActiveRestoreButton();
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.Shopping);
		ButtonClickSound.instance.playButtonClickSound();
	}
	#endregion

	
	#region UIButtonMethodes


	/// <summary>
	/// Each of these three handlers passes a fixed web address to Application.OpenURL, which hands
	/// it to the system browser. None of them plays the click sound, logs a click event or changes
	/// the back stack.
	/// </summary>
	public void PrivacyStatementClick()
	{	
		Application.OpenURL("http://corporate.example/privacy-statement.aspx");
	}
	public void AdrClick()
	{	
		Application.OpenURL("http://www.adr.org/");
	}
	public void JamsAdrClick()
	{		
		Application.OpenURL("http://www.jamsadr.com");
	}
	#endregion
}
