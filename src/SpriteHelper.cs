/*
 * Loads the dressing-room sprites for the device class into category lists and builds
 * SpriteRenderer hierarchies that show each clothing category on the doll. Start waits half a
 * second and runs LoadSpritesFromResources, which sorts sprites by the first letter of their names
 * into default Dress lists, head and body lists or scroll lists, and then sets isDoneResources.
 * LoadSpritesFromEditedDress waits on that flag before appending saved designs from Dresses.xml.
 * Each category keeps a current index that the GetInitial, GetNext and GetPrevious methods move
 * while building the carousel items. Default items draw one sprite; saved designs add a textured
 * material and embellishments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

using System.Xml.Serialization;

public class SpriteHelper : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the latest instance and cleared in OnDestroy, so callers reach the loaded
	/// lists through it.
	/// </summary>
	public static SpriteHelper Instance;

	//Sprite Collection
	public Material materialPrefab;
	/// <summary>
	/// Bodies are the "d" sprites whose names are four characters long; heads are the other "d"
	/// sprites with "0" as second-to-last character, and AllColorHeads holds the remaining "d"
	/// sprites.
	/// </summary>
	private List<Sprite> bodies = new List<Sprite>();
	private List<Sprite> heads = new List<Sprite>();
	private List<Sprite> AllColorHeads = new List<Sprite>();
	/// <summary>
	/// Rebuilt by each GetHead call with the base head first, then the matching colour variants;
	/// GetNextColorHead cycles through it.
	/// </summary>
	private List<Sprite> colorHeads = new List<Sprite>();
	/// <summary>
	/// Filled at the end of LoadSpritesFromResources; until then GetEmbelSprite returns null.
	/// </summary>
	private Sprite[] EmbelSprites;

	//Dictionary
	private Dictionary<string, Sprite> allSprites = new Dictionary<string, Sprite>();

	//Model List
	private List<Dress> topDresses = new List<Dress>();
	/// <summary>
	/// A sprite whose name starts with "b" and contains "P" yields two separate Dress objects, one
	/// here and one in pantBottomDresses, each with its own id; a saved long bottom is added to
	/// both lists as the same object.
	/// </summary>
	private List<Dress> bottomDresses = new List<Dress>();
	private List<Dress> pantBottomDresses = new List<Dress>();
	private List<Dress> accessoriesDresses = new List<Dress>();
	private List<Dress> necklaceDresses = new List<Dress>();
	private List<Dress> shoesDresses = new List<Dress>();


	//Scrollable Sprites
	private List<Sprite> scrollTops = new List<Sprite>();
	private List<Sprite> scrollbottoms = new List<Sprite>();
	private List<Sprite> scrollHeads = new List<Sprite>();
	private List<Sprite> scrollAccessories = new List<Sprite>();
	private List<Sprite> scrollShoes = new List<Sprite>();
	private List<Sprite> scrollNecklace = new List<Sprite>();


	//DEFAULT DISPLAY INDICES
	private int currentHeadIndex;
	private int currentTopIndex;
	private int currentAllBottomIndex;
	private int currentAccessoriesIndex;
	private int currentShoesIndex;
	private int currentNecklaceIndex;
	/// <summary>
	/// Position of the shown head within colorHeads, not within heads; 0 is the base head.
	/// </summary>
	private int headColorIndex;
	/// <summary>
	/// Starts at -1 and is replaced by GetInitialPantBottoms; the other indices start at 0.
	/// </summary>
	private int currentPantBottomIndex = -1;
	/// <summary>
	/// Copied from this object's layer in Start and given to every GameObject created here.
	/// </summary>
	private int dressLayerId;
	/// <summary>
	/// Counter for the ids of default dresses: the first gets "1000", so each default id is four
	/// characters, which the length checks in the Get methods treat as a default item.
	/// </summary>
	private int dressId =1000;

	/// <summary>
	/// The private setters do nothing, so these properties only read; the caller gets the list
	/// itself, and changes made to it change this instance's list. The scroll lists hold only
	/// sprites whose names contain "_a".
	/// </summary>
	public List<Sprite> ScrollTops{
		get{
			return scrollTops;
		}
		private set{}
	}
	public List<Sprite> ScrollBottoms{
		get{
			return scrollbottoms;
		}
		private set{}
	}
	public List<Sprite> ScrollHeads{
		get{
			return scrollHeads;
		}
		private set{}
	}
	public List<Sprite> ScrollAccessories{
		get{
			return scrollAccessories;
		}
		private set{}
	}
	public List<Sprite> ScrollShoes{
		get{
			return scrollShoes;
		}
		private set{}
	}
	public List<Sprite> ScrollNecklace{
		get{
			return scrollNecklace;
		}
		private set{}
	}

	/// <summary>
	/// Drops the references to the lists, sprites and material and clears Instance, so a later
	/// Instance lookup sees null until another object runs Awake.
	/// </summary>
	void OnDestroy()
	{
		arr = null;
		scrollNecklace = null;
		scrollTops = null;
		scrollShoes = null;
		scrollNecklace = null;
		scrollHeads = null;
		scrollbottoms = null;
		materialPrefab = null;
		allSprites = null;
		shoesDresses = null;
		necklaceDresses = null;
		accessoriesDresses = null;
		topDresses = null;
		bottomDresses = null;
		pantBottomDresses = null;
		EmbelSprites = null;
		bodies = null;
		heads = null;
		AllColorHeads = null;
		colorHeads = null;
		Instance = null;
	}

	/// <summary>
	/// DontDestroyOnLoad keeps this object and its loaded lists across scene loads; the latest
	/// Awake wins the Instance slot.
	/// </summary>
	void Awake (){
		Instance = this;
		DontDestroyOnLoad (this);
	}

	/// <summary>
	/// The layer is read before the wait, so it is set by the time any item is built; the loading
	/// coroutine starts half a second later, and isDoneResources stays false until it ends.
	/// </summary>
	IEnumerator Start(){
		dressLayerId = gameObject.layer;
		yield return new WaitForSeconds (0.5f);
		StartCoroutine(LoadSpritesFromResources());
	}

	/// <summary>
	/// Linear search for an exact name among bodies; returns null when no body matches or before
	/// loading has reached that sheet.
	/// </summary>
	public Sprite GetBody(string name){
		Sprite s = null;
		for (int i = 0; i < bodies.Count; i++) {
			if (name.Equals(bodies[i].name)) {
				s = bodies [i];
				break;
			}
		}
		return s;
	}

	/// <summary>
	/// Finds the head for a name that may be a colour variant. A name whose second-to-last
	/// character is "0" goes to GetHead(name). Otherwise colorHeads is rebuilt from the base head
	/// and every variant sharing the name's prefix and last character, and headColorIndex points at
	/// the requested variant. The bool is not read.
	/// </summary>
	public Sprite GetHead(string name, bool unUsed){
		Sprite s = null;
		//if user has called get head again to come from preview mode
		if (name.Substring(name.Length - 2, 1).Equals("0")) {
			s = GetHead (name);
		} else {
			//Get 0 color version
			string initialVersion = name.Substring (0, name.Length - 2) + "0" + name.Substring (name.Length - 1, 1);
			// Example: name "dxy2a" gives initialVersion "dxy0a", rest "dxy" and suffix "a"; the
			// base head is found in heads and currentHeadIndex is set to it.
			colorHeads = new List<Sprite> ();
			for (int i = 0; i < heads.Count; i++) {
				if (initialVersion.Equals (heads [i].name)) {
					currentHeadIndex = i;
					colorHeads.Add (heads [i]);
					break;
				}
			}
			var rest = name.Substring (0, name.Length - 2);
			var suffix = name.Substring (name.Length - 1, 1);
			for (int i = 0; i < AllColorHeads.Count; i++) {
				// Variants are matched by Contains on the prefix, not StartsWith; if the requested
				// name is not among them, s stays null and headColorIndex keeps its old value.
				if (AllColorHeads [i].name.Contains (rest) && AllColorHeads [i].name.EndsWith(suffix)) {
					colorHeads.Add (AllColorHeads [i]);
					if(name.Equals(AllColorHeads [i].name))
					{
						headColorIndex = colorHeads.Count - 1;
						s = AllColorHeads [i];
					}
				}
			}
		}
		return s;
	}

	/// <summary>
	/// An exact match in heads sets currentHeadIndex and resets headColorIndex to 0; the variants
	/// sharing the prefix and last character follow the base head in colorHeads. An unknown name
	/// returns null but still gathers variants. The name must be at least two characters or
	/// Substring throws.
	/// </summary>
	public Sprite GetHead(string name){
		Sprite s = null;
		colorHeads = new List<Sprite>();
		for (int i = 0; i < heads.Count; i++) {
			if (name.Equals (heads [i].name)) {
				s = heads [i];
				currentHeadIndex = i;
				colorHeads.Add (heads [i]);
				headColorIndex = 0;
				break;
			}
		}
		//Load color version here
		var rest = name.Substring (0, name.Length - 2);
		var suffix = name.Substring (name.Length - 1, 1);
		for (int i = 0; i < AllColorHeads.Count; i++) {
			// Excluding the name itself matters only when a variant name is passed here; base
			// heads never sit in AllColorHeads.
			if (AllColorHeads [i].name.Contains (rest) && AllColorHeads [i].name.EndsWith(suffix) && !name.Equals(AllColorHeads [i].name)) {
				colorHeads.Add (AllColorHeads [i]);
			}
		}
		return s;
	}

	/// <summary>
	/// Returns the neighbour with wrap-around but leaves currentHeadIndex unchanged; only GetHead
	/// moves it. With 5 heads and index 4 it returns heads[0].
	/// </summary>
	public Sprite GetNextHead(){
		int newIndex = currentHeadIndex+1;
		if (newIndex >= heads.Count) {
			newIndex = 0;
		}
		return heads [newIndex];
	}

	/// <summary>
	/// Mirror of GetNextHead: index 0 wraps to the last head, and currentHeadIndex stays put.
	/// </summary>
	public Sprite GetPreviousHead(){
		int newIndex = currentHeadIndex-1;
		if (newIndex < 0) {
			newIndex = heads.Count - 1;
		}
		return heads [newIndex];
	}

	/// <summary>
	/// Advances through colorHeads and wraps: with 3 entries, index 2 becomes 0. The name argument
	/// is not read, and colorHeads must be non-empty, so a GetHead call comes first.
	/// </summary>
	public Sprite GetNextColorHead(string name){
		headColorIndex++;
		headColorIndex = headColorIndex < colorHeads.Count ? headColorIndex : 0;
		return colorHeads [headColorIndex];
	}

	/// <summary>
	/// Only sprites whose names contain "_a" arrive here; the first letter picks the list, and
	/// names starting with any other letter are dropped.
	/// </summary>
	private void AddToScrollList(Sprite spr){
		if(spr.name.StartsWith("t")){
			scrollTops.Add(spr);
		}
		else if(spr.name.StartsWith("b")){
			scrollbottoms.Add (spr);
		}
		else if(spr.name.StartsWith("n")){
			scrollNecklace.Add (spr);
		}
		else if(spr.name.StartsWith("s")){
			scrollShoes.Add (spr);
		}
		else if(spr.name.StartsWith("d")){
			scrollHeads.Add (spr);
		}
		else if(spr.name.StartsWith("a")){
			scrollAccessories.Add (spr);
		}
	}

	private void AddToMainList(Sprite spr){
		// Dictionary.Add throws on a name seen before, so sprite names must be unique across all
		// sheets; the throw stops the loading coroutine before isDoneResources is set.
		allSprites.Add (spr.name, spr);
		if(spr.name.StartsWith("t")){
			var type = DressType.LongTops;
			// "X" is tested before "Y", so a name holding both is a short top; a name with neither
			// is a long top.
			if(spr.name.Contains("X")){
				type = DressType.ShortTops;
			}
			else if(spr.name.Contains("Y")){
				type = DressType.MediumTops;
			}
			topDresses.Add(GenerateDefaultDress(spr,type));						
		}
		else if(spr.name.StartsWith("b")){
			var type = DressType.ShortBottoms;
			if (spr.name.Contains ("P")) {
				type = DressType.LongBottoms;
				pantBottomDresses.Add (GenerateDefaultDress (spr, type));
			}
			bottomDresses.Add(GenerateDefaultDress(spr,type));	
		}
		else if(spr.name.StartsWith("d")){
			// Four-character "d" names are bodies; longer ones split on the second-to-last
			// character, where "0" marks a base head.
			if (spr.name.Length == 4) {
				bodies.Add (spr);
			} else {
				if (spr.name.Substring (spr.name.Length - 2, 1).Equals ("0")) {
					heads.Add (spr);	
				} else {
					AllColorHeads.Add (spr);
				}				
			}	
		}
		else if(spr.name.StartsWith("a")){
			accessoriesDresses.Add(GenerateDefaultDress(spr,DressType.Accessories));								
		}
		else if(spr.name.StartsWith("n")){
			necklaceDresses.Add(GenerateDefaultDress(spr, DressType.Necklace));								
		}
		else if(spr.name.StartsWith("s")){
			shoesDresses.Add(GenerateDefaultDress(spr, DressType.LongShoes));
		}
	}

	/// <summary>
	/// Wraps one sprite as a single-piece Dress with no texture, zero offsets and unit scales; each
	/// call takes the next id from dressId.
	/// </summary>
	private Dress GenerateDefaultDress(Sprite spr, DressType type){
		DressItem[] ditems = new DressItem[]{
			new DressItem(spr.name,null,Vector2.zero, Vector2.one, Vector2.zero,Vector2.one,Vector2.zero, Vector2.one, null),
		};
		Dress d = new Dress (ditems, false, 0, type);
		d.dressId = (dressId++).ToString();
		return d;
	}

	/// <summary>
	/// Builds one child named "item0" at the parent's origin. allSprites must hold spriteName,
	/// otherwise the lookup throws KeyNotFoundException.
	/// </summary>
	private void SetDefaultItem(string spriteName, Transform parent, int sOrder){
		var dressItem1 = new GameObject("item0");
		dressItem1.layer = dressLayerId;		// Layer for GUI Elements
		SpriteRenderer sRenderer = dressItem1.AddComponent<SpriteRenderer>();
		sRenderer.sprite = allSprites[spriteName];
		dressItem1.transform.SetParent (parent);			
		dressItem1.transform.localPosition = Vector3.zero;
		sRenderer.sortingLayerName = "DressingScene";
		sRenderer.sortingOrder = sOrder;
	}


	/// <summary>
	/// Builds one child per piece of a saved design: the piece sprite with its own material
	/// instance carrying the chosen texture, then its embellishments, then the saved doll position
	/// and scale. Each piece name must be in allSprites, which LoadDressItemSprites ensures for
	/// designs read from the file.
	/// </summary>
	private void SetEditedDressItems(Dress d, Transform parent, int sortingOrder){
		for (int i = 0; i < d.dressItems.Length; i++) {
			//Dress add
			DressItem di = d.dressItems [i];
			GameObject dressItem1 = new GameObject ("item" + i);
			dressItem1.layer = dressLayerId;			// Layer for GUI Elements
			SpriteRenderer sRenderer = dressItem1.AddComponent<SpriteRenderer> ();
			sRenderer.sprite = allSprites[di.itemName];
			//Training: Parenting Dress in the scene
			sRenderer.transform.SetParent (parent);
			sRenderer.sortingLayerName = "DressingScene";
			sRenderer.sortingOrder = sortingOrder;

			//Training: Textures or colors applied on dress
			string texturePath = di.appliedTexture;
			// appliedTexture is read with Contains, so it must be set; names containing "color"
			// load from the Color folder and all others from Fabric. A missing resource gives a
			// null texture.
			if (texturePath.Contains ("color")) {
				texturePath = "Color/" + texturePath;
			} else {
				texturePath = "Fabric/" + texturePath;
			}
			Texture texture = Resources.Load<Texture> (texturePath);
			// Instantiating materialPrefab gives each piece its own material, so setting the
			// texture here does not change other pieces.
			sRenderer.material = Instantiate (materialPrefab);
			sRenderer.material.SetTexture ("_DetailAlbedoMap", texture);
			sRenderer.material.EnableKeyword ("_DetailAlbedoMap");

			//Training: Embels ON the dress
			if (di.Embels != null && di.Embels.Length > 0) {
				// Each piece gets at most one mask and one swatch, created on the first
				// embellishment that needs each and shared by all later ones.
				GameObject mask = null;
				GameObject swatch = null;
				SpriteMask spriteMask = null;
				for (int j = 0; j < di.Embels.Length; j++) {
					var embel = di.Embels [j];
					GameObject g = new GameObject (embel.EmbelName);
					SpriteRenderer gSR = g.AddComponent<SpriteRenderer> ();
					gSR.sprite = GetEmbelSprite (embel.EmbelName);
					gSR.sortingLayerName = "DressingScene";
					// One above the piece, so embellishments draw over it.
					gSR.sortingOrder = sRenderer.sortingOrder + 1;
					g.layer = dressLayerId;			// Layer for GUI Elements
					// Blended embellishments go under the mask object, whose mask sprite is the
					// piece sprite, so they are clipped to the piece's outline; the others go
					// under the swatch without clipping.
					if (embel.Blend) {
						if (mask == null) {
							mask = new GameObject ("mask");
							mask.transform.SetParent (dressItem1.transform);
							mask.transform.localPosition = Vector3.zero;
							spriteMask = mask.AddComponent<SpriteMask> ();
							spriteMask.type = SpriteMask.Type.Sprite;
							spriteMask.sprite = allSprites[di.itemName];
					
							mask.transform.GetComponent<SpriteRenderer> ().sortingLayerName = "DressingScene";
							mask.layer = dressLayerId;			// Layer for GUI Elements
							spriteMask.updateMask ();
						}
						g.transform.SetParent (mask.transform);
						spriteMask.updateSprites (g.transform);
					} else {
						if (swatch == null) {
							swatch = new GameObject ("swatch");
							swatch.transform.SetParent (dressItem1.transform);
							swatch.transform.localPosition = Vector3.zero;
						}
						g.transform.SetParent (swatch.transform);
					}
					// Set after parenting, so the saved position is relative to the mask or
					// swatch, both of which sit at the piece origin.
					g.transform.localPosition = embel.Position ();
				}
			}

			//Training: Saving item in doll
			dressItem1.transform.localPosition = di.DollPosition ();
			// Applied after all children exist; the embellishments move and scale with the piece.
			dressItem1.transform.localScale = di.DollScale ();
		}

	}

	/// <summary>
	/// Each piece not yet loaded is loaded from the folder for the device class, so a piece that
	/// two saved dresses share is added once. A missing resource leaves s null and throws on s.name.
	/// </summary>
	private void LoadDressItemSprites(Dress d){
		for (int i = 0; i < d.dressItems.Length; i++) {
			if (!allSprites.ContainsKey (d.dressItems [i].itemName)) {
				Sprite s = null;
				// The folder follows the device class; any class other than HD, HDPlus, IPad and
				// Tabs uses NHD.
				if(Helper.Device == DeviceResolutionTypes.HD || Helper.Device == DeviceResolutionTypes.HDPlus){
					s = Resources.Load<Sprite> ("HD/DesignStudio/WhiteDressPieces/" + d.dressItems [i].itemName);
				}
				else if(Helper.Device == DeviceResolutionTypes.IPad || Helper.Device == DeviceResolutionTypes.Tabs){
					s = Resources.Load<Sprite> ("IPad/DesignStudio/WhiteDressPieces/" + d.dressItems [i].itemName);
				}
				else{
					s = Resources.Load<Sprite> ("NHD/DesignStudio/WhiteDressPieces/" + d.dressItems [i].itemName);
				}
				allSprites.Add (s.name, s);
			}
		}
	}

	/// <summary>
	/// Exact-name search in the embellishment sheet; null when the sheet is not yet loaded or the
	/// name is absent, which leaves the renderer without a sprite.
	/// </summary>
	private Sprite GetEmbelSprite(string name){
		Sprite s = null;
		if (EmbelSprites != null) {
			for (int i = 0; i < EmbelSprites.Length; i++) {
				if (EmbelSprites [i].name.Equals (name)) {
					s = EmbelSprites [i];
					break;
				}
			}
		}
		return s;
	}

	/// <summary>
	/// Holds the current sheet during loading and is overwritten for each sheet.
	/// </summary>
	Sprite[] arr;
	/// <summary>
	/// isDoneResources turns true once every sheet and the embellishments are loaded; isDoneEdited
	/// turns true once the saved designs are appended. NonSerialized keeps both out of Unity's
	/// serialized data.
	/// </summary>
	[NonSerialized]
	public bool isDoneResources=false;
	[NonSerialized]
	public bool isDoneEdited=false;

	/// <summary>
	/// Loads each sheet for the device class, sorts every sprite into the lists and yields to
	/// spread the work over frames.
	/// </summary>
	IEnumerator LoadSpritesFromResources(){
		isDoneResources = false;
		// HD and HDPlus keep this sixteen-sheet list; NHD uses seven sheets and IPad and Tabs
		// eleven, with folder paths that differ per class.
		string[] sheetNames = new string[]{"DRoom00","DRoom01","DRoom02","DRoom03","DRoom04","DRoom05","DRoom06","DRoom07","DRoom08","DRoom09","DRoom010","DRoom011","DRoom012","DRoom013","DRoom014","DRoom015"};
		if(Helper.Device == DeviceResolutionTypes.NHD){
			sheetNames = new string[]{"DRoom00","DRoom01","DRoom02","DRoom03","DRoom10","DRoom11","DRoom12"};	
		}
		else if(Helper.Device == DeviceResolutionTypes.IPad || Helper.Device == DeviceResolutionTypes.Tabs){
			sheetNames = new string[]{"DRoom00","DRoom01","DRoom02","DRoom03","DRoom04","DRoom05","DRoom10","DRoom11","DRoom12","DRoom13","DRoom14"};	
		}
		for(int i=0; i < sheetNames.Length; i++){
			if (Helper.Device == DeviceResolutionTypes.HD || Helper.Device == DeviceResolutionTypes.HDPlus) {
				arr = Resources.LoadAll<Sprite> ("HD/HDNewTwo/DressingRoom/" + sheetNames[i]);
			} else if (Helper.Device == DeviceResolutionTypes.NHD) {
				arr = Resources.LoadAll<Sprite> ("NHD/DressingRoom/" + sheetNames[i]);
			}  else if(Helper.Device == DeviceResolutionTypes.IPad || Helper.Device == DeviceResolutionTypes.Tabs){
				arr = Resources.LoadAll<Sprite> ("IPad/DressingRoom/" + sheetNames[i]);
			}

			for (int j = 0; j < arr.Length; j++) {
				// Sprites with "_a" in their names only feed the scroll lists and never enter
				// allSprites, so they cannot be built as dress items.
				if (!arr [j].name.Contains ("_a")) {
					AddToMainList (arr [j]);	
				} else {
					AddToScrollList (arr [j]);
				}
				// Yields at j 0, 5, 10 and so on, so a 12-sprite sheet spends three frames in this
				// loop plus one after it.
				if (j % 5 == 0) {
					yield return null;
				}
			}
			yield return null;
		}
		yield return null;
		// Embellishments come from one folder shared by all device classes and are loaded only
		// after all sheets, so saved designs needing them wait on the flag below.
		EmbelSprites = Resources.LoadAll<Sprite> ("DesignStudio/Embelishments/Embels");
		isDoneResources = true;
	}

	void Update(){
	}

	/// <summary>
	/// Runs each time saved designs must be shown: waits for the sheets, removes earlier saved
	/// designs, then reads Dresses.xml and appends each design whose id ends in "E" to its
	/// category, loading its piece sprites. The file must exist in persistentDataPath; if opening
	/// or parsing it throws, the coroutine stops with isDoneEdited still false.
	/// </summary>
	public IEnumerator LoadSpritesFromEditedDress(){
		isDoneEdited = false;
		while (!isDoneResources) {
			yield return null;
		}
		// The lists outlive the scene: designs added by an earlier visit are dropped first, so
		// each design in the file is listed once and a deleted one no more.
		foreach (List<Dress> list in new List<Dress>[]{topDresses, bottomDresses, pantBottomDresses, accessoriesDresses, necklaceDresses, shoesDresses}) {
			list.RemoveAll (d => d.dressId.EndsWith ("E"));
		}
		XmlSerializer serializer = new XmlSerializer(typeof(AllDresses));
		TextReader reader = new StreamReader(Application.persistentDataPath+"/Dresses.xml");
		AllDresses allDresses = (AllDresses)serializer.Deserialize(reader);
		reader.Close();
		// Saved long bottoms go into both the bottom and pant carousels as one shared object.
		for (int i = 0; i < allDresses.LongBottoms.Length; i++) {
			Dress d = allDresses.LongBottoms [i];
			if (d.dressId.EndsWith ("E")) {
				bottomDresses.Add (d);
				pantBottomDresses.Add (d);
				LoadDressItemSprites (d);
			}
		}
		// A yield between categories spreads the work over frames.
		yield return null;
		for (int i = 0; i < allDresses.Accessories.Length; i++) {
			Dress d = allDresses.Accessories [i];
			if (d.dressId.EndsWith ("E")) {
				accessoriesDresses.Add (d);				
				LoadDressItemSprites (d);
			}
		}
		yield return null;
		// Long and short shoes share shoesDresses, as the three top types share topDresses.
		for (int i = 0; i < allDresses.LongShoes.Length; i++) {
			Dress d = allDresses.LongShoes [i];
			if (d.dressId.EndsWith ("E")) {
				shoesDresses.Add (d);
				LoadDressItemSprites (d);
			}
		}
		yield return null;
		for (int i = 0; i < allDresses.LongTops.Length; i++) {
			Dress d = allDresses.LongTops [i];
			if (d.dressId.EndsWith ("E")) {
				topDresses.Add (d);
				LoadDressItemSprites (d);
			}
		}
		yield return null;
		for (int i = 0; i < allDresses.MediumTops.Length; i++) {
			Dress d = allDresses.MediumTops [i];
			if (d.dressId.EndsWith ("E")) {
				topDresses.Add (d);
				LoadDressItemSprites (d);
			}
		}
		yield return null;
		for (int i = 0; i < allDresses.Necklace.Length; i++) {
			Dress d = allDresses.Necklace [i];
			if (d.dressId.EndsWith ("E")) {
				necklaceDresses.Add (d);
				LoadDressItemSprites (d);
			}
		}
		yield return null;
		for (int i = 0; i < allDresses.ShortBottoms.Length; i++) {
			Dress d = allDresses.ShortBottoms [i];
			if (d.dressId.EndsWith ("E")) {
				bottomDresses.Add (d);
				LoadDressItemSprites (d);
			}
		}
		yield return null;
		for (int i = 0; i < allDresses.ShortShoes.Length; i++) {
			Dress d = allDresses.ShortShoes [i];
			if (d.dressId.EndsWith ("E")) {
				shoesDresses.Add (d);
				LoadDressItemSprites (d);
			}
		}
		yield return null;
		for (int i = 0; i < allDresses.ShortTops.Length; i++) {
			Dress d = allDresses.ShortTops [i];
			if (d.dressId.EndsWith ("E")) {
				topDresses.Add (d);
				LoadDressItemSprites (d);
			}
		}
		isDoneEdited = true;
		// In the doll selection scene the loading panel there is hidden once the designs are in;
		// in other scenes only the flag changes.
		if (Application.loadedLevelName.Equals (Helper.DollSelectionScene)) {
			DollSelectionManager.Instance.LoadingPanel.SetActive (false);
		}
	}


	//-------------------- GET METHOD ----------------//

	public Transform[] GetInitialTop(int sortingOrder){
		// Chooses the centre top and builds it with its two neighbours: index 0 is the previous
		// top, 1 the centre and 2 the next. A top being tried on is used and located by id; a
		// bottom being tried on picks the last ShortTops entry; a selected doll top picks the last
		// top whose first piece contains that name; otherwise a random top is picked. topDresses
		// must be non-empty.
		Transform[] initial = new Transform[3];
		Dress d = new Dress ();
		if(Helper.TryOnDress.type == (int)DressType.LongTops || Helper.TryOnDress.type ==(int)DressType.MediumTops || Helper.TryOnDress.type ==(int)DressType.ShortTops){
			d = Helper.TryOnDress;
		}
		if (d.dressId.Equals("0")) {
			if (Helper.TryOnDress.type == (int)DressType.LongBottoms || Helper.TryOnDress.type == (int)DressType.ShortBottoms) {
				for (int i = 0; i < topDresses.Count; i++) {
					if (topDresses [i].type == (int)DressType.ShortTops) {
						currentTopIndex = i;
						d = topDresses [currentTopIndex];
					}
				}
			} else if (!Helper.selectedDollTopName.Equals (string.Empty)) {
				for (int i = 0; i < topDresses.Count; i++) {
					if (topDresses[i].dressItems[0].itemName.Contains(Helper.selectedDollTopName)) {
						currentTopIndex = i;
						d = topDresses[currentTopIndex];
					} 					
				}
			}
		} else {
			for (int i = 0; i < topDresses.Count; i++) {
				if (topDresses [i].dressId.Equals (d.dressId)) {
					currentTopIndex = i;
					break;
				}
			}
		}
		// Random.Range with int arguments excludes the upper bound, so the index lies from 0 to
		// Count minus one.
		if (d.dressId.Equals("0")) {
			currentTopIndex = UnityEngine.Random.Range (0, topDresses.Count);
			d = topDresses [currentTopIndex];
		}
		GameObject g = new GameObject ("dress");
		// Default ids like "1000" are four characters and draw a single sprite; longer ids are
		// saved designs built with textures and embellishments.
		if (d.dressId.Length < 6) {
			SetDefaultItem (d.dressItems [0].itemName, g.transform, sortingOrder);
		} else {
			SetEditedDressItems (d, g.transform,sortingOrder);												
		}
		initial[1] = g.transform;
		// GetPreviousTop and GetNextTop move currentTopIndex before building its neighbour, so it is
		// first set one step the other way: the previews are the items beside the centre, which stays
		// current afterwards.
		int oldCurrentIndex = currentTopIndex;
		// Example: with 5 tops and centre 2, the index becomes 3, GetPreviousTop moves it to 2 and
		// builds top 1; then it becomes 1, GetNextTop moves it to 2 and builds top 3; finally it
		// is restored to 2.
		currentTopIndex = (oldCurrentIndex + 1) % topDresses.Count;
		initial[0] = GetPreviousTop(sortingOrder);
		currentTopIndex = (oldCurrentIndex + topDresses.Count - 1) % topDresses.Count;
		initial[2] = GetNextTop(sortingOrder);
		currentTopIndex = oldCurrentIndex;
		// Both selection inputs are reset so a later call falls back to its other choices; this is
		// the only method here that resets Helper.TryOnDress, so the other GetInitial methods see
		// the try-on only if they run before it.
		Helper.TryOnDress = new Dress ();
		Helper.selectedDollTopName = string.Empty;
		return initial;
	}

	/// <summary>
	/// Moves currentTopIndex one forward with wrap-around and returns a new item for the top one
	/// beyond it, the one entering the carousel. With 5 tops and index 4, the index becomes 0 and
	/// top 1 is built.
	/// </summary>
	public Transform GetNextTop(int sOrder){
		currentTopIndex = currentTopIndex + 1 < topDresses.Count ? currentTopIndex + 1 : 0;
		int newIndex = currentTopIndex+1;
		if (newIndex >= topDresses.Count) {
			newIndex = 0;
		}
		Dress dr = topDresses [newIndex];
		GameObject g = new GameObject ("dress");
		if (dr.dressId.Length < 6) {
			SetDefaultItem (dr.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (dr, g.transform,sOrder);												
		}
		return g.transform;
	}

	/// <summary>
	/// Mirror of GetNextTop: with index 0 and 5 tops, the index becomes 4 and top 3 is built.
	/// </summary>
	public Transform GetPreviousTop(int sOrder){		
		currentTopIndex = currentTopIndex - 1 < 0 ? topDresses.Count-1 : currentTopIndex - 1;
		int newIndex = currentTopIndex-1;
		if (newIndex < 0) {
			newIndex = topDresses.Count-1;
		}
		Dress dr = topDresses [newIndex];
		GameObject g = new GameObject ("dress");
		if (dr.dressId.Length < 6) {
			SetDefaultItem (dr.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (dr, g.transform,sOrder);												
		}
		return g.transform;
	}
		
	/// <summary>
	/// Builds the first top whose first piece name contains name, drawing only that piece as a
	/// default item even for a saved design; currentTopIndex is not changed.
	/// </summary>
	public Transform GetTop(string name, int sOrder){
		Dress d = new Dress ();
		d.dressId = "0";
		for (int i = 0; i < topDresses.Count; i++) {
			if (topDresses[i].dressItems[0].itemName.Contains(name)) {
				d = topDresses[i];
				break;
			}
		}
		GameObject g = new GameObject ("dress");
		SetDefaultItem (d.dressItems[0].itemName, g.transform, sOrder);
		return g.transform;
	}

	/// <summary>
	/// Same three-item layout as GetInitialTop. A shoe being tried on is located by id; otherwise
	/// the first shoe whose first piece contains the selected name is used, or a random one when no
	/// name is set.
	/// </summary>
	public Transform[] GetInitialShoe(int sOrder){
		Transform[] initial = new Transform[3];

		Dress d = new Dress ();
		if(Helper.TryOnDress.type == (int)DressType.ShortShoes || Helper.TryOnDress.type ==(int)DressType.LongShoes){
			d = Helper.TryOnDress;
		}
		if (d.dressId.Equals("0")) {
			if (Helper.selectedShoesName.Equals (string.Empty)) {
				currentShoesIndex = UnityEngine.Random.Range (0, shoesDresses.Count);
				d = shoesDresses [currentShoesIndex];				
			} else {
				for (int i = 0; i < shoesDresses.Count; i++) {
					if (shoesDresses[i].dressItems[0].itemName.Contains(Helper.selectedShoesName)) {
						currentShoesIndex = i;
						d = shoesDresses[currentShoesIndex];
						break;
					}
				}
			}
		} else {
			for (int i = 0; i < shoesDresses.Count; i++) {
				if (shoesDresses [i].dressId.Equals (d.dressId)) {
					currentShoesIndex = i;
					break;
				}
			}
		}
		GameObject g = new GameObject ("dress");
		// Here ids under five characters count as default while the neighbour methods use six;
		// both limits fit the four-character default ids.
		if (d.dressId.Length < 5) {
			SetDefaultItem (d.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (d, g.transform,sOrder);												
		}
		initial[1] = g.transform;
		int oldCurrentIndex = currentShoesIndex;
		currentShoesIndex = (oldCurrentIndex + 1) % shoesDresses.Count;
		initial[0] = GetPreviousShoes(sOrder);
		currentShoesIndex = (oldCurrentIndex + shoesDresses.Count - 1) % shoesDresses.Count;
		initial[2] = GetNextShoes(sOrder);
		currentShoesIndex = oldCurrentIndex;
		// Only the shoe name is cleared; the try-on stays for the later GetInitial calls.
		Helper.selectedShoesName = string.Empty;
		return initial;
	}

	/// <summary>
	/// Same stepping as GetNextTop, over shoesDresses.
	/// </summary>
	public Transform GetNextShoes(int sOrder){
		currentShoesIndex = currentShoesIndex + 1 < shoesDresses.Count ? currentShoesIndex + 1 : 0;
		int newIndex = currentShoesIndex+1;
		if (newIndex >= shoesDresses.Count) {
			newIndex = 0;
		}
		Dress dr = shoesDresses [newIndex];
		GameObject g = new GameObject ("dress");
		if (dr.dressId.Length < 6) {
			SetDefaultItem (dr.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (dr, g.transform,sOrder);												
		}
		return g.transform;
	}

	public Transform GetPreviousShoes(int sOrder){
		currentShoesIndex = currentShoesIndex - 1 < 0 ? shoesDresses.Count-1 : currentShoesIndex - 1;
		int newIndex = currentShoesIndex-1;
		if (newIndex < 0) {
			newIndex = shoesDresses.Count-1;
		}
		Dress dr = shoesDresses [newIndex];
		GameObject g = new GameObject ("dress");
		if (dr.dressId.Length < 6) {
			SetDefaultItem (dr.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (dr, g.transform,sOrder);												
		}
		return g.transform;
	}

	public Transform GetShoes(string name, int sOrder){
		Dress d = new Dress ();
		d.dressId = "0";
		for (int i = 0; i < shoesDresses.Count; i++) {
			if (shoesDresses[i].dressItems[0].itemName.Contains(name)) {
				d = shoesDresses[i];
				break;
			}
		}
		GameObject g = new GameObject ("dress");
		SetDefaultItem (d.dressItems[0].itemName, g.transform, sOrder);
		return g.transform;
	}


	/// <summary>
	/// Same three-item layout as GetInitialShoe, with the try-on used only when it is a necklace.
	/// </summary>
	public Transform[] GetInitialNecklace(int sOrder){
		Transform[] initial = new Transform[3];
		Dress d = new Dress ();
		if(Helper.TryOnDress.type == (int)DressType.Necklace){
			d = Helper.TryOnDress;
		}
		if (d.dressId.Equals("0")) {
			if (Helper.selectedNecklaceName.Equals (string.Empty)) {
				currentNecklaceIndex = UnityEngine.Random.Range (0, necklaceDresses.Count);
				d = necklaceDresses [currentNecklaceIndex];				
			} else {
				for (int i = 0; i < necklaceDresses.Count; i++) {
					if (necklaceDresses[i].dressItems[0].itemName.Contains(Helper.selectedNecklaceName)) {
						currentNecklaceIndex = i;
						d = necklaceDresses[currentNecklaceIndex];
						break;
					}
				}
			}
		}
		else {
			for (int i = 0; i < necklaceDresses.Count; i++) {
				if (necklaceDresses [i].dressId.Equals (d.dressId)) {
					currentNecklaceIndex = i;
					break;
				}
			}
		}
		GameObject g = new GameObject ("dress");
		if (d.dressId.Length < 5) {
			SetDefaultItem (d.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (d, g.transform,sOrder);												
		}
		initial[1] = g.transform;
		int oldCurrentIndex = currentNecklaceIndex;
		currentNecklaceIndex = (oldCurrentIndex + 1) % necklaceDresses.Count;
		initial[0] = GetPreviousNecklace(sOrder);
		currentNecklaceIndex = (oldCurrentIndex + necklaceDresses.Count - 1) % necklaceDresses.Count;
		initial[2] = GetNextNecklace(sOrder);
		currentNecklaceIndex = oldCurrentIndex;
		// With no necklace preselected or tried on, the randomly chosen centre necklace is built and
		// then hidden, so the doll starts without one while the carousel still has neighbours.
		if (Helper.selectedNecklaceName.Equals (string.Empty) && Helper.TryOnDress.type != (int)DressType.Necklace) {
			initial [1].gameObject.SetActive (false);
		}
		Helper.selectedNecklaceName = string.Empty;
		return initial;
	}

	public Transform GetNextNecklace(int sOrder){
		currentNecklaceIndex = currentNecklaceIndex + 1 < necklaceDresses.Count ? currentNecklaceIndex + 1 : 0;
		int newIndex = currentNecklaceIndex+1;
		if (newIndex >= necklaceDresses.Count) {
			newIndex = 0;
		}
		Dress dr = necklaceDresses [newIndex];
		GameObject g = new GameObject ("dress");
		if (dr.dressId.Length < 6) {
			SetDefaultItem (dr.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (dr, g.transform,sOrder);												
		}
		return g.transform;
	}

	public Transform GetPreviousNecklace(int sOrder){
		currentNecklaceIndex = currentNecklaceIndex - 1 < 0 ? necklaceDresses.Count-1 : currentNecklaceIndex - 1;
		int newIndex = currentNecklaceIndex-1;
		if (newIndex < 0) {
			newIndex = necklaceDresses.Count-1;
		}
		Dress dr = necklaceDresses [newIndex];
		GameObject g = new GameObject ("dress");
		if (dr.dressId.Length < 6) {
			SetDefaultItem (dr.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (dr, g.transform,sOrder);												
		}
		return g.transform;
	}

	public Transform GetNecklace(string name, int sOrder){
		Dress d = new Dress ();
		d.dressId = "0";
		for (int i = 0; i < necklaceDresses.Count; i++) {
			if (necklaceDresses[i].dressItems[0].itemName.Contains(name)) {
				d = necklaceDresses[i];
				break;
			}
		}
		GameObject g = new GameObject ("dress");
		SetDefaultItem (d.dressItems[0].itemName, g.transform, sOrder);
		return g.transform;
	}


	/// <summary>
	/// Same three-item layout. The selected name only chooses the index; when nothing matches, the
	/// index's previous value is used.
	/// </summary>
	public Transform[] GetInitialAccessories(int sOrder){
		Transform[] initial = new Transform[3];
		Dress d = new Dress ();
		if(Helper.TryOnDress.type == (int)DressType.Accessories){
			d = Helper.TryOnDress;
		}
		if (d.dressId.Equals("0")) {
			if (Helper.selectedAccessoriesName.Equals (string.Empty)) {
				currentAccessoriesIndex = UnityEngine.Random.Range (0, accessoriesDresses.Count);
			} else {
				for (int i = 0; i < accessoriesDresses.Count; i++) {
					if (accessoriesDresses[i].dressItems[0].itemName.Contains(Helper.selectedAccessoriesName)) {
						currentAccessoriesIndex = i;
						break;
					}
				}
			}
			// Read after either branch, so the random or matched index decides the centre;
			// accessoriesDresses must be non-empty.
			d = accessoriesDresses[currentAccessoriesIndex];
		}
		else {
			for (int i = 0; i < accessoriesDresses.Count; i++) {
				if (accessoriesDresses [i].dressId.Equals (d.dressId)) {
					currentAccessoriesIndex = i;
					break;
				}
			}
		}
		GameObject g = new GameObject ("dress");
		if (d.dressId.Length < 5) {
			SetDefaultItem (d.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (d, g.transform,sOrder);												
		}
		initial[1] = g.transform;
		int oldCurrentIndex = currentAccessoriesIndex;
		currentAccessoriesIndex = (oldCurrentIndex + 1) % accessoriesDresses.Count;
		initial[0] = GetPreviousAccessories(sOrder);
		currentAccessoriesIndex = (oldCurrentIndex + accessoriesDresses.Count - 1) % accessoriesDresses.Count;
		initial[2] = GetNextAccessories(sOrder);
		currentAccessoriesIndex = oldCurrentIndex;
		Helper.selectedAccessoriesName = string.Empty;
		return initial;
	}

	/// <summary>
	/// Same stepping as GetNextTop, over accessoriesDresses.
	/// </summary>
	public Transform GetNextAccessories(int sOrder){
		currentAccessoriesIndex = currentAccessoriesIndex + 1 < accessoriesDresses.Count ? currentAccessoriesIndex + 1 : 0;
		int newIndex = currentAccessoriesIndex+1;
		if (newIndex >= accessoriesDresses.Count) {
			newIndex = 0;
		}
		Dress dr = accessoriesDresses [newIndex];
		GameObject g = new GameObject ("dress");
		if (dr.dressId.Length < 6) {
			SetDefaultItem (dr.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (dr, g.transform,sOrder);												
		}
		return g.transform;
	}

	public Transform GetPreviousAccessories(int sOrder){
		currentAccessoriesIndex = currentAccessoriesIndex - 1 < 0 ? accessoriesDresses.Count-1 : currentAccessoriesIndex - 1;
		int newIndex = currentAccessoriesIndex-1;
		if (newIndex < 0) {
			newIndex = accessoriesDresses.Count-1;
		}
		Dress dr = accessoriesDresses [newIndex];
		GameObject g = new GameObject ("dress");
		if (dr.dressId.Length < 6) {
			SetDefaultItem (dr.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (dr, g.transform,sOrder);												
		}
		return g.transform;
	}

	/// <summary>
	/// The first match on the piece name wins; the item is drawn as a single default sprite.
	/// </summary>
	public Transform GetAccessories(string name, int sOrder){
		Dress d = new Dress ();
		d.dressId = "0";
		for (int i = 0; i < accessoriesDresses.Count; i++) {
			if (accessoriesDresses[i].dressItems[0].itemName.Contains(name)) {
				d = accessoriesDresses[i];
				break;
			}
		}
		GameObject g = new GameObject ("dress");
		SetDefaultItem (d.dressItems[0].itemName, g.transform, sOrder);
		return g.transform;
	}


	/// <summary>
	/// Case-insensitive Contains search over all bottoms; returns null when nothing matches, so
	/// callers must check the result. currentAllBottomIndex is not changed.
	/// </summary>
	public Transform GetAllBottom(string name, int sOrder){
		name = name.ToLower ();
		Dress d = new Dress ();
		d.dressId = "0";
		for (int i = 0; i < bottomDresses.Count; i++) {
			string dressName = bottomDresses [i].dressItems [0].itemName.ToLower ();
			if (dressName.Contains (name)) {
				d = bottomDresses [i];
				Debug.Log (d.dressId);
				break;
			} 
		}
		// The placeholder id "0" marks that no bottom was found.
		if (!d.dressId.Equals ("0")) {
			GameObject g = new GameObject ("dress");
			SetDefaultItem (d.dressItems [0].itemName, g.transform, sOrder);
			return g.transform;
		}
		return null;
	}
		


	/// <summary>
	/// A try-on bottom of type 4 or 5 is looked up by id, so the neighbours are the items beside it.
	/// A name search needs an exact match, and the last match wins.
	/// </summary>
	public Transform[] GetInitialAllBottoms(int sOrder){
		Transform[] initial = new Transform[3];
		Dress d = new Dress ();
		if(Helper.TryOnDress.type == (int)DressType.LongBottoms || Helper.TryOnDress.type == (int)DressType.ShortBottoms){
			d = Helper.TryOnDress;
		}
		if (d.dressId.Equals("0")) {
			if (!Helper.selectedBottomName.Equals (string.Empty)) {
				for (int i = 0; i < bottomDresses.Count; i++) {
					if (bottomDresses [i].dressItems [0].itemName.Equals (Helper.selectedBottomName)) {
						d = bottomDresses [i];
						currentAllBottomIndex = i;
					}
				}
			} else {
				currentAllBottomIndex = UnityEngine.Random.Range (0, bottomDresses.Count);
				d = bottomDresses [currentAllBottomIndex];				
			}
		} else {
			for (int i = 0; i < bottomDresses.Count; i++) {
				if (bottomDresses [i].dressId.Equals (d.dressId)) {
					currentAllBottomIndex = i;
					break;
				}
			}
		}
		GameObject g = new GameObject ("dress");
		if (d.dressId.Length < 6) {
			SetDefaultItem (d.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (d, g.transform,sOrder);												
		}
		initial[1] = g.transform;
		int oldCurrentIndex = currentAllBottomIndex;
		currentAllBottomIndex = (oldCurrentIndex + 1) % bottomDresses.Count;
		initial[0] = GetPreviousAllBottom(sOrder);
		currentAllBottomIndex = (oldCurrentIndex + bottomDresses.Count - 1) % bottomDresses.Count;
		initial[2] = GetNextAllBottom(sOrder);
		currentAllBottomIndex = oldCurrentIndex;
		Helper.selectedBottomName = string.Empty;
		return initial;
	}

	/// <summary>
	/// Mirror of GetNextAllBottom over bottomDresses, which holds both short and long bottoms.
	/// </summary>
	public Transform GetPreviousAllBottom(int sOrder){
		currentAllBottomIndex = currentAllBottomIndex - 1 < 0 ? bottomDresses.Count-1 : currentAllBottomIndex - 1;
		int newIndex = currentAllBottomIndex-1;
		if (newIndex < 0) {
			newIndex = bottomDresses.Count-1;
		}
		Dress dr = bottomDresses [newIndex];
		GameObject g = new GameObject ("dress");
		if (dr.dressId.Length < 6) {
			SetDefaultItem (dr.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (dr, g.transform,sOrder);												
		}
		return g.transform;
	}

	public Transform GetNextAllBottom(int sOrder){
		currentAllBottomIndex = currentAllBottomIndex + 1 < bottomDresses.Count ? currentAllBottomIndex + 1 : 0;
		int newIndex = currentAllBottomIndex+1;
		if (newIndex >= bottomDresses.Count) {
			newIndex = 0;
		}
		Dress dr = bottomDresses [newIndex];
		GameObject g = new GameObject ("dress");
		if (dr.dressId.Length < 6) {
			SetDefaultItem (dr.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (dr, g.transform,sOrder);												
		}
		return g.transform;
	}

	/// <summary>
	/// Same as GetAllBottom but over the pant list only, and it logs every compared name.
	/// </summary>
	public Transform GetPantBottom(string name, int sOrder){
		name = name.ToLower ();
		Dress d = new Dress ();
		d.dressId = "0";
		for (int i = 0; i < pantBottomDresses.Count; i++) {
			string dressName = pantBottomDresses [i].dressItems [0].itemName.ToLower ();
			Debug.Log (name + " : " + dressName);
			if (dressName.Contains (name)) {
				d = pantBottomDresses [i];
				break;
			}
		}
		if (!d.dressId.Equals ("0")) {
			GameObject g = new GameObject ("dress");
			SetDefaultItem (d.dressItems [0].itemName, g.transform, sOrder);
			return g.transform;
		}
		return null;
	}

	/// <summary>
	/// Same three-item layout for pants only: the try-on is used when it is a long bottom,
	/// otherwise a random pant is centred. No selected name is read and no Helper value is cleared.
	/// </summary>
	public Transform[] GetInitialPantBottoms(int sortingOrder){	
		Transform[] initial = new Transform[3];
		Dress d = new Dress ();
		if(Helper.TryOnDress.type == (int)DressType.LongBottoms){
			d = Helper.TryOnDress;
		}
		if (d.dressId.Equals("0")) {
			currentPantBottomIndex = UnityEngine.Random.Range (0, pantBottomDresses.Count);
			d = pantBottomDresses [currentPantBottomIndex];				
		} else {
			for (int i = 0; i < pantBottomDresses.Count; i++) {
				if (pantBottomDresses [i].dressId.Equals (d.dressId)) {
					currentPantBottomIndex = i;
					break;
				}
			}
		}
		GameObject g = new GameObject ("dress");
		if (d.dressId.Length < 5) {
			SetDefaultItem (d.dressItems [0].itemName, g.transform, sortingOrder);
		} else {
			SetEditedDressItems (d, g.transform,sortingOrder);												
		}
		initial[1] = g.transform;
		int oldCurrentIndex = currentPantBottomIndex;
		currentPantBottomIndex = (oldCurrentIndex + 1) % pantBottomDresses.Count;
		initial[0] = GetPreviousPantBottom(sortingOrder);
		currentPantBottomIndex = (oldCurrentIndex + pantBottomDresses.Count - 1) % pantBottomDresses.Count;
		initial[2] = GetNextPantBottom(sortingOrder);
		currentPantBottomIndex = oldCurrentIndex;
		return initial;
	}

	/// <summary>
	/// Mirror of GetNextPantBottom: the index steps back with wrap-around and the pant two steps
	/// back from the old index is built.
	/// </summary>
	public Transform GetPreviousPantBottom(int sOrder){
		currentPantBottomIndex = currentPantBottomIndex - 1 < 0 ? pantBottomDresses.Count-1 : currentPantBottomIndex - 1;
		int newIndex = currentPantBottomIndex-1;
		if (newIndex < 0) {
			newIndex = pantBottomDresses.Count-1;
		}
		Dress dr = pantBottomDresses [newIndex];
		GameObject g = new GameObject ("dress");
		if (dr.dressId.Length < 6) {
			SetDefaultItem (dr.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (dr, g.transform,sOrder);												
		}
		return g.transform;
	}

	/// <summary>
	/// With 4 pants and index 3, the index becomes 0 and pant 1 is built.
	/// </summary>
	public Transform GetNextPantBottom(int sOrder){
		currentPantBottomIndex = currentPantBottomIndex + 1 < pantBottomDresses.Count ? currentPantBottomIndex + 1 : 0;
		int newIndex = currentPantBottomIndex+1;
		if (newIndex >= pantBottomDresses.Count) {
			newIndex = 0;
		}
		Dress dr = pantBottomDresses [newIndex];
		GameObject g = new GameObject ("dress");
		if (dr.dressId.Length < 6) {
			SetDefaultItem (dr.dressItems [0].itemName, g.transform, sOrder);
		} else {
			SetEditedDressItems (dr, g.transform,sOrder);												
		}
		return g.transform;
	}
}
