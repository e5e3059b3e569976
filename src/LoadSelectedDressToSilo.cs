/*
 * Runs the design board, where one dress is shown as silhouette pieces and edited. Select loads a
 * dress from CreateLayoutWithSprites onto the item renderers, choosing sprites by device folder
 * and an outline sprite by the first piece's name. The palette methods arm either a detail texture
 * or an embellishment sprite, and ApplyDetail and ApplyEmbel then put that choice on the touched
 * piece, pushing each change onto AllActions for UndoButtonClick. The save methods read the pieces
 * back into a new Dress and hand it to CreateLayoutWithSprites, while BackButtonClick and the
 * shopping cart methods park the board off screen and swap canvases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class LoadSelectedDressToSilo : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; ClickByMouse reaches the board through it.
	/// </summary>
	public static LoadSelectedDressToSilo Instance;
	public Transform parentBoard;
	public SpriteRenderer SiloRenderer;
	/// <summary>
	/// Renderers for the dress pieces; each needs children named "mask" (carrying a SpriteMask) and
	/// "swatch", which the embel, undo, save and delete code look up by name. Select indexes it by
	/// piece, so it must be at least as long as any dress's item list.
	/// </summary>
	public SpriteRenderer[] item;
	/// <summary>
	/// detailTex and EmbelSprite are the two armed tools; each palette method clears the other one,
	/// so at most one is set after a palette pick.
	/// </summary>
	[System.NonSerialized]
	public Texture detailTex;
	
	[System.NonSerialized]
	public Sprite EmbelSprite;
	/// <summary>
	/// Prefab instantiated for every placed or reloaded embellishment; it must carry a
	/// SpriteRenderer.
	/// </summary>
	public GameObject EmbelObj;
	/// <summary>
	/// Outline sprites that SetCorrespondingSilo puts on SiloRenderer.
	/// </summary>
	public Sprite ShoesSilo;
	public Sprite AccessoriesSilo;
	public Sprite LongTopsSilo;
	public Sprite MediumTopSilo;
	public Sprite ShortTopSilo;
	public Sprite ShortSkirtSilo;
	public Sprite LongPantSilo;
	public Sprite neckSilo;
	public GameObject LayoutCanvas, UICanvas, SpriteLayout, FabricContent, ColorContent, ShoppingCart, AgeGatePanel;
	public Button UndoButton, DeleteButton, SaveButton;
	/// <summary>
	/// Undo history for the current dress; Select and ClearAllActions replace it, and its count
	/// drives the Undo and Save buttons and the back-button prompt.
	/// </summary>
	Stack<ActionDoneOnDress> AllActions = new Stack<ActionDoneOnDress>();

	Sprite[]EmbelSprites;
	/// <summary>
	/// ResetMask reads this in step with item, so it needs at least as many entries.
	/// </summary>
	public SpriteMask[] itemMasks;
	Dress currentDress;
	// Where the board stood when ShowShoppingCart parked it.
	Vector3 boardPosition;
	/// <summary>
	/// Suffix added to embellishment names so repeated picks of one sprite get distinct child
	/// names; Select resets it and keeps counting while rebuilding.
	/// </summary>
	[System.NonSerialized]
	int embelCount;
	/// <summary>
	/// activate gates ApplyEmbel and ApplyDetail; Select sets it and BackButtonClick clears it.
	/// UpdateCurrentDress is handed to the CreateLayoutWithSprites save calls and set to true by
	/// Select.
	/// </summary>
	public bool activate, UpdateCurrentDress = true;
	void OnDestroy()
	{
		AllActions = null;
		currentDress=null;
		EmbelSprites = null;
		neckSilo = null;
		AccessoriesSilo = null;
		DeleteButton = null;
		UndoButton = null;
		AgeGatePanel = null;
		ShoppingCart = null;
		ColorContent = null;
		FabricContent = null;
		SpriteLayout = null;
		UICanvas = null;
		LayoutCanvas = null;
		LongPantSilo = null;
		LongTopsSilo = null;
		MediumTopSilo = null;
		itemMasks = null;
		SaveButton = null;
		ShortTopSilo = null;
		EmbelObj = null;
		EmbelSprite = null;
		detailTex = null;
		ShoesSilo = null;
		parentBoard = null;
		Instance = null;
		SiloRenderer = null;
		ShortSkirtSilo = null;
		item = null;
	}
	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start ()
	{
		// LoadEmbelSprites loads before its first yield, so EmbelSprites is filled when Start
		// returns; UpdateUndoButton loops for the life of the object.
		StartCoroutine(UpdateUndoButton());
		StartCoroutine(LoadEmbelSprites());
	}
	public bool IsDressUpdated()
	{
		// True once any texture or embellishment change is on the undo stack.
		return AllActions.Count > 0;
	}
	public void ClearAllActions()
	{
		AllActions = new Stack<ActionDoneOnDress>();
	}
	public void UpdateDetailFabricTex(int id)
	{
		UpdateDetailFabricTex(id,true);
	}
	/// <summary>
	/// Pads one-digit ids: 7 gives "fabric07", 12 gives "fabric12". That name is the lock key, the
	/// resource name under Fabric/ and the palette entry to highlight. When locked, the shop opens
	/// only if shopping is true, and detailTex keeps its earlier value.
	/// </summary>
	public void UpdateDetailFabricTex(int id, bool shopping=true)
	{
		string s = id<10?"fabric0"+id:"fabric"+id;
		ButtonClickSound.instance.playButtonClickSound();
		if(!PatternPanelAnimations.Instance.IsLocked(s))
		{
			detailTex = Resources.Load<Texture>("Fabric/"+s);
			UpdateSelection(FabricContent.transform,s);
		}
		else if(shopping)
		{
			ShowShoppingCart("Up");
		}

		// Cleared in every case so ApplyDetail, which needs EmbelSprite null, can use the texture.
		EmbelSprite = null;
	}
	public void UpdateEmbelTexture(int id)
	{
		UpdateEmbelTexture(id,true);
	}
	/// <summary>
	/// Disarms any texture first, then arms the sprite named like "Embel03" (for id 3) from
	/// EmbelSprites; a name not found leaves EmbelSprite null.
	/// </summary>
	public void UpdateEmbelTexture(int id, bool shopping)
	{
		detailTex = null;
		string s = id<10?"Embel0"+id:"Embel"+id;
		ButtonClickSound.instance.playButtonClickSound();
		if(!PatternPanelAnimations.Instance.IsLocked(s))
		{
			EmbelSprite = GetEmbelOrSwatchSprite(s);
		}
		else if(shopping)
			ShowShoppingCart("UpdateEmbelTexture");
		
	}
	public void UpadteSwatchTexture(int id)
	{
		UpadteSwatchTexture(id,true);
	}
	/// <summary>
	/// Same as UpdateEmbelTexture but for "SwatchNN" names; ApplyEmbel later parents these under
	/// "swatch" because their name lacks "Embel".
	/// </summary>
	public void UpadteSwatchTexture(int id, bool shopping)
	{
		detailTex = null;
		string s=id<10?"Swatch0"+id:"Swatch"+(id);

		ButtonClickSound.instance.playButtonClickSound();
		if(!PatternPanelAnimations.Instance.IsLocked(s))
		{
			EmbelSprite = GetEmbelOrSwatchSprite(s);
		}
		else if(shopping)
			ShowShoppingCart("UpadteSwatchTexture");
	}

	
	public void UpdateDetailColorTex(int id)
	{
		UpdateDetailColorTex(id,true);
	}
	/// <summary>
	/// Works like UpdateDetailFabricTex with "colorNN" names loaded from Color/, highlighting the
	/// pick in ColorContent.
	/// </summary>
	public void UpdateDetailColorTex(int id, bool shopping=true)
	{
		string colorId= id<10?"color0"+id:"color"+id;
		ButtonClickSound.instance.playButtonClickSound();
		if(!PatternPanelAnimations.Instance.IsLocked(colorId))
		{
			
			detailTex = Resources.Load<Texture>("Color/"+colorId);
			UpdateSelection(ColorContent.transform,colorId);
		}
		else if(shopping)
		{
			ShowShoppingCart("UpdateDetailColorTex");
		}
		
		EmbelSprite = null;
	}
	 
	/// <summary>
	/// Places the armed embellishment sprite where the pointer ray meets the plane of the touched
	/// piece, then disarms it so each pick places one copy. Nothing happens when the board is
	/// inactive, nothing is armed, or the touch is over UI.
	/// </summary>
	public void ApplyEmbel(Transform item)
	{
		if(!activate)
			return;
		
		if(EmbelSprite!=null)
		{
			if(!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
			{
				GameObject g = Instantiate(EmbelObj);
				g.GetComponent<SpriteRenderer>().sprite = EmbelSprite;
				g.name = EmbelSprite.name+embelCount;
				// Intersects the pointer ray with the piece's plane (normal item.forward, through
				// item.position) to get the world touch point.
				Ray ray=Camera.main.ViewportPointToRay(Camera.main.ScreenToViewportPoint(Input.mousePosition));
				Plane p=new Plane(item.forward,item.position);
				float dist;
				p.Raycast(ray, out dist);
				Vector3 touchPoint = ray.origin+ray.direction*dist; 
				// Converts into the sprite's local space; z of -1 keeps the embellishment in front
				// of the piece.
				var relativePosition =item.GetComponent<SpriteRenderer>().worldToLocalMatrix.MultiplyPoint3x4(touchPoint);
				relativePosition.z= -1f;
				// Embel sprites go under "mask" and are registered with the SpriteMask on the
				// piece's first child; swatches go under "swatch" and draw five sorting orders
				// above the piece.
				if(EmbelSprite.name.Contains("Embel"))
				{
					g.transform.SetParent(item.FindChild("mask"));
					item.GetChild(0).GetComponent<SpriteMask>().updateSprites(g.transform);
				}
				else
				{
					Transform parent = item.FindChild("swatch");
					g.transform.SetParent(parent);
					g.transform.GetComponent<SpriteRenderer>().sortingOrder = (parent.parent).GetComponent<SpriteRenderer>().sortingOrder+5;
				}
				g.transform.localPosition =relativePosition;
				g.AddComponent<PolygonCollider2D>();
				// UndoButtonClick later searches for a child whose name equals this action's embel
				// string.
				ActionDoneOnDress a=new ActionDoneOnDress(g.transform);
				AllActions.Push(a);
				EmbelSprite = null;
				embelCount++;
			}
			
		}
	}
	/// <summary>
	/// Swaps the touched piece's detail texture for the armed one; it acts only when a texture is
	/// armed and no embellishment is.
	/// </summary>
	public void ApplyDetail(SpriteRenderer item)
	{
		Debug.Log("here");
		if(!activate)
			return;

		if(!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) )
		{
			if(EmbelSprite==null && detailTex!=null)
			{
				// The piece must already have a detail texture; its name is pushed before the swap
				// so undo can reload it.
				string name = item.sharedMaterial.GetTexture("_DetailAlbedoMap").name;
				ActionDoneOnDress a=new ActionDoneOnDress(name,item);
				AllActions.Push(a);
				item.sharedMaterial.SetTexture("_DetailAlbedoMap",detailTex);
				item.sharedMaterial.EnableKeyword("_DetailAlbedoMap");
			}
		}
	}
	/// <summary>
	/// Loads one sprite per dress piece from the device folder: IPad and Tabs use "IPad", NHD uses
	/// "NHD", all others "HD". A missing file gives a null entry.
	/// </summary>
	Sprite[] LoadFilesFromResource(Dress d)
	{
		string folderName = "HD";
		if(Helper.Device== DeviceResolutionTypes.IPad || Helper.Device == DeviceResolutionTypes.Tabs)
			folderName = "IPad";
		else if(Helper.Device== DeviceResolutionTypes.NHD)
			folderName = "NHD";
		else
			folderName = "HD";

		Sprite[] sprites = new Sprite[d.dressItems.Length];
		for(int i=0;i<sprites.Length;i++)
		{
			
			sprites[i] = Resources.Load<Sprite>(folderName+"/DesignStudio/WhiteDressPieces/"+d.dressItems[i].itemName);
		}
		return sprites;
	}
	/// <summary>
	/// Picks the outline from the first letter of the piece name and, for "b" and "t", its sixth
	/// character. "b" with "6" gives LongPantSilo and any other "b" ShortSkirtSilo; "t" with "8",
	/// "6" or "4" gives long, medium or short tops, while any other "t" or letter keeps the current
	/// outline. Names shorter than six characters make Substring throw.
	/// </summary>
	void SetCorrespondingSilo(string name)
	{
		string ch = name.Substring(5, 1);
		if (name.StartsWith ("s")) {
			SiloRenderer.sprite = ShoesSilo;
		} else if (name.StartsWith ("a")) {
			SiloRenderer.sprite = AccessoriesSilo;
		} else if (name.StartsWith ("b")) {
			if (ch.Equals ("6")) {
				SiloRenderer.sprite = LongPantSilo;
			} else {
				SiloRenderer.sprite = ShortSkirtSilo;
				
			}
		} else if (name.StartsWith ("t")) {
			if (name.Substring(5, 1).Equals ("8")) {
				SiloRenderer.sprite = LongTopsSilo;
			} else if (name.Substring(5, 1).Equals ("6")) {
				SiloRenderer.sprite = MediumTopSilo;
			} else if (name.Substring(5, 1).Equals ("4")) {
				SiloRenderer.sprite = ShortTopSilo;
				
			}	
			
		} else if (name.StartsWith ("n")) {
			SiloRenderer.sprite = neckSilo;
			
		}
	}
	/// <summary>
	/// Clears every piece, including those the next dress does not use. Destroy takes effect at the
	/// end of the frame, so the collider Select adds that frame is the one that remains.
	/// </summary>
	void ResetSiloItems()
	{
		for(int i=0;i<item.Length;i++)
		{
			item[i].sprite = null;
			Destroy(item[i].transform.GetComponent<PolygonCollider2D>());
			
		}
	}

	/// <summary>
	/// Pushes each piece's current sprite into its parallel SpriteMask and refreshes it;
	/// UpdateMasks refreshes without copying sprites.
	/// </summary>
	public void ResetMask ()
	{
		for(int i=0;i<item.Length;i++)
		{
			itemMasks[i].sprite = item[i].sprite;			
			itemMasks[i].update ();
			itemMasks[i].updateSprites();			
			
		}
	}
	/// <summary>
	/// Loads the named dress and starts a fresh editing session: disarms tools, resets the embel
	/// counter and undo history, then rebuilds every piece with its sprite, collider, saved detail
	/// texture and embellishments.
	/// </summary>
	public void Select(string name)
	{
		EmbelSprite = null;
		embelCount = 0;
		AllActions = new Stack<ActionDoneOnDress>();
		currentDress = CreateLayoutWithSprites.Instance.GetDress(name);
		UpdateCurrentDress = true;
		Sprite[]sprites = LoadFilesFromResource(currentDress);
		SetCorrespondingSilo(currentDress.dressItems[0].itemName);

		ResetSiloItems();
		for(int i=0;i<sprites.Length;i++)
		{
			item[i].sprite = sprites[i];
			// Added after the sprite is set so the polygon takes that sprite's shape.
			item[i].gameObject.AddComponent<PolygonCollider2D>();
			// Saved texture names are bare; any name containing "color" loads from Color/, every
			// other from Fabric/.
			string t =currentDress.dressItems[i].appliedTexture;
			if(t.Contains("color"))
				t="Color/"+t;
			else
				t = "Fabric/"+t;

			Texture det =Resources.Load<Texture>(t);
			// Reading material gives this renderer its own material instance, which the
			// sharedMaterial edits in ApplyDetail and UndoButtonClick then change.
			item[i].material.SetTexture("_DetailAlbedoMap",det);


			SpriteMask s =item[i].transform.FindChild("mask").GetComponent<SpriteMask>();
			s.sprite = sprites[i];
			s.updateMask();
			for(int e=0;e<currentDress.dressItems[i].Embels.Length;e++)
			{
				Embelishments emb=currentDress.dressItems[i].Embels[e];
				GameObject gameEmbel =Instantiate(EmbelObj);

				gameEmbel.GetComponent<SpriteRenderer>().sprite=GetEmbelOrSwatchSprite(emb.EmbelName);
				gameEmbel.AddComponent<PolygonCollider2D>();
				Vector3 p = emb.Position();
				p.z=-1f;
				// Blended embellishments go back under the mask and are registered with it; others
				// go under "swatch", as ApplyEmbel placed them.
				if(emb.Blend)
				{
					gameEmbel.transform.SetParent(s.transform);
					s.updateSprites(gameEmbel.transform);
				}
				else
				{
					gameEmbel.transform.SetParent(item[i].transform.FindChild("swatch"));
				}
				gameEmbel.transform.localPosition =p;
				// Named as ApplyEmbel names a placed one, since EmbelChild and undo go by the name.
				gameEmbel.name = emb.EmbelName+embelCount;
				embelCount++;
			}
			// Scale and position come from the dress data; z scale 1 and z position 0 are fixed.
			item[i].transform.localScale = new Vector3(currentDress.dressItems[i].SiloScale().x,currentDress.dressItems[i].SiloScale().y,1f);
			item[i].transform.localPosition = new Vector3(currentDress.dressItems[i].SiloPosition().x,currentDress.dressItems[i].SiloPosition().y,0f);
		}


		// Board position per device; any other device type leaves the board where it is, which
		// after BackButtonClick is the off-screen spot.
		if(Helper.Device== DeviceResolutionTypes.HDPlus)
		{ 
			transform.position = new Vector3(.7f,.3f,0f); 
		}
		else if(Helper.Device==  DeviceResolutionTypes.HD)
		{
			transform.position = new Vector3(.8f,.45f,0f); 
		}
		else if(Helper.Device== DeviceResolutionTypes.Tabs)
		{
			transform.position = new Vector3(.55f,.22f,0f); 
		}
		else if(Helper.Device== DeviceResolutionTypes.IPad)
		{
			transform.position = new Vector3(0f,0f,0f); 
		}
		else if(Helper.Device== DeviceResolutionTypes.NHD)
		{
			transform.position = new Vector3(.5f,.4f,0f); 
		}
		
		activate = true;
		 
		LayoutCanvas.SetActive(false);
		UICanvas.SetActive(true);
		// Releases assets no longer referenced now that the previous dress's sprites and textures
		// are replaced.
		Resources.UnloadUnusedAssets();

		// Dress names ending in "W" cannot be deleted from the board.
		DeleteButton.interactable = !name.EndsWith("W");
	}
	
	/// <summary>
	/// Leaves the board without saving: removes every embellishment, disables editing, parks the
	/// board at the same off-screen spot ShowShoppingCart uses, and has CreateLayoutWithSprites
	/// rebuild the layout. The undo stack stays as is until the next Select.
	/// </summary>
	public void BackButtonClick()
	{
		ButtonClickSound.instance.playButtonClickSound();
		Upsight.instance.ButtonClickEvents("From_Shilloute", "To_DesignLayout");
		DeleteEmbels();
		Instance.activate = false;
		transform.position = new Vector3(100f,0f,-5f);
		LayoutCanvas.SetActive(true);
		UICanvas.SetActive(false);
		SpriteLayout.SetActive(true);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.DesignBoard);
		
		CreateLayoutWithSprites.Instance.CreateLayout();

	}
	/// <summary>
	/// Reverts the latest action. A texture action reloads the previous texture by name from Color/
	/// or Fabric/, falling back to Color/color4 when the name has neither word; an embellishment
	/// action destroys the first child whose name matches.
	/// </summary>
	public void UndoButtonClick()
	{
		ButtonClickSound.instance.playButtonClickSound();
		Upsight.instance.ButtonClickEvents("From_Shilloute", "To_undoButton");
		
		if(AllActions.Count>0)
		{
			ActionDoneOnDress a =AllActions.Pop();
			if(a.embel.Equals(string.Empty))
			{
				Debug.Log(a.previousDetailTexName);
				string t=string.Empty;
				if(a.previousDetailTexName.Contains("color"))
					t="Color/"+a.previousDetailTexName;
				else if(a.previousDetailTexName.Contains("fabric"))
					t="Fabric/"+a.previousDetailTexName;
				else
					t="Color/color4";
				Texture det =Resources.Load<Texture>(t);
				a.itemId.sharedMaterial.SetTexture("_DetailAlbedoMap",det);
				a.itemId.sharedMaterial.EnableKeyword("_DetailAlbedoMap");
			}
			else
			{
				Transform et=null;
				for(int i=0;i<item.Length;i++)
				{
					Transform mask=null;
					// A stored name starting with "E" is searched under "mask", any other under
					// "swatch"; the search stops at the first piece holding a match.
					if(a.embel.StartsWith("E"))
					{
						mask = item[i].transform.FindChild("mask");
					}
					else
					{
						mask = item[i].transform.FindChild("swatch");
					}
					for(int e=0;e<mask.childCount;e++)
					{
						if(a.embel.Equals(mask.GetChild(e).name))
						{
							et=mask.GetChild(e);
							break;
						}
					}
					if(et!=null)
					{
						Destroy(et.gameObject);
						break;
					}
				}
	
				
			}
		}
	}

	/// <summary>
	/// Saves the design as a new dress, stores it in Helper.TryOnDress with this scene as the
	/// return point, and loads the doll selection scene.
	/// </summary>
	public void TryItOn()
	{
		ButtonClickSound.instance.playButtonClickSound();
		Upsight.instance.ButtonClickEvents("From_Shilloute", "To_TryItOn");
		
		Helper.TryOnDress = SaveAsNew();
		
		Helper.loadedLevel = Helper.DesignStudioScene;
		Application.LoadLevel (Helper.DollSelectionScene);
	}
	/// <summary>
	/// Snapshots the board into a new Dress that keeps the source dress's id, purchase id and type,
	/// comes unlocked and visible, and stores each piece's current detail texture name and
	/// embellishments.
	/// </summary>
	Dress SaveAsNew()
	{
		ButtonClickSound.instance.playButtonClickSound();
		Upsight.instance.ButtonClickEvents("From_Shilloute", "To_TryItOn");
		
		Dress d = new Dress();
		d.dressId = currentDress.dressId;
		
		DressItem[] dressItem = new DressItem[currentDress.dressItems.Length];
		for(int i=0;i<currentDress.dressItems.Length;i++)
		{
			string detailname = this.item[i].material.GetTexture("_DetailAlbedoMap").name;
			Transform mask = this.item[i].transform.FindChild("mask");
			List<Embelishments > emb = new List<Embelishments>(mask.childCount);
			for(int j=0;j<mask.childCount;j++)
			{
				Transform m =mask.GetChild(j);
				// Each embellishment is stored by its sprite name, without the embelCount suffix,
				// so GetEmbelOrSwatchSprite can find it again; mask children are flagged true and
				// swatch children false.
				Embelishments e =new Embelishments(m.GetComponent<SpriteRenderer>().sprite.name,m.localPosition,true);
				emb.Add(e);
			}
			Transform swatch = this.item[i].transform.FindChild("swatch");
			for(int j=0;j<swatch.childCount;j++)
			{
				Transform m =swatch.GetChild(j);
				Embelishments e =new Embelishments(m.GetComponent<SpriteRenderer>().sprite.name,m.localPosition,false);
				emb.Add(e);
			}
			dressItem[i] = new DressItem(currentDress.dressItems[i].itemName, detailname, 
			                             currentDress.dressItems[i].SiloPosition(), currentDress.dressItems[i].SiloScale(), 
			                             currentDress.dressItems[i].BoxPosition(), currentDress.dressItems[i].BoxScale(),
			                             currentDress.dressItems[i].DollPosition(), currentDress.dressItems[i].DollScale(),
			 							emb.ToArray());
		}
		d.dressItems = dressItem;
		d.iapId = currentDress.iapId;
		d.locked = false;
		d.type = currentDress.type;
		d.visible = true;
		
		CreateLayoutWithSprites.Instance.SaveNewDressAddButton(d, UpdateCurrentDress, currentDress);
		return d;
	}

	public void DeleteDress()
	{
		ButtonClickSound.instance.playButtonClickSound();
		CreateLayoutWithSprites.Instance.DeleteDress(currentDress);
	}

	/// <summary>
	/// Builds the same snapshot as SaveAsNew without the analytics event, saves it through the
	/// add-button path, then clears every embellishment from the board.
	/// </summary>
	public void SaveAsNewDressForAddButton()
	{
		ButtonClickSound.instance.playButtonClickSound();
		
		Dress d = new Dress();
		d.dressId = currentDress.dressId;
		
		DressItem[] dressItem = new DressItem[currentDress.dressItems.Length];
		for(int i=0;i<currentDress.dressItems.Length;i++)
		{
			string detailname = this.item[i].material.GetTexture("_DetailAlbedoMap").name;
			Transform mask = this.item[i].transform.FindChild("mask");
			List<Embelishments > emb = new List<Embelishments>(mask.childCount);
			for(int j=0;j<mask.childCount;j++)
			{
				Transform m =mask.GetChild(j);
				Embelishments e =new Embelishments(m.GetComponent<SpriteRenderer>().sprite.name,m.localPosition,true);
				emb.Add(e);
			}

			Transform swatch = this.item[i].transform.FindChild("swatch");
			for(int j=0;j<swatch.childCount;j++)
			{
				Transform m =swatch.GetChild(j);
				Embelishments e =new Embelishments(m.GetComponent<SpriteRenderer>().sprite.name,m.localPosition,false);
				emb.Add(e);
			}
			dressItem[i] = new DressItem(currentDress.dressItems[i].itemName, detailname, 
			                             currentDress.dressItems[i].SiloPosition(), currentDress.dressItems[i].SiloScale(), 
			                             currentDress.dressItems[i].BoxPosition(), currentDress.dressItems[i].BoxScale(),
			                             currentDress.dressItems[i].DollPosition(), currentDress.dressItems[i].DollScale(),
			 							emb.ToArray());
		}
		d.dressItems = dressItem;
		d.iapId = currentDress.iapId;
		d.locked = false;
		d.type = currentDress.type;
		d.visible = true;
		
		CreateLayoutWithSprites.Instance.SaveNewDressAddButton(d, UpdateCurrentDress, currentDress);
		DeleteEmbels();
	}

	/// <summary>
	/// With unsaved actions a save prompt is shown instead of leaving directly.
	/// </summary>
	public void OnBackButtonPress(){
		ButtonClickSound.instance.playButtonClickSound();
		if(AllActions.Count>0)
		{
			PatternPanelAnimations.Instance.ShowBackButtonSavePanel();
		}
		else
		{
			BackButtonClick();
		}
	}

	/// <summary>
	/// Builds the same snapshot as SaveAsNew and saves it through the save-button path, which is
	/// not given the source dress; the board is left untouched.
	/// </summary>
	public void SaveAsNewDressForSaveButton()
	{
		ButtonClickSound.instance.playButtonClickSound();
		Dress d = new Dress();
		d.dressId = currentDress.dressId;
		
		DressItem[] dressItem = new DressItem[currentDress.dressItems.Length];
		for(int i=0;i<currentDress.dressItems.Length;i++)
		{
			string detailname = this.item[i].material.GetTexture("_DetailAlbedoMap").name;
			Transform mask = this.item[i].transform.FindChild("mask");
			List<Embelishments > emb = new List<Embelishments>(mask.childCount);
			for(int j=0;j<mask.childCount;j++)
			{
				Transform m =mask.GetChild(j);
				Embelishments e =new Embelishments(m.GetComponent<SpriteRenderer>().sprite.name,m.localPosition,true);
				emb.Add(e);
			}
			
			Transform swatch = this.item[i].transform.FindChild("swatch");
			for(int j=0;j<swatch.childCount;j++)
			{
				Transform m =swatch.GetChild(j);
				Embelishments e =new Embelishments(m.GetComponent<SpriteRenderer>().sprite.name,m.localPosition,false);
				emb.Add(e);
			}

			dressItem[i] = new DressItem(currentDress.dressItems[i].itemName, detailname, 
			                             currentDress.dressItems[i].SiloPosition(), currentDress.dressItems[i].SiloScale(), 
			                             currentDress.dressItems[i].BoxPosition(), currentDress.dressItems[i].BoxScale(),
			                             currentDress.dressItems[i].DollPosition(), currentDress.dressItems[i].DollScale(),
			 							emb.ToArray());
		}
		d.dressItems = dressItem;
		d.iapId = currentDress.iapId;
		d.locked = false;
		d.type = currentDress.type;
		d.visible = true;
		
		CreateLayoutWithSprites.Instance.SaveNewDressSaveButton(d, UpdateCurrentDress);
	}
	 
	/// <summary>
	/// Returns, in list order, the sprites whose names contain name; an empty list when none match.
	/// </summary>
	List<Sprite> GetSpritesForDress(List<Sprite>list, string name)
	{
		List<Sprite> s = new List<Sprite>();
		for(int i=0;i<list.Count;i++)
		{
			if(list[i].name.Contains(name))
			{
				s.Add(list[i]);
			}
		}
		return s;
	}
	/// <summary>
	/// Turns on the first child of the palette entry named str and turns it off on every other
	/// entry; each entry needs at least one child.
	/// </summary>
	void UpdateSelection(Transform contentParent, string str)
	{
		for(int i=0;i<contentParent.childCount;i++)
		{
			GameObject g =contentParent.GetChild(i).gameObject;
			if(contentParent.GetChild(i).name.Equals(str))
			{
				g.transform.GetChild (0).gameObject.SetActive (true);
			}
			else
			{
				g.transform.GetChild (0).gameObject.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Destroys every embellishment under each piece's "mask" and "swatch" and clears each mask
	/// sprite; piece sprites and textures stay.
	/// </summary>
	public void DeleteEmbels()
	{
		for(int i=0;i<item.Length;i++)
		{
			Transform mask = item[i].transform.FindChild("mask");
			for(int e= mask.childCount-1;e>=0;e--)
			{
				Destroy(mask.GetChild(e).gameObject);
			}

			mask.GetComponent<SpriteMask>().sprite=null;
			Transform swatch = item[i].transform.FindChild("swatch");
			
			for(int e= swatch.childCount-1;e>=0;e--)
			{
				Destroy(swatch.GetChild(e).gameObject);
			}
		}
	}

	public void showHomeScreen(){
		Application.LoadLevel(Helper.HomeScene);
	}

	 /// <summary>
	 /// Rechecked every frame, so replacing or emptying AllActions shows on the Undo and Save
	 /// buttons within one frame.
	 /// </summary>
	 IEnumerator UpdateUndoButton()
	{
		while(true)
		{
			UndoButton.interactable = AllActions.Count>0;
			SaveButton.interactable = AllActions.Count>0;
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// NHD devices load embellishments from their own folder.
	/// </summary>
	IEnumerator LoadEmbelSprites()
	{
		if(Helper.Device!= DeviceResolutionTypes.NHD)
		    EmbelSprites = Resources.LoadAll<Sprite>("DesignStudio/Embelishments/Embels");
		else
			EmbelSprites = Resources.LoadAll<Sprite>("DesignStudio/EmbelishmentsNHD/Embels");
		yield return null;
	}
	
	/// <summary>
	/// Linear search for an exact name; returns null when nothing matches or the sprites are not
	/// loaded.
	/// </summary>
	public Sprite GetEmbelOrSwatchSprite(string name)
	{
		Sprite s = null;
		if(EmbelSprites!=null)
		{
			for(int i=0; i< EmbelSprites.Length;i++)
			{
				if(EmbelSprites[i].name.Equals(name))
				{
					s= EmbelSprites[i];
					break;
				}
			}
		}
		
		return s;
	}
	public void UpdateMasks()
	{
		for(int i=0;i<itemMasks.Length;i++)
		{
			itemMasks[i].update();
			itemMasks[i].updateSprites();	
			
		}
	}

	/// <summary>
	/// Hides both canvases and opens the shop, registering it on the back stack; str is only
	/// logged.
	/// </summary>
	public void ShowShoppingCart(string str){
		ButtonClickSound.instance.playButtonClickSound();
		Debug.Log(str);
		ShoppingCart.SetActive(true);
		BackButtonPress.Instance.AddToStack(ScreenTypes.Shopping);
		LayoutCanvas.SetActive(false);
		UICanvas.SetActive(false);
		// Moves the board off screen while the shop is open; CloseShoppingCart returns it to where
		// it stood only when the layout is hidden.
		boardPosition = transform.localPosition;
		transform.localPosition = new Vector3(100,0,-5f);
	}

	/// <summary>
	/// If SpriteLayout is hidden the board was showing, so its UI and position come back; otherwise
	/// the layout canvas returns.
	/// </summary>
	public void CloseShoppingCart(){
		ButtonClickSound.instance.playButtonClickSound();
		if(!SpriteLayout.activeInHierarchy){
			UICanvas.SetActive(true);
			transform.localPosition = boardPosition;
		}
		else
			LayoutCanvas.SetActive(true);

		ShoppingCart.SetActive(false);
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.Shopping);
	}

	/// <summary>
	/// Opens the age gate and registers it on the back stack; CloseAgeGatePanel undoes both.
	/// </summary>
	public void ShowAgeGatePanel(){
		ButtonClickSound.instance.playButtonClickSound();
		BackButtonPress.Instance.AddToStack(ScreenTypes.AgeRestriction);
		AgeGatePanel.SetActive(true);
	}

	public void CloseAgeGatePanel(){
		ButtonClickSound.instance.playButtonClickSound();
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.AgeRestriction);
		AgeGatePanel.SetActive(false);		
	}
}
