/*
 * Runs a strip of category tabs over a clothing layout. The filter button slides a bottom panel
 * open through the Animator integer OpenBottom and shows a close panel over the screen. Each
 * category button closes that panel, asks CreateLayoutWithSprites.Instance to rebuild for one
 * FilterTypes value, then highlights its own tab. Highlighting resets all six tab images to their
 * inactive sprites before the chosen one gets its active sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class FilterDresses : MonoBehaviour {

	public GameObject FilterClosePanel;
	/// <summary>
	/// Set in Start, not Awake, so other scripts' Awake methods may still see it null.
	/// </summary>
	public static FilterDresses Instance;
	public Sprite AllDressActive;
	public Sprite AllDressInactive;
	public Sprite LongTopsActive;
	public Sprite LongTopsInactive;
	public Sprite ShortTopsActive;
	public Sprite ShortTopsInactive;
	public Sprite LongBottomsActive;
	public Sprite LongBottomsInactive;
	public Sprite ShortBottomsActive;
	public Sprite ShortBottomsInactive;
	public Sprite AccessoriesActive;
	public Sprite AccessoriesInactive;
	public Image allDress;
	public Image LongTops;
	public Image ShortTops;
	public Image LongBottoms;
	public Image ShortBottoms;
	public Image Accessories;

	void OnDestroy(){
		allDress = null;
		LongTops = null;
		ShortTops = null;
		LongBottoms = null;
		ShortBottoms = null;
		Accessories = null;
		AllDressActive = null;
		AllDressInactive = null;
		LongTopsActive = null;
		LongTopsInactive = null;
		ShortTopsActive = null;
		ShortTopsInactive = null;
		LongBottomsActive = null;
		LongBottomsInactive = null;
		ShortBottomsInactive = null;
		AccessoriesActive = null;
		AccessoriesInactive = null;
		ShortBottomsActive = null;
		FilterClosePanel = null;
		Instance = null;
	}

	
	// Use this for initialization
	void Start () {
		Instance = this;
	}

	/// <summary>
	/// Acts only when OpenBottom is not already 1. The close panel is activated and moved to the
	/// origin so it covers the screen and catches the closing tap.
	/// </summary>
	public void FilterDress(int filter){
		Upsight.instance.ButtonClickEvents("From_WhitDressFilterTab","To_AllDressFilterTab");
		if(GetComponent<Animator>().GetInteger("OpenBottom")!=1){
			GetComponent<Animator>().SetInteger("OpenBottom",1);
			FilterClosePanel.SetActive(true);
			FilterClosePanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		}
	}

	/// <summary>
	/// Undoes FilterDress: OpenBottom goes back to 0 and the close panel is parked at (2000,2000)
	/// and deactivated. A repeat call finds 0 and does nothing.
	/// </summary>
	public void CloseFilter(){
		if(GetComponent<Animator>().GetInteger("OpenBottom")!=0){
			GetComponent<Animator>().SetInteger("OpenBottom",0);
			FilterClosePanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(2000,2000);
			FilterClosePanel.SetActive(false);
		}
	}

	/// <summary>
	/// All six Show methods use this order: sound, close panel, rebuild layout, reset tabs, set own
	/// tab. This leaves exactly one tab active.
	/// </summary>
	public void ShowAccessories(){
		ButtonClickSound.instance.playButtonClickSound();
		CloseFilter();
		CreateLayoutWithSprites.Instance.CreateLayout(FilterTypes.Accessories);	
		SetAllButtonsInactive();
		Accessories.sprite = AccessoriesActive;
	}

	public void ShowAllDresses(){
		ButtonClickSound.instance.playButtonClickSound();
		CloseFilter();
		CreateLayoutWithSprites.Instance.CreateLayout(FilterTypes.AllDress);
		SetAllButtonsInactive();
		allDress.sprite = AllDressActive;
	}
	
	
	public void ShowLongTops(){
		ButtonClickSound.instance.playButtonClickSound();
		CloseFilter();
		CreateLayoutWithSprites.Instance.CreateLayout(FilterTypes.LongTops);
		SetAllButtonsInactive();
		LongTops.sprite = LongTopsActive;
		}
	
	public void ShowShortTops(){
		ButtonClickSound.instance.playButtonClickSound();
		CloseFilter();
		CreateLayoutWithSprites.Instance.CreateLayout(FilterTypes.ShortTops);
		SetAllButtonsInactive();
		ShortTops.sprite = ShortTopsActive;
	}
	
	public void ShowShortBottoms(){
		ButtonClickSound.instance.playButtonClickSound();
		CloseFilter();
		CreateLayoutWithSprites.Instance.CreateLayout(FilterTypes.ShortSkirts);
		SetAllButtonsInactive();
		ShortBottoms.sprite = ShortBottomsActive;
	}
	
	public void ShowLongBottoms(){
		ButtonClickSound.instance.playButtonClickSound();
		CloseFilter();
		CreateLayoutWithSprites.Instance.CreateLayout(FilterTypes.LongBottoms);
		SetAllButtonsInactive();
		LongBottoms.sprite = LongBottomsActive;
	}

	/// <summary>
	/// Must run before the caller sets its active sprite, or it would overwrite that sprite.
	/// </summary>
	void SetAllButtonsInactive(){
		Accessories.sprite = AccessoriesInactive;
		LongBottoms.sprite = LongBottomsInactive;
		ShortBottoms.sprite = ShortBottomsInactive;
		ShortTops.sprite = ShortTopsInactive;
		LongTops.sprite = LongTopsInactive;
		allDress.sprite = AllDressInactive;
	}
}
