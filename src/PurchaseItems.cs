/*
 * Shows prices and owned state for nine store tabs and starts purchases and restores. Online,
 * Awake fills priceOfItems from SmartIAP and writes positive prices into priceTabs. Offline, it
 * parses prices back out of the tabs' text. PuchaseDone then overwrites the text with "Purchased"
 * for every pack whose PlayerPrefs flag is 1. Index k of priceOfItems, priceTabs and the product
 * IDs means the same pack, so all three must keep one order.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseItems : MonoBehaviour {
	public static PurchaseItems instance; 
	public GameObject RestoreSuccessfulPanel;
	public Button restorePurchaseBtn;
	public Text confirmationText;
	public Text[] priceTabs;
	/// <summary>
	/// One slot per product. Entries stay 0 where no price was loaded.
	/// </summary>
	private float[] priceOfItems =  new float[9];

	void OnDestroy(){
		priceTabs = null;
		instance = null;
		confirmationText = null;
		RestoreSuccessfulPanel = null;
		restorePurchaseBtn = null;
	}

	void Awake(){
		instance = this;

		if(Application.internetReachability != NetworkReachability.NotReachable){// Dont load the prices until the user goes online
			priceOfItems[0] = SmartIAP.Instance().GetItemPrice("com.calvirel.fashionistas.heropack");
			priceOfItems[1] = SmartIAP.Instance().GetItemPrice("com.calvirel.fashionistas.stylepack");
			priceOfItems[2] = SmartIAP.Instance().GetItemPrice("com.calvirel.fashionistas.artsyfashionista");
			priceOfItems[3] = SmartIAP.Instance().GetItemPrice("com.calvirel.fashionistas.funinthesun");
			priceOfItems[4] = SmartIAP.Instance().GetItemPrice("com.calvirel.fashionistas.redcarpetglam");
			priceOfItems[5] = SmartIAP.Instance().GetItemPrice("com.calvirel.fashionistas.rockstarcool");
			priceOfItems[6] = SmartIAP.Instance().GetItemPrice("com.calvirel.fashionistas.sweetheart");
			priceOfItems[7] = SmartIAP.Instance().GetItemPrice("playwithcolor");
			priceOfItems[8] = SmartIAP.Instance().GetItemPrice("com.calvirel.fashionistas.allcollections");
			
			for(int i =0;i<priceTabs.Length;i++){
				// A price of 0 or less is not written, so that tab keeps its current text.
				if(priceOfItems[i]>0){
					priceTabs[i].text = priceOfItems[i].ToString();
					Debug.Log(i+" : "+priceOfItems[i].ToString());
				}
			}			
		}
		else{// reload prices if user is offline
			// Offline, each tab's text is the price, so it must parse as a float under the current
			// culture. PuchaseDone runs later, so "Purchased" is not yet in the tabs here.
			for(int i =0;i<priceTabs.Length;i++){
				priceOfItems[i] = float.Parse(priceTabs[i].text);
			}
		}

		// The restore panel is forced hidden only in the home scene; elsewhere it keeps its
		// authored state.
		if(Application.loadedLevelName.Equals(Helper.HomeScene)){
			RestoreSuccessfulPanel.SetActive(false);
		}

		PuchaseDone();
	}

	/// <summary>
	/// Chooses by Application.systemLanguage. Any language without its own branch gets the English
	/// text.
	/// </summary>
	public void GetConfirmationText(){
		// do localization
		if(Application.systemLanguage == SystemLanguage.Arabic){
			confirmationText.text = "...لقد تمت استعادة جميع المشتريات من قبل";
		}
		else if(Application.systemLanguage == SystemLanguage.German){
				confirmationText.text = "Alle Käufe wurden bereits wiederhergestellt ...";		
		}
		else if(Application.systemLanguage == SystemLanguage.Spanish){
				confirmationText.text = "Todas las compras ya se han restaurado...";		
		}
		else if(Application.systemLanguage == SystemLanguage.French){
				confirmationText.text = "Tous les achats ont déjà été restaurés...";	
		}
		else if(Application.systemLanguage == SystemLanguage.Italian){
				confirmationText.text = "Tutti gli acquisti sono già stati ripristinati...";		
		}
		else if(Application.systemLanguage == SystemLanguage.Japanese){
				confirmationText.text = "すべての購入は復元済みです…";		
		}
		else if(Application.systemLanguage == SystemLanguage.Korean){
				confirmationText.text = "모든 구매가 복구되었습니다…";		
		}
		else if(Application.systemLanguage == SystemLanguage.Portuguese){
				confirmationText.text = "Todas as compras já foram restauradas...";		
		}
		else if(Application.systemLanguage == SystemLanguage.Russian){
				confirmationText.text = "Все покупки уже восстановлены...";		
		}
		else if(Application.systemLanguage == SystemLanguage.Turkish){
				confirmationText.text = "Bütün Satın Almalar Zaten Geri Yüklendi...";		
		}
		else{
			confirmationText.text = "All Purchases Have Already Been Restored...";
		}
	}

	/// <summary>
	/// Keys are case-sensitive and differ in casing between packs, so they must match the keys
	/// written when a purchase completes. The AllCollections flag marks all nine tabs, even packs
	/// whose own flag is 0.
	/// </summary>
	public void PuchaseDone(){
		if(PlayerPrefs.GetInt("HeroPack",0) == 1){
			priceTabs[0].text = "Purchased";
		}

		if(PlayerPrefs.GetInt("stylePack",0) == 1){
			priceTabs[1].text = "Purchased";
		}

		if(PlayerPrefs.GetInt("ArtsyFashionista",0) == 1){
			priceTabs[2].text = "Purchased";
		}

		if(PlayerPrefs.GetInt("FunintheSun",0) == 1){
			priceTabs[3].text = "Purchased";
		}

		if(PlayerPrefs.GetInt("RedCarpetGlam",0) == 1){
			priceTabs[4].text = "Purchased";
		}

		if(PlayerPrefs.GetInt("RockStarCool",0) == 1){
			priceTabs[5].text = "Purchased";
		}

		if(PlayerPrefs.GetInt("Sweetheart",0) == 1){
			priceTabs[6].text = "Purchased";
		}

		if(PlayerPrefs.GetInt("playwithcolor",0) == 1){
			priceTabs[7].text = "Purchased";
		}

		if(PlayerPrefs.GetInt("AllCollections",0) == 1){
			priceTabs[0].text = "Purchased";
			priceTabs[1].text = "Purchased";
			priceTabs[2].text = "Purchased";
			priceTabs[3].text = "Purchased";
			priceTabs[4].text = "Purchased";
			priceTabs[5].text = "Purchased";
			priceTabs[6].text = "Purchased";
			priceTabs[7].text = "Purchased";
			priceTabs[8].text = "Purchased";
		}
	}



	/// <summary>
	/// The button stays disabled until HideRestoreSuccessful or ActiveRestoreButton enables it,
	/// which blocks a second restore request meanwhile.
	/// </summary>
	public void RestorePurchase(){
		SmartIAP.Instance().RestoreCompletedTransactions();
		restorePurchaseBtn.interactable = false; 
	}	
	
	public void ShowRestoreSuccessful(){
		// Text is set before the panel is shown, so the panel opens with the current language's
		// message.
		GetConfirmationText();
		RestoreSuccessfulPanel.SetActive(true);
	}

	public void HideRestoreSuccessful(){
		RestoreSuccessfulPanel.SetActive(false);
		ActiveRestoreButton();
	}	
	
	public void ActiveRestoreButton(){
		restorePurchaseBtn.interactable = true;
	}
	/// <summary>
	/// Each purchase method first checks its pack's flag and returns if it is 1. Otherwise it
	/// reports the pack with the price Awake cached, 0 if none loaded, then requests the purchase.
	/// </summary>
	public void purchaseHeroItems()
	{
		if(PlayerPrefs.GetInt("HeroPack",0) == 1){
			return;
		}
		Upsight.instance.IAPEvents("HeroPack",priceOfItems[0],"selected");
		SmartIAP.Instance().Purchase("com.calvirel.fashionistas.heropack");
	}

	public void purchaseStyleItems()
	{
		if(PlayerPrefs.GetInt("stylePack",0) == 1){
			return;
		}
		Upsight.instance.IAPEvents("stylePack",priceOfItems[1],"selected");
		SmartIAP.Instance().Purchase("com.calvirel.fashionistas.stylepack");
	}

	public void purchaseArtsyFahionista()
	{
		if(PlayerPrefs.GetInt("ArtsyFashionista",0) == 1){
			return;
		}
		Upsight.instance.IAPEvents("ArtsyFashionista",priceOfItems[2],"selected");
		SmartIAP.Instance().Purchase("com.calvirel.fashionistas.artsyfashionista");
	}

	public void purchaseFunInSun()
	{
		if(PlayerPrefs.GetInt("FunintheSun",0) == 1){
			return;
		}
		Upsight.instance.IAPEvents("FunintheSun",priceOfItems[3],"selected");
		SmartIAP.Instance().Purchase("com.calvirel.fashionistas.funinthesun");
	}

	public void purchaseRedCarpetGlam()
	{
		if(PlayerPrefs.GetInt("RedCarpetGlam",0) == 1){
			return;
		}
		Upsight.instance.IAPEvents("RedCarpetGlam",priceOfItems[4],"selected");
		SmartIAP.Instance().Purchase("com.calvirel.fashionistas.redcarpetglam");
	}

	public void purchaseRockStarRoll()
	{
		if(PlayerPrefs.GetInt("RockStarCool",0) == 1){
			return;
		}
		Upsight.instance.IAPEvents("RockStarCool",priceOfItems[5],"selected");
		SmartIAP.Instance().Purchase("com.calvirel.fashionistas.rockstarcool");
	}

	public void purchaseSweetHeart()
	{
		if(PlayerPrefs.GetInt("Sweetheart",0) == 1){
			return;
		}
		Upsight.instance.IAPEvents("Sweetheart",priceOfItems[6],"selected");
		SmartIAP.Instance().Purchase("com.calvirel.fashionistas.sweetheart");
	}

	public void purchasePlayWithColors()
	{
		if(PlayerPrefs.GetInt("playwithcolor",0) == 1){
			return;
		}
		Upsight.instance.IAPEvents("playwithcolor",priceOfItems[7],"selected");
		SmartIAP.Instance().Purchase("playwithcolor");
	}

	/// <summary>
	/// Checks only the AllCollections flag. Owning single packs does not stop buying the full set.
	/// </summary>
	public void purchaseAll()
	{
		if(PlayerPrefs.GetInt("AllCollections",0) == 1){
			return;
		}
		Upsight.instance.IAPEvents("AllCollections",priceOfItems[8],"selected");
		SmartIAP.Instance().Purchase("com.calvirel.fashionistas.allcollections");
	}
}
