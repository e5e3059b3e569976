/*
 * Switches the design studio between its color, fabric and embellishment panels, opens the pop-ups
 * around the dress, and answers lock queries from Fabrics.xml. Panels follow two Animator bools,
 * fabricActive and EmbelishActive. Each toggle runs as a coroutine behind the animatingToggles
 * guard, so taps during the transition are ignored. Starting a new dress slides a white clone of
 * SiloObject in while the real one slides out, then snaps the real one back. Start loads the XML,
 * and IsLocked needs that data.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class PatternPanelAnimations : MonoBehaviour {

	public static PatternPanelAnimations Instance;
	public Animator FabricAnimator;
	public Animator EmbelishAnimator;
	public Image ColorImage;
	public Image FabricImage;
	public Image EmbelishImage;
	public Texture whiteTexture;
	public Sprite ColorButton;
	public Sprite ColorActiveButton;
	public Sprite FabricButton;
	public Sprite FabricActiveButton;
	public Sprite EmbelishButton;
	public Sprite EmbelishActiveButton;
	public GameObject SiloObject;
	public GameObject AddNewDressPanel;
	public GameObject SaveNewDressPanel;
	public GameObject DeleteDressPanel;
	public GameObject BackButtonSavePanel;

	/// <summary>
	/// Shared by the three toggle coroutines. It is true from a toggle's first line until its last
	/// wait ends, and the public entry points start nothing while it is set.
	/// </summary>
	bool animatingToggles;
	/// <summary>
	/// True for the whole of AnimateNewSiloEnter, so a second add request cannot start an
	/// overlapping slide.
	/// </summary>
	bool addingNewDress;
	AllFabrics allFabrics;

	void OnDestroy(){
		FabricAnimator = null;
		EmbelishAnimator = null;
		ColorImage = null;
		FabricImage = null;
		EmbelishImage = null;
		whiteTexture = null;
		ColorButton = null;
		ColorActiveButton = null;
		FabricButton = null;
		EmbelishButton = null;
		FabricActiveButton = null;
		EmbelishActiveButton = null;
		SiloObject = null;
		AddNewDressPanel = null;
		SaveNewDressPanel = null;
		DeleteDressPanel = null;
		BackButtonSavePanel = null;
		Instance = null;
	}

	public void ToggleFabricPanel(){
		if(!animatingToggles){
		StartCoroutine(ToggleFabricPanels());
		}
	}

	/// <summary>
	/// Changes fabricActive only while EmbelishActive is true; otherwise it flips EmbelishActive
	/// instead. fabricActive going true to false lights the fabric button and refreshes the fabric
	/// detail texture. Going false to true lights the color button, matching ToggleForColors, where
	/// both bools true means color.
	/// </summary>
	public IEnumerator ToggleFabricPanels(){
		animatingToggles = true;
		ButtonClickSound.instance.playButtonClickSound();
		if(EmbelishAnimator.GetBool("EmbelishActive")){
			Upsight.instance.ButtonClickEvents("From_DesignStudio","To_FabricPanel");
			bool Active = FabricAnimator.GetBool("fabricActive");
			FabricAnimator.SetBool("fabricActive",!Active);
			if(Active){
				ColorImage.sprite = ColorButton;
				EmbelishImage.sprite = EmbelishButton;		
				FabricImage.sprite = FabricActiveButton;
				LoadSelectedDressToSilo.Instance.UpdateDetailFabricTex(1,false);
			}
			else {
				ColorImage.sprite = ColorActiveButton;
				EmbelishImage.sprite = EmbelishButton;
				FabricImage.sprite = FabricButton;
				LoadSelectedDressToSilo.Instance.UpdateDetailColorTex(1,false);
			}
		}
		else{
			bool Active = EmbelishAnimator.GetBool("EmbelishActive");
			EmbelishAnimator.SetBool("EmbelishActive",!Active);
			ColorImage.sprite = ColorButton;
			EmbelishImage.sprite = EmbelishButton;		
			FabricImage.sprite = FabricActiveButton;		
		}
		// Keeps the guard set for half a second so the transition can finish before another toggle
		// is accepted.
		yield return new WaitForSeconds(0.5f);
		animatingToggles = false;
		}


	public void ToggleEmbilishmentPanel(){
		if(!animatingToggles){
		StartCoroutine(ToggleEmbilishmentPanels());
		}
	}
	
	/// <summary>
	/// When fabricActive is false, the fabric bool is flipped back first, and the embellishment
	/// flip waits 0.5 s so the two transitions do not overlap. That path holds the guard for about
	/// a second.
	/// </summary>
	public IEnumerator ToggleEmbilishmentPanels(){
		Debug.Log("Toggle Embelishment");
		animatingToggles = true;
		ButtonClickSound.instance.playButtonClickSound();
		if(!FabricAnimator.GetBool("fabricActive")){
			Upsight.instance.ButtonClickEvents("From_DesignStudio","To_Embilishment");
			bool Active = EmbelishAnimator.GetBool("EmbelishActive");
			EmbelishAnimator.SetBool("EmbelishActive",!Active);
			if(Active){
				ColorImage.sprite = ColorButton;
				EmbelishImage.sprite = EmbelishActiveButton;		
				FabricImage.sprite = FabricButton;
			}
			else {
				ColorImage.sprite = ColorButton;
				EmbelishImage.sprite = EmbelishButton;	
				FabricImage.sprite = FabricActiveButton;
			}
			Debug.Log("Inside if");
		}
		else{
			Debug.Log("Inside else");
			bool Active = FabricAnimator.GetBool("fabricActive");
			FabricAnimator.SetBool("fabricActive",!Active);
			yield return new WaitForSeconds(0.5f);
			Active = EmbelishAnimator.GetBool("EmbelishActive");
			EmbelishAnimator.SetBool("EmbelishActive",!Active);
			ColorImage.sprite = ColorButton;
			EmbelishImage.sprite = EmbelishActiveButton;		
			FabricImage.sprite = FabricButton;
		}
		yield return new WaitForSeconds(0.5f);
		animatingToggles = false;
	}

	public void ToggleForColor(){
		if(!animatingToggles){
		StartCoroutine(ToggleForColors());
		}
	}

	/// <summary>
	/// Each bool is only ever set to true here. Calling this while both are already true changes
	/// just the sprites.
	/// </summary>
	public IEnumerator ToggleForColors(){
		animatingToggles = true;
		bool Active = EmbelishAnimator.GetBool("EmbelishActive");
		ButtonClickSound.instance.playButtonClickSound();
		if(!Active)
			EmbelishAnimator.SetBool("EmbelishActive",!Active);
		Active = FabricAnimator.GetBool("fabricActive");
		if(!Active)
			FabricAnimator.SetBool("fabricActive",!Active);
		ColorImage.sprite = ColorActiveButton;
		EmbelishImage.sprite = EmbelishButton;		
		FabricImage.sprite = FabricButton;
		ButtonClickSound.instance.playButtonClickSound();
		yield return new WaitForSeconds(0.5f);
		animatingToggles = false;
	}

	public void ShowAddNewDressPanel(){
		ButtonClickSound.instance.playButtonClickSound();
		Upsight.instance.ButtonClickEvents("From_DesignStudio","To_AddNewDress");
		// If IsDressUpdated is true, the confirm pop-up opens and is pushed on the back-button
		// stack. Otherwise the blank dress slides in at once.
		if(LoadSelectedDressToSilo.Instance.IsDressUpdated()){
			BackButtonPress.Instance.AddToStack(ScreenTypes.DesignBoardPopups);
			AddNewDressPanel.SetActive(true);
		}
		else {
		if(!addingNewDress){
			StartCoroutine(AnimateNewSiloEnter());
			}
		}
	}

	public void ShowSaveNewDressPanel(){
		ButtonClickSound.instance.playButtonClickSound();
		BackButtonPress.Instance.AddToStack(ScreenTypes.DesignBoardPopups);
		Upsight.instance.ButtonClickEvents("From_DesignStudio","To_SaveNewDress");
		SaveNewDressPanel.SetActive(true);
	}

	public void ShowDeletePanel(){
		ButtonClickSound.instance.playButtonClickSound();
		BackButtonPress.Instance.AddToStack(ScreenTypes.DesignBoardPopups);
		Upsight.instance.ButtonClickEvents("From_DesignStudio","To_Delete");
		DeleteDressPanel.SetActive(true);
	}

	public void ShowBackButtonSavePanel(){
		ButtonClickSound.instance.playButtonClickSound();
		BackButtonPress.Instance.AddToStack(ScreenTypes.DesignBoardPopups);
		Upsight.instance.ButtonClickEvents("From_DesignStudio","To_BackButton");
		BackButtonSavePanel.SetActive(true);	
	}

	/// <summary>
	/// Hides all four pop-ups, then swaps the stack entry from the pop-up layer back to the board.
	/// </summary>
	public void ClosePopupPanels(){
		ButtonClickSound.instance.playButtonClickSound();
		AddNewDressPanel.SetActive(false);
		SaveNewDressPanel.SetActive(false);
		DeleteDressPanel.SetActive(false);
		BackButtonSavePanel.SetActive(false);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.DesignBoardPopups);
		BackButtonPress.Instance.AddToStack(ScreenTypes.DesignBoard);
	}

	public void AddNewSilo(){
		if(!addingNewDress){
			ButtonClickSound.instance.playButtonClickSound();
			ClosePopupPanels();
			StartCoroutine(AnimateNewSiloEnter());
		}
	}

	IEnumerator AnimateNewSiloEnter(){
		addingNewDress = true;
		// Cleared so the next save makes a new dress instead of overwriting the one just shown,
		// which the white copy on screen can no longer delete either.
		LoadSelectedDressToSilo.Instance.UpdateCurrentDress = false;
		LoadSelectedDressToSilo.Instance.DeleteButton.interactable = false;
		LoadSelectedDressToSilo.Instance.DeleteEmbels();
		// The clone shares SiloObject's parent and y but starts at x -5.5, 6 units left of the
		// resting x 0.5. It gets the white detail texture on every child.
		GameObject Silo = Instantiate(SiloObject);
		Silo.name = "temp";
		Silo.transform.SetParent(SiloObject.transform.parent);
		Silo.transform.localPosition = new Vector3(-5.5f,SiloObject.transform.localPosition.y,SiloObject.transform.localPosition.z);
		// Replace img		
		for(int i=0;i<Silo.transform.childCount;i++){ 
			Transform t = Silo.transform.GetChild(i);
			t.GetComponent<SpriteRenderer>().material.SetTexture("_DetailAlbedoMap",whiteTexture);
		}

		Vector3 StartPos1 = new Vector3(-5.5f,SiloObject.transform.localPosition.y,0);
		Vector3 EndPos1 = new Vector3(0.5f,SiloObject.transform.localPosition.y,0);
		Vector3 EndPos2 = new Vector3(6.5f,SiloObject.transform.localPosition.y,0);

		float startTime = Time.time; 
		float currentDelta = 0.00f;
		float duration = 0.25f;
 		// currentDelta is elapsed time over 0.25 s. At currentDelta 0.5 the clone is at x -2.5 and
 		// SiloObject at 3.5. The loop ends at 0.95 or more, so the objects can stop short of their
 		// end points.
 		while(currentDelta<0.95f){
				currentDelta = (Time.time-startTime)/duration;
				Silo.transform.localPosition = Vector3.Lerp(StartPos1,EndPos1,currentDelta);
				SiloObject.transform.localPosition = Vector3.Lerp(EndPos1,EndPos2,currentDelta);
				yield return new WaitForEndOfFrame();
		}
		// Replace img		
		for(int i=0;i<SiloObject.transform.childCount;i++){ 
			Transform t = SiloObject.transform.GetChild(i);
			t.GetComponent<SpriteRenderer>().material.SetTexture("_DetailAlbedoMap",whiteTexture);
		}
		Destroy(Silo);
		yield return null;		
		SiloObject.transform.localPosition = EndPos1;
		LoadSelectedDressToSilo.Instance.ClearAllActions();
		LoadSelectedDressToSilo.Instance.ResetMask();
		addingNewDress = false;
	}

	/// <summary>
	/// Set in Awake so it already exists when other scripts run Start.
	/// </summary>
	void Awake(){
		Instance = this;
	}

	void Start(){
		LoadXMLData();
	}


	/// <summary>
	/// Reads Application.persistentDataPath/Fabrics.xml into allFabrics. A null XmlResolver stops
	/// external resources named in the file from being fetched. A missing file throws from the
	/// StreamReader constructor.
	/// </summary>
	public void LoadXMLData(){
		XmlSerializer serializer = new XmlSerializer(typeof(AllFabrics));
		TextReader textReader = new StreamReader(Application.persistentDataPath+"/Fabrics.xml");
		XmlReaderSettings settings = new XmlReaderSettings();
		settings.XmlResolver = null;
		XmlReader xmlReader = XmlReader.Create(textReader, settings);
		allFabrics = (AllFabrics)serializer.Deserialize(xmlReader);
		textReader.Close();
	}

	/// <summary>
	/// Linear search on the exact, case-sensitive name, and the first match wins. A name absent
	/// from the list returns true, so it counts as locked.
	/// </summary>
	public bool IsLocked(string name){
		bool locked = true;
		for(int i=0;i<allFabrics.FabricItems.Length;i++){
			if(name.Equals(allFabrics.FabricItems[i].FabricName)){
				locked = allFabrics.FabricItems[i].Locked; break;
			}
		}
		return locked;
	}

}
