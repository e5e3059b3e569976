/*
 * Guards purchases, outside links and the Chartboost age gate behind a three-digit code. A caller
 * passes an action id to getStoreValue, which shows a random number written out in words. The
 * digit buttons feed printNumbers, which acts on the third digit: it either runs the action for
 * that id and closes the panel, or reports a cancel and draws a new code. The action id, the drawn
 * index and the typed text are state shared across these calls, so getStoreValue must run before
 * any digit is typed.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using ChartboostSDK;
public class AgeRestrictionCheck : MonoBehaviour {



	public  Text getText = null ;
	private string ObtainedVal ;
	public  GameObject AgeRestrictionPanel = null ;
	public  GameObject ValueCancelButton = null ;
	public Text NumberText =null ;
	private  int randomVal  ;


	private int getValue ;
	private   string[] numString = null ;
	public  GameObject ShoppingCart = null ;
	public  PurchaseItems getItem ;
	/// <summary>
	/// Index shown on the previous draw; it starts at 0, so a first draw of 0 also triggers the
	/// redraw below.
	/// </summary>
	private int prevRandNum ;

	void OnDestroy()
	{
		getItem = null ;
		NumberText = null ;
		ValueCancelButton = null ;	
		AgeRestrictionPanel = null ;
		ShoppingCart = null ;
		numString = null ;
		getText = null ;
	}
	// Use this for initialization
	void Start () {
		Upsight.instance.ChildLockEvents("child_lock_opened");
		ValueCancelButton.SetActive (false);
		
	}
	
	public void getStoreValue(int idVal)
	{
		Upsight.instance.ButtonClickEvents("From_ShoppingCart", "To_InAppPurchaseScreen");
		getValue = idVal ;
		GenerateNumbers ();
	}
	public void GenerateNumbers()
	{

		string[] chars = { "Seven,Three,One", "Two,Seven,Eight", "Five,Eight,Two","Four,Five,Nine",
			"Eight,Three,six","Four,Two,Five","Nine,Zero,Five","one,Seven,Nine","Zero,Eight,Two","seven,One,Nine"};

		// Entry i is the input expected for chars[i], so both arrays must keep the same length and
		// order; index 0 shows Seven,Three,One and expects 731.
		numString = new string [] {"731","278","582","459","836","425","905","179","082","719"};
		randomVal = UnityEngine.Random.Range (0, chars.Length);
		NumberText.text = chars [randomVal];
		Debug.Log ("rand1 " + randomVal);

		// Only one redraw is made, so the same code can still come up twice in a row.
		if (randomVal == prevRandNum) {

			randomVal = UnityEngine.Random.Range (0, chars.Length);
			NumberText.text = chars [randomVal];
			Debug.Log ("rand2 " + randomVal);
		}

		prevRandNum = randomVal;

		getText.text = string.Empty ;

	}
	public void printNumbers(int num)
	{
		ButtonClickSound.instance.playButtonClickSound ();
		// This is the text before the new digit is appended, and its length decides whether this
		// press is the third.
		ObtainedVal = getText.text ;
		if (ObtainedVal != null) {
			
			ValueCancelButton.SetActive(true);
		}


		getText.text += string.Empty + num ;



		// A length of 2 before appending means three digits are now typed. A match and a mismatch
		// both end the attempt, so the input never grows past three digits.
		if (ObtainedVal.Length >= 2) {

			if (numString [randomVal].Equals (getText.text)) {

				Debug.Log ("equal");
				Upsight.instance.ChildLockEvents("child_lock_completed");
				// An id with no case here, such as 15, runs no action but still closes the panel
				// below.
				switch(getValue)
				{

				//  Hero Items BUY
				case 1 :
					getItem.purchaseHeroItems();
					break;
					
					// Style Fashionista Items BUY
				case 2 :
					getItem.purchaseStyleItems();
					break;
					
					// Artsy Fashionista Items BUY
				case 3 :
					getItem.purchaseArtsyFahionista();
					break;
					
					// Fun in the Sun Items BUY
				case 4 :
					getItem.purchaseFunInSun();
					break;
					
					// Red Carpet Glam Items BUY
				case 5 :
					getItem.purchaseRedCarpetGlam();
					break;
					
					// Rockstar Roll Items BUY
				case 6 :
					getItem.purchaseRockStarRoll();
					break;
					
					// Sweetheart Items BUY
				case 7 :
					getItem.purchaseSweetHeart();
					break;
					
					// Play with Colors Items BUY
				case 8 :
					getItem.purchasePlayWithColors();
					break;
					
					// All Items BUY
				case 9 :
					getItem.purchaseAll();
					break;
					
					// Privacy Policy URL handler
				case 10 :
					
					Application.OpenURL("http://corporate.example/privacy-statement.aspx");
					break;
					
					// Dispute resolution URL handler
				case 11 :
					
					Application.OpenURL("http://www.adr.org/");
					break;
					
				case 12 :
					
					Application.OpenURL("http://www.jamsadr.com");
					break;
				case 13 :
					
					Application.OpenURL("http://shop.example/shop/index.jsp?categoryId=3719989");
					break;
					
				case 14 :
					
					Application.OpenURL("http://shop.example/shop/index.jsp?categoryId=3719989");
					break;
				case 16:
					
					AgeRestrictionPanel.SetActive(false);
					Chartboost.didPassAgeGate(true);
					break;

				}

				// After any matching entry the panel is hidden, whatever the action was, and leaves the back stack.
				AgeRestrictionPanel.SetActive (false);
				BackButtonPress.Instance.RemoveFromStack (ScreenTypes.AgeRestriction);
		

		}
		else
			{

				// Only the age-gate id reports a failure to the ad SDK; other ids just get a fresh
				// code.
				if(getValue == 16)
					Chartboost.didPassAgeGate(false);

				Upsight.instance.ChildLockEvents("child_lock_canceled");
				getText.text = string.Empty ;
				GenerateNumbers ();

		}
	}

	}
	/// <summary>
	/// Hides this component's own object, which need not be the AgeRestrictionPanel object, and
	/// drops the panel from the back stack.
	/// </summary>
	public void CloseButton() {

		ButtonClickSound.instance.playButtonClickSound ();

		BackButtonPress.Instance.RemoveFromStack (ScreenTypes.AgeRestriction);
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Lets the player start the same code over without drawing a new one.
	/// </summary>
	public void ClearText( )
	{

		ButtonClickSound.instance.playButtonClickSound ();


		getText.text = string.Empty ;
		ValueCancelButton.SetActive (false);

	}
		
}
