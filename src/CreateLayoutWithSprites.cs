/*
 * Builds a randomised closet wall of dress boxes on a square grid of drawer-sized cells. It loads
 * the dress collection from Dresses.xml in the persistent data folder and writes it back after
 * every edit. Each filter coroutine destroys the previous grid and calls Reset to make a fresh
 * parent and a list of free cells. The GetPossible methods then claim random free cells, largest
 * shape first, for as many boxes as the filter has dresses of each size. If any dress found no
 * room, skippedBoxes is non-zero and most of these coroutines grow the grid by one row and one
 * column and start again. When everything fits, DrawDrawers fills the leftover cells with drawers,
 * and the DrawAll methods place one prefab per dress on a box taken from finalBoxesToDraw through
 * GetBox.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine.UI;
public class CreateLayoutWithSprites : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other scripts reach the live component through it.
	/// </summary>
	public static CreateLayoutWithSprites Instance;
	public GameObject LoadingPanel;
	public GameObject Drawers1By1;
	public GameObject Drawers1By2;
	public GameObject Box1By1Mannlegs;
	public GameObject Box2By1MannLegs;
	public GameObject Box2By1Hook;
	public GameObject Box2By1HookFront;
	public GameObject Box2By2DressForm;
	public GameObject Box2By2Hanger;
	public GameObject Box2By2Necklace;
	public GameObject Box2By3DressForm;
	public GameObject Box2By3Hanger;
	public GameObject Box2By4DressForm;
	/// <summary>
	/// Cloned by Reset for every new grid. Reset reads a BoxCollider2D and a DragController from
	/// the clone, so the prefab must carry both.
	/// </summary>
	public GameObject boxesParent;
	/// <summary>
	/// Cloned once per dress-item renderer in CreateBoxForColoredDressAndAddToScene, so a texture
	/// set on one piece does not reach the others.
	/// </summary>
	public Material prefabMaterial;
	/// <summary>
	/// Searched by sprite name when a white dress is drawn. The first seven characters of the
	/// dress's first item name must equal a sprite name here, or the box gets a null sprite.
	/// </summary>
	public Sprite[] LongTops;
	public Sprite[] MediumTops;
	public Sprite[] ShortTops;
	public Sprite[] LongBottoms;
	public Sprite[] ShortBottoms;
	public Sprite[] SmallShoes;
	public Sprite[] LongShoes;
	public Sprite[] Necklace;
	public Sprite[] Accessories;
	/// <summary>
	/// Root of the current grid. Every box and drawer is parented to it, so destroying its
	/// GameObject clears the whole layout.
	/// </summary>
	private Transform parentTransform;
	/// <summary>
	/// Cell count that the next Reset starts from. Reset raises it to at least 81 and rounds it
	/// down to a perfect square.
	/// </summary>
	private int minSquaresRequired;
	private int columnCount;
	private int rowCount;
	/// <summary>
	/// Running total reported by the GetPossible methods for the current attempt; zero means every
	/// requested box found space. Reset sets it back to zero.
	/// </summary>
	private int skippedBoxes;
	/// <summary>
	/// Cell size, read from the Drawers1By1 sprite bounds in Start. Every box position and the
	/// collider size are multiples of width and height.
	/// </summary>
	private float width;
	private float height;
	private AllDresses allDresses;
	/// <summary>
	/// Boxes claimed by the GetPossible methods. GetBox removes them one at a time while the
	/// DrawAll methods run.
	/// </summary>
	private List<Boxes> finalBoxesToDraw = new List<Boxes>();
	/// <summary>
	/// Free cell indexes, each equal to row*columnCount+column, kept in ascending order. Claimed
	/// cells are removed, and the cells left over become drawers.
	/// </summary>
	private List<int> indexes = new List<int>();
	/// <summary>
	/// Starts as AllWhites, so the first CreateLayout(AllDress) call from Start passes the change
	/// check. A first request for AllWhites would draw nothing.
	/// </summary>
	private FilterTypes selectedFilter = FilterTypes.AllWhites;
	/// <summary>
	/// Clears the component's references, including the static Instance, when the component is
	/// destroyed.
	/// </summary>
	void OnDestroy()
	{
		parentTransform = null;
		Box2By2DressForm = null;
		Box2By2Hanger = null;
		Box2By2Necklace = null;
		Box2By1Hook = null;

		finalBoxesToDraw = null;

		Box2By3Hanger = null;
		Box2By4DressForm = null;
		Box2By3DressForm = null;
		Accessories = null;
		LongTops = null;
		MediumTops = null;
		ShortTops = null;
		LongBottoms = null;
		ShortBottoms = null;
		SmallShoes = null;
		LongShoes = null;
		Necklace = null;
		prefabMaterial = null;
		boxesParent = null;
		Drawers1By1 = null;
		Drawers1By2 = null;
		Box1By1Mannlegs = null;
		Box2By1MannLegs = null;
		Box2By1HookFront = null;
		Instance = null;

	}
	void Awake()
	{
		Instance = this;
	}
	IEnumerator Start()
	{
		yield return new WaitForSeconds(0.5f);
		// Cell size must be known before any layout runs, because Reset and every position
		// calculation multiply by width and height.
		width = Drawers1By1.transform.GetComponent<SpriteRenderer>().bounds.size.x;
		height = Drawers1By1.transform.GetComponent<SpriteRenderer>().bounds.size.y;
		XmlSerializer xmlLoader = new XmlSerializer(typeof(AllDresses));
		// Reads the saved collection. Start then opens the All Dresses layout, so the file must
		// exist and deserialize, or the wall stays empty.
		TextReader reader = new StreamReader(Application.persistentDataPath + "/Dresses.xml");
		allDresses = (AllDresses)xmlLoader.Deserialize(reader);
		reader.Close();
		// Registers this screen with the back-button stack before the first layout is built.
		BackButtonPress.Instance.AddToStack(ScreenTypes.DesignStudio);
		CreateLayout(FilterTypes.AllDress);
	}
	/// <summary>
	/// Switches the wall to another filter. Nothing happens when the filter is unchanged. Otherwise
	/// the change is reported through ButtonClickEvents with the old and new filter names, a
	/// starting cell count is taken from the collection, and the matching layout coroutine is
	/// started.
	/// </summary>
	public void CreateLayout(FilterTypes type)
	{
		if (selectedFilter != type)
		{
			// The old filter name is logged before selectedFilter is overwritten on the next line.
			Upsight.instance.ButtonClickEvents(selectedFilter.ToString(), type.ToString());
			selectedFilter = type;
			switch (selectedFilter)
			{
				case FilterTypes.AllWhites:
					minSquaresRequired = allDresses.GetMinSquaresForAllWhites();
					StartCoroutine(CreateLayoutForAllWhites());
					break;
				case FilterTypes.LongWhiteBottoms:
					minSquaresRequired = allDresses.GetMinSquaresForWhiteLongBottoms();
					StartCoroutine(CreateLayoutForWhiteLongBottoms());
					break;
				case FilterTypes.LongWhiteTops:
					minSquaresRequired = allDresses.GetMinSquaresForWhiteLongTops();
					StartCoroutine(CreatelayoutForWhiteLongTops());
					break;
				case FilterTypes.ShortWhiteSkirts:
					minSquaresRequired = allDresses.GetMinSquaresForWhiteShortBottoms();
					StartCoroutine(CreateLayoutForWhiteShortBottoms());
					break;
				case FilterTypes.ShortWhiteTops:
					minSquaresRequired = allDresses.GetMinSquaresForWhiteShortTops();
					StartCoroutine(CreateLayoutForWhiteShortTops());
					break;
				case FilterTypes.WhiteAccessories:
					minSquaresRequired = allDresses.GetMinSquaresForWhiteAccessories();
					StartCoroutine(CreateLayoutForWhiteAccessories());
					break;
				case FilterTypes.Accessories:
					minSquaresRequired = allDresses.GetMinSquaresForColoredAccessories();
					StartCoroutine(CreateLayoutForColoredAccessories());
					break;
				case FilterTypes.AllDress:
					minSquaresRequired = allDresses.GetMinSquaresForColoredDresses();
					StartCoroutine(CreateLayoutForAllColoredDresses());
					break;
				case FilterTypes.LongBottoms:
					minSquaresRequired = allDresses.GetMinSquaresForColoredLongBottoms();
					StartCoroutine(CreateLayoutForColoredLongBottoms());
					break;
				case FilterTypes.LongTops:
					minSquaresRequired = allDresses.GetMinSquaresForColoredLongTops();
					StartCoroutine(CreatelayoutForColoredLongTops());
					break;
				case FilterTypes.ShortSkirts:
					minSquaresRequired = allDresses.GetMinSquaresForColoredShortBottoms();
					StartCoroutine(CreateLayoutForColoredShortBottoms());
					break;
				case FilterTypes.ShortTops:
					minSquaresRequired = allDresses.GetMinSquaresForColoredShortTops();
					StartCoroutine(CreateLayoutForColoredShortTops());
					break;
			}
		}
		
	}
	/// <summary>
	/// Rebuilds the wall for the current filter without the change check, reloading Dresses.xml
	/// first so that edits saved by the Save and Delete methods are shown.
	/// </summary>
	public void CreateLayout()
	{
		// Loads a fresh copy of the collection from disk, replacing the one held in allDresses.
		XmlSerializer xmlLoader = new XmlSerializer(typeof(AllDresses));
		TextReader reader = new StreamReader(Application.persistentDataPath + "/Dresses.xml");
		allDresses = (AllDresses)xmlLoader.Deserialize(reader);
		reader.Close();
		switch (selectedFilter)
		{
			case FilterTypes.AllWhites:
				minSquaresRequired = allDresses.GetMinSquaresForAllWhites();
				StartCoroutine(CreateLayoutForAllWhites());
				break;
			case FilterTypes.LongWhiteBottoms:
				minSquaresRequired = allDresses.GetMinSquaresForWhiteLongBottoms();
				StartCoroutine(CreateLayoutForWhiteLongBottoms());
				break;
			case FilterTypes.LongWhiteTops:
				minSquaresRequired = allDresses.GetMinSquaresForWhiteLongTops();
				StartCoroutine(CreatelayoutForWhiteLongTops());
				break;
			case FilterTypes.ShortWhiteSkirts:
				minSquaresRequired = allDresses.GetMinSquaresForWhiteShortBottoms();
				StartCoroutine(CreateLayoutForWhiteShortBottoms());
				break;
			case FilterTypes.ShortWhiteTops:
				minSquaresRequired = allDresses.GetMinSquaresForWhiteShortTops();
				StartCoroutine(CreateLayoutForWhiteShortTops());
				break;
			case FilterTypes.WhiteAccessories:
				minSquaresRequired = allDresses.GetMinSquaresForWhiteAccessories();
				StartCoroutine(CreateLayoutForWhiteAccessories());
				break;
			case FilterTypes.Accessories:
				minSquaresRequired = allDresses.GetMinSquaresForColoredAccessories();
				StartCoroutine(CreateLayoutForColoredAccessories());
				break;
			case FilterTypes.AllDress:
				minSquaresRequired = allDresses.GetMinSquaresForColoredDresses();
				StartCoroutine(CreateLayoutForAllColoredDresses());
				break;
			case FilterTypes.LongBottoms:
				minSquaresRequired = allDresses.GetMinSquaresForColoredLongBottoms();
				StartCoroutine(CreateLayoutForColoredLongBottoms());
				break;
			case FilterTypes.LongTops:
				minSquaresRequired = allDresses.GetMinSquaresForColoredLongTops();
				StartCoroutine(CreatelayoutForColoredLongTops());
				break;
			case FilterTypes.ShortSkirts:
				minSquaresRequired = allDresses.GetMinSquaresForColoredShortBottoms();
				StartCoroutine(CreateLayoutForColoredShortBottoms());
				break;
			case FilterTypes.ShortTops:
				minSquaresRequired = allDresses.GetMinSquaresForColoredShortTops();
				StartCoroutine(CreateLayoutForColoredShortTops());
				break;
		}
		
	}
	/// <summary>
	/// Lays out coloured short tops as 2x2 boxes. If any top finds no space, the grid grows by one
	/// column and one row and this coroutine restarts. For example, a 9x9 grid that fails becomes
	/// 10x10 with minSquaresRequired 100, and Reset keeps that size.
	/// </summary>
	IEnumerator CreateLayoutForColoredShortTops()
	{
		if (parentTransform != null)
		{
			Destroy(parentTransform.gameObject);
			// Destroy takes effect at the end of the frame, so waiting one frame removes the old
			// grid before the new parent is created.
			yield return null;
		}
		// The new parent and the free-cell list must exist before any boxes are claimed, so this
		// wait cannot be skipped.
		yield return StartCoroutine(Reset());
		GetPossible2By2Boxes(allDresses.GetColoredCount(allDresses.ShortTops));
		// Drawers are placed only after every box has its cells, because DrawDrawers fills
		// whatever remains in indexes.
		if (skippedBoxes == 0)
		{
			
			DrawDrawers();
			DrawAllBoxesForColoredShortTops();
		}
		else
		{
			columnCount++;
			rowCount++;
			minSquaresRequired = columnCount * rowCount;
			// The restart is a new coroutine, so this one ends here. The restarted coroutine
			// destroys the grid this attempt built.
			StartCoroutine(CreateLayoutForColoredShortTops());
		}
	}
	/// <summary>
	/// Places one 2x2 DressForm box per short top. Dresses whose id ends in "W" are shown only when
	/// visible and use a single prebuilt sprite; every other dress is assembled piece by piece.
	/// </summary>
	void DrawAllBoxesForColoredShortTops()
	{
		for (int i = 0; i < allDresses.ShortTops.Length; i++)
		{
			Dress d = allDresses.ShortTops[i];
			if (d.dressId.EndsWith("W"))
			{
				
					if (d.visible)
					{
						Sprite spr = null;
						// Throws if the first item name is shorter than seven characters or the
						// dress has no items.
						string id = d.dressItems[0].itemName.Substring(0, 7);
						for (int j = 0; j < ShortTops.Length; j++)
						{
							if (ShortTops[j].name.Equals(id))
							{
								spr = ShortTops[j];
								break;
							}
						}
						// A heightMultiplier of 1 lifts the anchor by one cell, matching the one
						// extra row of a 2x2 box.
						CreateBoxAndAddToScene(spr, GetBox(BoxModels.Four), d.dressId, 1, Box2By2DressForm, d.locked);
					}
					
				
			}
			else
			{
				CreateBoxForColoredDressAndAddToScene(d, GetBox(BoxModels.Four), 1, Box2By2DressForm);
			}
		}
	}
	/// <summary>
	/// Same build-and-retry cycle as the short-top layout, for coloured short bottoms on 2x2 Hanger
	/// boxes.
	/// </summary>
	IEnumerator CreateLayoutForColoredShortBottoms()
	{
		if (parentTransform != null)
		{
			Destroy(parentTransform.gameObject);
			yield return null;
		}
		yield return StartCoroutine(Reset());
		GetPossible2By2Boxes(allDresses.GetColoredCount(allDresses.ShortBottoms));
		if (skippedBoxes == 0)
		{
			DrawDrawers();
			DrawAllBoxesForColoredShortBottoms();
		}
		else
		{
			columnCount++;
			rowCount++;
			minSquaresRequired = columnCount * rowCount;
			StartCoroutine(CreateLayoutForColoredShortBottoms());
		}
	}
	/// <summary>
	/// Places 2x2 Hanger boxes for short bottoms, with visible white ones drawn from a single
	/// sprite and all others built piece by piece.
	/// </summary>
	void DrawAllBoxesForColoredShortBottoms()
	{
		for (int i = 0; i < allDresses.ShortBottoms.Length; i++)
		{
			Dress d = allDresses.ShortBottoms[i];
			if (d.dressId.EndsWith("W"))
			{
				
					if (d.visible)
					{
						Sprite spr = null;
						string id = d.dressItems[0].itemName.Substring(0, 7);
						for (int j = 0; j < ShortBottoms.Length; j++)
						{
							if (ShortBottoms[j].name.Equals(id))
							{
								spr = ShortBottoms[j];
								break;
							}
						}
						CreateBoxAndAddToScene(spr, GetBox(BoxModels.Four), d.dressId, 1, Box2By2Hanger, d.locked);
					}
			}
			else
			{
				CreateBoxForColoredDressAndAddToScene(d, GetBox(BoxModels.Four), 1, Box2By2Hanger);
			}
		}
	}
	/// <summary>
	/// Claims 2x4 boxes for long tops, then 2x3 boxes for medium tops. A failure at either step
	/// falls through to the retry at the bottom with a grid one cell larger each way.
	/// </summary>
	IEnumerator CreatelayoutForColoredLongTops()
	{
		if (parentTransform != null)
		{
			Destroy(parentTransform.gameObject);
		}
		yield return StartCoroutine(Reset());
		// The 2x4 search does not check indexes, so it runs first, on a fresh grid where every
		// cell is still free.
		GetPossible2By4Boxes(allDresses.GetColoredCount(allDresses.LongTops));
		if (skippedBoxes == 0)
		{
			GetPossible2By3Boxes(allDresses.GetColoredCount(allDresses.MediumTops));
			if (skippedBoxes == 0)
			{
				DrawDrawers();
				DrawAllBoxesForColoredLongTops();
			}
		}
		// This check also covers a failure in the inner medium-top step, so one retry path serves
		// both steps.
		if (skippedBoxes > 0)
		{
			columnCount++;
			rowCount++;
			minSquaresRequired = columnCount * rowCount;
			StartCoroutine(CreatelayoutForColoredLongTops());
		}
	}
	/// <summary>
	/// Draws long tops on 2x4 boxes (anchor raised three cells) and then medium tops on 2x3 boxes
	/// (raised two cells), mirroring the two claims made by the coroutine.
	/// </summary>
	void DrawAllBoxesForColoredLongTops()
	{
		for (int i = 0; i < allDresses.LongTops.Length; i++)
		{
			Dress d = allDresses.LongTops[i];
			if (d.dressId.EndsWith("W"))
			{
				
					if (d.visible)
					{
						Sprite spr = null;
						string id = d.dressItems[0].itemName.Substring(0, 7);
						for (int j = 0; j < LongTops.Length; j++)
						{
							if (LongTops[j].name.Equals(id))
							{
								spr = LongTops[j];
								break;
							}
						}
						CreateBoxAndAddToScene(spr, GetBox(BoxModels.Eight), d.dressId, 3, Box2By4DressForm, d.locked);
					}
			}
			else
			{
				CreateBoxForColoredDressAndAddToScene(d, GetBox(BoxModels.Eight), 3, Box2By4DressForm);
			}
		}
		for (int i = 0; i < allDresses.MediumTops.Length; i++)
		{
			Dress d = allDresses.MediumTops[i];
			if (d.dressId.EndsWith("W"))
			{
				
					if (d.visible)
					{
						Sprite spr = null;
						string id = d.dressItems[0].itemName.Substring(0, 7);
						for (int j = 0; j < MediumTops.Length; j++)
						{
							if (MediumTops[j].name.Equals(id))
							{
								spr = MediumTops[j];
								break;
							}
						}
						CreateBoxAndAddToScene(spr, GetBox(BoxModels.Six), d.dressId, 2, Box2By3DressForm, d.locked);
					}
			}
			else
			{
				CreateBoxForColoredDressAndAddToScene(d, GetBox(BoxModels.Six), 2, Box2By3DressForm);
			}
		}
	}
	/// <summary>
	/// Lays out coloured long bottoms as 2x3 boxes, growing the grid and restarting when any bottom
	/// is left without space.
	/// </summary>
	IEnumerator CreateLayoutForColoredLongBottoms()
	{
		if (parentTransform != null)
		{
			Destroy(parentTransform.gameObject);
		}
		yield return StartCoroutine(Reset());
		GetPossible2By3Boxes(allDresses.GetColoredCount(allDresses.LongBottoms));
		if (skippedBoxes == 0)
		{
			DrawDrawers();
			DrawAllBoxesForColoredLongBottoms();
		}
		else
		{
			columnCount++;
			rowCount++;
			minSquaresRequired = columnCount * rowCount;
			StartCoroutine(CreateLayoutForColoredLongBottoms());
		}
	}
	/// <summary>
	/// Places 2x3 Hanger boxes for long bottoms. The anchor is lifted two cells to match the box's
	/// three rows.
	/// </summary>
	void DrawAllBoxesForColoredLongBottoms()
	{
		for (int i = 0; i < allDresses.LongBottoms.Length; i++)
		{
			Dress d = allDresses.LongBottoms[i];
			if (d.dressId.EndsWith("W"))
			{
				
					if (d.visible)
					{
						Sprite spr = null;
						string id = d.dressItems[0].itemName.Substring(0, 7);
						for (int j = 0; j < LongBottoms.Length; j++)
						{
							if (LongBottoms[j].name.Equals(id))
							{
								spr = LongBottoms[j];
								break;
							}
						}
						CreateBoxAndAddToScene(spr, GetBox(BoxModels.Six), d.dressId, 2, Box2By3Hanger, d.locked);
					}
			}
			else
			{
				CreateBoxForColoredDressAndAddToScene(d, GetBox(BoxModels.Six), 2, Box2By3Hanger);
			}
		}
	}
	/// <summary>
	/// Builds the All Dresses wall. Nine categories claim space from largest to smallest: 2x4, then
	/// 2x3 twice, 2x2 three times, 1x2 twice, and finally 1x1. Each step runs only if the previous
	/// ones skipped nothing. Only a full success draws the wall and hides LoadingPanel.
	/// </summary>
	IEnumerator CreateLayoutForAllColoredDresses()
	{
		if (parentTransform != null)
		{
			Destroy(parentTransform.gameObject);
		}
		yield return StartCoroutine(Reset());
		// Running the 2x4 step first matters: it ignores indexes and is correct only while all
		// cells are free.
		GetPossible2By4Boxes(allDresses.GetColoredCount(allDresses.LongTops));
		if (skippedBoxes == 0)
		{
			GetPossible2By3Boxes(allDresses.GetColoredCount(allDresses.LongBottoms));
			if (skippedBoxes == 0)
			{
				GetPossible2By3Boxes(allDresses.GetColoredCount(allDresses.MediumTops));
				if (skippedBoxes == 0)
				{
					GetPossible2By2Boxes(allDresses.GetColoredCount(allDresses.ShortBottoms));
					if (skippedBoxes == 0)
					{
						GetPossible2By2Boxes(allDresses.GetColoredCount(allDresses.ShortTops));
						if (skippedBoxes == 0)
						{
							GetPossible2By2Boxes(allDresses.GetColoredCount(allDresses.Necklace));
							if (skippedBoxes == 0)
							{
								GetPossible1By2Boxes(allDresses.GetColoredCount(allDresses.LongShoes));
								if (skippedBoxes == 0)
								{
									GetPossible1By2Boxes(allDresses.GetColoredCount(allDresses.Accessories));
									if (skippedBoxes == 0)
									{
										GetPossible1By1Boxes(allDresses.GetColoredCount(allDresses.ShortShoes));
										if (skippedBoxes == 0)
										{
											DrawDrawers();
											DrawAllBoxesForAllDresses();
											LoadingPanel.SetActive(false);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Waits one frame before deciding whether to grow the grid and restart.
		yield return new WaitForEndOfFrame();
		if (skippedBoxes > 0)
		{
			columnCount++;
			rowCount++;
			minSquaresRequired = columnCount * rowCount;
			StartCoroutine(CreateLayoutForAllColoredDresses());
		}
	}
	/// <summary>
	/// Draws the categories in a different order from the claims. This works because GetBox selects
	/// boxes by model, not by claim order.
	/// </summary>
	void DrawAllBoxesForAllDresses()
	{
		DrawAllBoxesForColoredAccessories();
		DrawAllBoxesForColoredLongBottoms();
		DrawAllBoxesForColoredLongTops();
		DrawAllBoxesForColoredShortBottoms();
		DrawAllBoxesForColoredShortTops();
	}
	/// <summary>
	/// Claims 2x2 boxes for necklaces, 1x2 boxes for long shoes and accessories together, and
	/// single cells for short shoes. The drawers and boxes are drawn only when all three claims
	/// succeed; this coroutine has no grow-and-retry step.
	/// </summary>
	IEnumerator CreateLayoutForColoredAccessories()
	{
		if (parentTransform != null)
		{
			Destroy(parentTransform.gameObject);
			yield return null;
		}
		yield return StartCoroutine(Reset());
		GetPossible2By2Boxes(allDresses.GetColoredCount(allDresses.Necklace));
		if (skippedBoxes == 0)
		{
			// Long shoes and accessories both use 1x2 boxes, so one combined claim covers them.
			int count = allDresses.GetColoredCount(allDresses.LongShoes) + allDresses.GetColoredCount(allDresses.Accessories);
			GetPossible1By2Boxes(count);
			if (skippedBoxes == 0)
			{
				GetPossible1By1Boxes(allDresses.GetColoredCount(allDresses.ShortShoes));
				if (skippedBoxes == 0)
				{
					DrawDrawers();
					DrawAllBoxesForColoredAccessories();
				}
			}
		}
	}
	/// <summary>
	/// Draws necklaces on 2x2 boxes, long shoes and accessories on 1x2 boxes (anchor raised one
	/// cell), and short shoes on single cells (no raise). Each white dress is drawn only when
	/// visible.
	/// </summary>
	void DrawAllBoxesForColoredAccessories()
	{
		for (int i = 0; i < allDresses.Necklace.Length; i++)
		{
			Dress d = allDresses.Necklace[i];
			if (d.dressId.EndsWith("W"))
			{
				
					if (d.visible)
					{
						Sprite spr = null;
						string id = d.dressItems[0].itemName.Substring(0, 7);
						for (int j = 0; j < Necklace.Length; j++)
						{
							if (Necklace[j].name.Equals(id))
							{
								spr = Necklace[j];
								break;
							}
						}
						CreateBoxAndAddToScene(spr, GetBox(BoxModels.Four), d.dressId, 1, Box2By2Necklace, d.locked);
					}
			}
			else
			{
				CreateBoxForColoredDressAndAddToScene(d, GetBox(BoxModels.Four), 1, Box2By2Necklace);
			}
		}
		for (int i = 0; i < allDresses.LongShoes.Length; i++)
		{
			Dress d = allDresses.LongShoes[i];
			if (d.dressId.EndsWith("W"))
			{
				
					if (d.visible)
					{
						Sprite spr = null;
						string id = d.dressItems[0].itemName.Substring(0, 7);
						for (int j = 0; j < LongShoes.Length; j++)
						{
							if (LongShoes[j].name.Equals(id))
							{
								spr = LongShoes[j];
								break;
							}
						}
						CreateBoxAndAddToScene(spr, GetBox(BoxModels.Two), d.dressId, 1, Box2By1MannLegs, d.locked);
					}
			}
			else
			{
				CreateBoxForColoredDressAndAddToScene(d, GetBox(BoxModels.Two), 1, Box2By1MannLegs);
			}
		}
		for (int i = 0; i < allDresses.ShortShoes.Length; i++)
		{
			Dress d = allDresses.ShortShoes[i];
			if (d.dressId.EndsWith("W"))
			{
				
					if (d.visible)
					{
						Sprite spr = null;
						string id = d.dressItems[0].itemName.Substring(0, 7);
						for (int j = 0; j < SmallShoes.Length; j++)
						{
							if (SmallShoes[j].name.Equals(id))
							{
								spr = SmallShoes[j];
								break;
							}
						}
						// A heightMultiplier of 0 leaves the anchor at the cell's own position,
						// because a 1x1 box has no extra rows.
						CreateBoxAndAddToScene(spr, GetBox(BoxModels.One), d.dressId, 0, Box1By1Mannlegs, d.locked);
					}
			}
			else
			{
				CreateBoxForColoredDressAndAddToScene(d, GetBox(BoxModels.One), 0, Box1By1Mannlegs);
			}
		}
		for (int i = 0; i < allDresses.Accessories.Length; i++)
		{
			Dress d = allDresses.Accessories[i];
			if (d.dressId.EndsWith("W"))
			{
				
					if (d.visible)
					{
						Sprite spr = null;
						string id = d.dressItems[0].itemName.Substring(0, 7);
						for (int j = 0; j < Accessories.Length; j++)
						{
							if (Accessories[j].name.Equals(id))
							{
								spr = Accessories[j];
								break;
							}
						}
						CreateBoxAndAddToScene(spr, GetBox(BoxModels.Two), d.dressId, 1, Box2By1Hook, d.locked);
					}
			}
			else
			{
				CreateBoxForColoredDressAndAddToScene(d, GetBox(BoxModels.Two), 1, Box2By1Hook);
			}
		}
	}
	/// <summary>
	/// Instantiates the box prefab at the box anchor, raised by heightMultiplier cell heights. Each
	/// dress item is then rebuilt on the child Dress/item{i}: its white piece sprite, a private
	/// material carrying the chosen colour or fabric texture, embellishment sprites, and the item's
	/// own scale and position.
	/// </summary>
	void CreateBoxForColoredDressAndAddToScene(Dress d, Boxes box, int heightMultiplier, GameObject boxPrefab)
	{
		GameObject boxClone = Instantiate(boxPrefab);
		boxClone.transform.SetParent(parentTransform);
		Vector3 anchorPos = box.anchorPos;
		anchorPos.y += height * heightMultiplier;
		boxClone.transform.localPosition = anchorPos;
		boxClone.name = d.dressId;
		// The lockCloset child is shown exactly when the dress is locked.
		boxClone.transform.FindChild("lockCloset").gameObject.SetActive(d.locked);
		for (int i = 0; i < d.dressItems.Length; i++)
		{
			DressItem di = d.dressItems[i];
			Sprite spr = null;
			// The sprite folder depends on the device class: IPad and Tabs share one folder, SD
			// and HDPlus share another, and every other device uses the third.
			if (Helper.Device == DeviceResolutionTypes.IPad || Helper.Device == DeviceResolutionTypes.Tabs)
			{
				spr = Resources.Load<Sprite>("IPad/DesignStudio/WhiteDressPieces/" + di.itemName);
			}
			else if (Helper.Device == DeviceResolutionTypes.SD || Helper.Device == DeviceResolutionTypes.HDPlus)
			{
				spr = Resources.Load<Sprite>("HD/DesignStudio/WhiteDressPieces/" + di.itemName);
			}
			else
			{
				spr = Resources.Load<Sprite>("NHD/DesignStudio/WhiteDressPieces/" + di.itemName);
			}
			// The prefab needs a Dress child with one item{i} child per dress item, or this lookup
			// fails for that index.
			Transform t = boxClone.transform.FindChild("Dress").FindChild("item" + i);
			SpriteRenderer sr = t.GetComponent<SpriteRenderer>();
			sr.sprite = spr;
			string pathToColor = di.appliedTexture;
			// Any appliedTexture containing "color" is loaded from Color/, and every other value
			// from Fabric/.
			if (pathToColor.Contains("color"))
			{
				pathToColor = "Color/" + pathToColor;
			}
			else
			{
				pathToColor = "Fabric/" + pathToColor;
			}
			Texture img = Resources.Load<Texture>(pathToColor);
			// A fresh material copy per renderer keeps each item's texture from leaking into other
			// items that share prefabMaterial.
			sr.material = Instantiate(prefabMaterial);
			sr.material.SetTexture("_DetailAlbedoMap", img);
			sr.material.EnableKeyword("_DetailAlbedoMap");
			// Embellishments with Blend set are parented under one SpriteMask that uses the item's
			// sprite. The others go under a plain swatch object. Both holders are created only
			// when first needed, and both are parented to the item.
			if (di.Embels !=null && di.Embels.Length > 0)
			{
				GameObject mask = null, swatch = null;
				SpriteMask m = null;
				for (int k = 0; k < di.Embels.Length; k++)
				{
					Embelishments em = di.Embels[k];
					GameObject child = new GameObject(em.EmbelName);
					SpriteRenderer renderer = child.AddComponent<SpriteRenderer>();
					renderer.sprite = LoadSelectedDressToSilo.Instance.GetEmbelOrSwatchSprite(em.EmbelName);
					renderer.sortingOrder = 5;
					if (em.Blend)
					{
						if (mask == null)
						{
							mask = new GameObject("mask");
							mask.transform.SetParent(t);
							mask.transform.localPosition = Vector3.zero;
							m = mask.AddComponent<SpriteMask>();
							m.type = SpriteMask.Type.Sprite;
							m.sprite = spr;
							m.updateMask();
						}
						child.transform.SetParent(mask.transform);
						// updateSprites is called with each blended child as it is added.
						mask.transform.GetComponent<SpriteMask>().updateSprites(child.transform);
					}
					else
					{
						if (swatch == null)
						{
							swatch = new GameObject("swatch");
							swatch.transform.SetParent(t);
							swatch.transform.localPosition = Vector3.zero;
						}
						child.transform.SetParent(swatch.transform);
					}
					child.transform.localPosition = em.Position();
				}
			}
			// Scale and position are applied after the embellishments are attached, so the
			// children move and scale with the item.
			t.localScale = di.BoxScale();
			t.localPosition = di.BoxPosition();
		}
	}
	/// <summary>
	/// Same claim order as the coloured-accessory layout, counting white dresses; this coroutine
	/// has no retry when space runs out.
	/// </summary>
	IEnumerator CreateLayoutForWhiteAccessories()
	{
		if (parentTransform != null)
		{
			Destroy(parentTransform.gameObject);
			yield return null;
		}
		yield return StartCoroutine(Reset());
		GetPossible2By2Boxes(allDresses.GetWhiteCount(allDresses.Necklace));
		if (skippedBoxes == 0)
		{
			// Long shoes and accessories share the 1x2 box size, so their counts are claimed
			// together.
			int count = allDresses.GetWhiteCount(allDresses.LongShoes) + allDresses.GetWhiteCount(allDresses.Accessories);
			GetPossible1By2Boxes(count);
			if (skippedBoxes == 0)
			{
				GetPossible1By1Boxes(allDresses.GetWhiteCount(allDresses.ShortShoes));
				if (skippedBoxes == 0)
				{
					DrawDrawers();
					DrawAllBoxesForWhiteAccessories();
				}
			}
		}
	}
	/// <summary>
	/// Draws every white necklace, long shoe, short shoe and accessory without checking visible, in
	/// the same box sizes as the coloured-accessory layout.
	/// </summary>
	void DrawAllBoxesForWhiteAccessories()
	{
		for (int i = 0; i < allDresses.Necklace.Length; i++)
		{
			Dress d = allDresses.Necklace[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < Necklace.Length; j++)
				{
					if (Necklace[j].name.Equals(id))
					{
						spr = Necklace[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Four), d.dressId, 1, Box2By2Necklace, d.locked);
			}
		}
		for (int i = 0; i < allDresses.LongShoes.Length; i++)
		{
			Dress d = allDresses.LongShoes[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < LongShoes.Length; j++)
				{
					if (LongShoes[j].name.Equals(id))
					{
						spr = LongShoes[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Two), d.dressId, 1, Box2By1MannLegs, d.locked);
			}
		}
		for (int i = 0; i < allDresses.ShortShoes.Length; i++)
		{
			Dress d = allDresses.ShortShoes[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < SmallShoes.Length; j++)
				{
					if (SmallShoes[j].name.Equals(id))
					{
						spr = SmallShoes[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.One), d.dressId, 0, Box1By1Mannlegs, d.locked);
			}
		}
		for (int i = 0; i < allDresses.Accessories.Length; i++)
		{
			Dress d = allDresses.Accessories[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < Accessories.Length; j++)
				{
					if (Accessories[j].name.Equals(id))
					{
						spr = Accessories[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Two), d.dressId, 1, Box2By1Hook, d.locked);
			}
		}
	}
	/// <summary>
	/// Lays out white short tops on 2x2 boxes, growing the grid and restarting when they do not
	/// fit.
	/// </summary>
	IEnumerator CreateLayoutForWhiteShortTops()
	{
		if (parentTransform != null)
		{
			Destroy(parentTransform.gameObject);
			yield return null;
		}
		yield return StartCoroutine(Reset());
		GetPossible2By2Boxes(allDresses.GetWhiteCount(allDresses.ShortTops));
		if (skippedBoxes == 0)
		{
			DrawDrawers();
			DrawAllBoxesForWhiteShortTops();
		}
		else
		{
			columnCount++;
			rowCount++;
			minSquaresRequired = columnCount * rowCount;
			StartCoroutine(CreateLayoutForWhiteShortTops());
		}
	}
	/// <summary>
	/// Draws each white short top from the ShortTops sprite list onto a 2x2 DressForm box.
	/// </summary>
	void DrawAllBoxesForWhiteShortTops()
	{
		for (int i = 0; i < allDresses.ShortTops.Length; i++)
		{
			Dress d = allDresses.ShortTops[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < ShortTops.Length; j++)
				{
					if (ShortTops[j].name.Equals(id))
					{
						spr = ShortTops[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Four), d.dressId, 1, Box2By2DressForm, d.locked);
			}
		}
	}
	/// <summary>
	/// Lays out white short bottoms on 2x2 boxes with the same grow-and-retry cycle.
	/// </summary>
	IEnumerator CreateLayoutForWhiteShortBottoms()
	{
		if (parentTransform != null)
		{
			Destroy(parentTransform.gameObject);
			yield return null;
		}
		yield return StartCoroutine(Reset());
		GetPossible2By2Boxes(allDresses.GetWhiteCount(allDresses.ShortBottoms));
		if (skippedBoxes == 0)
		{
			DrawDrawers();
			DrawAllBoxesForWhiteShortBottoms();
		}
		else
		{
			columnCount++;
			rowCount++;
			minSquaresRequired = columnCount * rowCount;
			StartCoroutine(CreateLayoutForWhiteShortBottoms());
		}
	}
	/// <summary>
	/// Draws each white short bottom from the ShortBottoms sprite list onto a 2x2 Hanger box.
	/// </summary>
	void DrawAllBoxesForWhiteShortBottoms()
	{
		for (int i = 0; i < allDresses.ShortBottoms.Length; i++)
		{
			Dress d = allDresses.ShortBottoms[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < ShortBottoms.Length; j++)
				{
					if (ShortBottoms[j].name.Equals(id))
					{
						spr = ShortBottoms[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Four), d.dressId, 1, Box2By2Hanger, d.locked);
			}
		}
	}
	/// <summary>
	/// Claims 2x4 boxes for white long tops, then 2x3 boxes for white medium tops, retrying on a
	/// larger grid if either step skips any.
	/// </summary>
	IEnumerator CreatelayoutForWhiteLongTops()
	{
		if (parentTransform != null)
		{
			Destroy(parentTransform.gameObject);
			yield return null;
		}
		yield return StartCoroutine(Reset());
		GetPossible2By4Boxes(allDresses.GetWhiteCount(allDresses.LongTops));
		if (skippedBoxes == 0)
		{
			GetPossible2By3Boxes(allDresses.GetWhiteCount(allDresses.MediumTops));
			if (skippedBoxes == 0)
			{
				DrawDrawers();
				DrawAllBoxesForWhiteLongTops();
			}
		}
		if (skippedBoxes > 0)
		{
			columnCount++;
			rowCount++;
			minSquaresRequired = columnCount * rowCount;
			StartCoroutine(CreatelayoutForWhiteLongTops());
		}
	}
	/// <summary>
	/// Draws white long tops on 2x4 boxes and white medium tops on 2x3 boxes.
	/// </summary>
	void DrawAllBoxesForWhiteLongTops()
	{
		for (int i = 0; i < allDresses.LongTops.Length; i++)
		{
			Dress d = allDresses.LongTops[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < LongTops.Length; j++)
				{
					if (LongTops[j].name.Equals(id))
					{
						spr = LongTops[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Eight), d.dressId, 3, Box2By4DressForm, d.locked);
			}
		}
		for (int i = 0; i < allDresses.MediumTops.Length; i++)
		{
			Dress d = allDresses.MediumTops[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < MediumTops.Length; j++)
				{
					if (MediumTops[j].name.Equals(id))
					{
						spr = MediumTops[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Six), d.dressId, 2, Box2By3DressForm, d.locked);
			}
		}
	}
	/// <summary>
	/// Lays out white long bottoms on 2x3 boxes, retrying on a larger grid when they do not fit.
	/// </summary>
	IEnumerator CreateLayoutForWhiteLongBottoms()
	{
		if (parentTransform != null)
		{
			Destroy(parentTransform.gameObject);
			yield return null;
		}
		yield return StartCoroutine(Reset());
		GetPossible2By3Boxes(allDresses.GetWhiteCount(allDresses.LongBottoms));
		if (skippedBoxes == 0)
		{
			DrawDrawers();
			DrawAllBoxesForWhiteLongBottoms();
		}
		else
		{
			columnCount++;
			rowCount++;
			minSquaresRequired = columnCount * rowCount;
			StartCoroutine(CreateLayoutForWhiteLongBottoms());
		}
	}
	/// <summary>
	/// Draws each white long bottom from the LongBottoms sprite list onto a 2x3 Hanger box.
	/// </summary>
	void DrawAllBoxesForWhiteLongBottoms()
	{
		for (int i = 0; i < allDresses.LongBottoms.Length; i++)
		{
			Dress d = allDresses.LongBottoms[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < LongBottoms.Length; j++)
				{
					if (LongBottoms[j].name.Equals(id))
					{
						spr = LongBottoms[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Six), d.dressId, 2, Box2By3Hanger, d.locked);
			}
		}
	}
	/// <summary>
	/// White version of the nine-step claim used by the All Dresses layout, with counts from
	/// GetWhiteCount and a retry on a grid one cell larger each way.
	/// </summary>
	IEnumerator CreateLayoutForAllWhites()
	{
		if (parentTransform != null)
		{
			Destroy(parentTransform.gameObject);
		}
		yield return StartCoroutine(Reset());
		GetPossible2By4Boxes(allDresses.GetWhiteCount(allDresses.LongTops));
		if (skippedBoxes == 0)
		{
			GetPossible2By3Boxes(allDresses.GetWhiteCount(allDresses.LongBottoms));
			if (skippedBoxes == 0)
			{
				GetPossible2By3Boxes(allDresses.GetWhiteCount(allDresses.MediumTops));
				if (skippedBoxes == 0)
				{
					GetPossible2By2Boxes(allDresses.GetWhiteCount(allDresses.ShortBottoms));
					if (skippedBoxes == 0)
					{
						GetPossible2By2Boxes(allDresses.GetWhiteCount(allDresses.ShortTops));
						if (skippedBoxes == 0)
						{
							GetPossible2By2Boxes(allDresses.GetWhiteCount(allDresses.Necklace));
							if (skippedBoxes == 0)
							{
								GetPossible1By2Boxes(allDresses.GetWhiteCount(allDresses.LongShoes));
								if (skippedBoxes == 0)
								{
									GetPossible1By2Boxes(allDresses.GetWhiteCount(allDresses.Accessories));
									if (skippedBoxes == 0)
									{
										GetPossible1By1Boxes(allDresses.GetWhiteCount(allDresses.ShortShoes));
										if (skippedBoxes == 0)
										{
											DrawDrawers();
											DrawAllBoxesForAllWhites();
										}
									}
								}
							}
						}
					}
				}
			}
		}
		if (skippedBoxes > 0)
		{
			columnCount++;
			rowCount++;
			minSquaresRequired = columnCount * rowCount;
			StartCoroutine(CreateLayoutForAllWhites());
		}
	}
	/// <summary>
	/// Draws every white dress in each category with a single sprite. Because GetBox matches by
	/// model, drawing in a different order from the claims still uses the claimed boxes.
	/// </summary>
	void DrawAllBoxesForAllWhites()
	{
		for (int i = 0; i < allDresses.Accessories.Length; i++)
		{
			Dress d = allDresses.Accessories[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < Accessories.Length; j++)
				{
					if (Accessories[j].name.Equals(id))
					{
						spr = Accessories[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Two), d.dressId, 1, Box2By1Hook, d.locked);
			}
		}
		for (int i = 0; i < allDresses.LongBottoms.Length; i++)
		{
			Dress d = allDresses.LongBottoms[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < LongBottoms.Length; j++)
				{
					if (LongBottoms[j].name.Equals(id))
					{
						spr = LongBottoms[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Six), d.dressId, 2, Box2By3Hanger, d.locked);
			}
		}
		for (int i = 0; i < allDresses.LongShoes.Length; i++)
		{
			Dress d = allDresses.LongShoes[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < LongShoes.Length; j++)
				{
					if (LongShoes[j].name.Equals(id))
					{
						spr = LongShoes[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Two), d.dressId, 1, Box2By1MannLegs, d.locked);
			}
		}
		for (int i = 0; i < allDresses.LongTops.Length; i++)
		{
			Dress d = allDresses.LongTops[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < LongTops.Length; j++)
				{
					if (LongTops[j].name.Equals(id))
					{
						spr = LongTops[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Eight), d.dressId, 3, Box2By4DressForm, d.locked);
			}
		}
		for (int i = 0; i < allDresses.MediumTops.Length; i++)
		{
			Dress d = allDresses.MediumTops[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < MediumTops.Length; j++)
				{
					if (MediumTops[j].name.Equals(id))
					{
						spr = MediumTops[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Six), d.dressId, 2, Box2By3DressForm, d.locked);
			}
		}
		for (int i = 0; i < allDresses.Necklace.Length; i++)
		{
			Dress d = allDresses.Necklace[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < Necklace.Length; j++)
				{
					if (Necklace[j].name.Equals(id))
					{
						spr = Necklace[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Four), d.dressId, 1, Box2By2Necklace, d.locked);
			}
		}
		for (int i = 0; i < allDresses.ShortShoes.Length; i++)
		{
			Dress d = allDresses.ShortShoes[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < SmallShoes.Length; j++)
				{
					if (SmallShoes[j].name.Equals(id))
					{
						spr = SmallShoes[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.One), d.dressId, 0, Box1By1Mannlegs, d.locked);
			}
		}
		for (int i = 0; i < allDresses.ShortTops.Length; i++)
		{
			Dress d = allDresses.ShortTops[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < ShortTops.Length; j++)
				{
					if (ShortTops[j].name.Equals(id))
					{
						spr = ShortTops[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Four), d.dressId, 1, Box2By2DressForm, d.locked);
			}
		}
		for (int i = 0; i < allDresses.ShortBottoms.Length; i++)
		{
			Dress d = allDresses.ShortBottoms[i];
			if (d.dressId.EndsWith("W"))
			{
				Sprite spr = null;
				string id = d.dressItems[0].itemName.Substring(0, 7);
				for (int j = 0; j < ShortBottoms.Length; j++)
				{
					if (ShortBottoms[j].name.Equals(id))
					{
						spr = ShortBottoms[j];
						break;
					}
				}
				CreateBoxAndAddToScene(spr, GetBox(BoxModels.Four), d.dressId, 1, Box2By2Hanger, d.locked);
			}
		}
	}
	/// <summary>
	/// Single-sprite version of the box builder. The sprite goes on Dress/item0, lockCloset follows
	/// the locked flag, and the clone is named after the dress id so it can be found later.
	/// </summary>
	void CreateBoxAndAddToScene(Sprite spr, Boxes box, string dressId, int heightMultiplier, GameObject prefab, bool locked)
	{
		Vector3 anchorPos = box.anchorPos;
		anchorPos.y += height * heightMultiplier;
		GameObject boxClone = Instantiate(prefab);
		boxClone.transform.SetParent(parentTransform);
		boxClone.transform.localPosition = anchorPos;
		boxClone.transform.FindChild("Dress").FindChild("item0").GetComponent<SpriteRenderer>().sprite = spr;
		boxClone.transform.FindChild("lockCloset").gameObject.SetActive(locked);
		boxClone.name = dressId;
	}
	/// <summary>
	/// Starts a new layout attempt with an empty square grid and a new parent object. The collider
	/// and drag control are sized to the grid, the camera size is reset, and every cell is marked
	/// free.
	/// </summary>
	IEnumerator Reset()
	{
		skippedBoxes = 0;
		// Keeps the grid at least 9x9.
		if (minSquaresRequired < 81)
		{
			minSquaresRequired = 81;
			columnCount = 9;
			rowCount = 9;
		}
		// Rounds the cell count down to a perfect square. For example, 130 gives sqrt 11.4, so 11
		// columns, 11 rows and 121 cells.
		columnCount = (int)Mathf.Sqrt(minSquaresRequired);
		rowCount = columnCount;
		minSquaresRequired = rowCount * columnCount;
		GameObject parent = Instantiate(boxesParent);
		parentTransform = parent.transform;
		parentTransform.SetParent(transform);
		parentTransform.localScale = Vector3.one;
		// Puts the parent at z -5, in front of the default depth, while boxes sit at local z 2.
		parentTransform.position = new Vector3(0, 0, -5);
		finalBoxesToDraw = new List<Boxes>();
		indexes = new List<int>();
		// The collider is read only after this wait, so the clone has a frame to come up before
		// its collider is sized.
		yield return new WaitForEndOfFrame();
		BoxCollider2D collider = parentTransform.GetComponent<BoxCollider2D>();
		collider.offset = Vector2.zero; 
		// The collider covers the whole grid. For example, 10 columns of width 1.2 give a width of
		// 12.
		collider.size = new Vector2(width * columnCount, height * rowCount);
		yield return new WaitForEndOfFrame();
		// Half the grid width is passed to ResetDrag.
		float mzoom = collider.size.x / 2;
		parentTransform.GetComponent<DragController>().ResetDrag(mzoom);
		Camera.main.orthographicSize = DragController.Instance.initialCamSize;
		for (int i = 0; i < rowCount; i++)
		{
			for (int j = 0; j < columnCount; j++)
			{
				// Since rowCount equals columnCount, this fills the list with 0 to n*n-1 in
				// ascending order, the order DrawDrawers relies on.
				indexes.Add(i * rowCount + j);
			}
		}
	}
	/// <summary>
	/// Lists every position for a box two cells wide and four rows tall, then lets
	/// FinalizeBoxesToDraw choose among them. Free cells are not checked, so this must run on a
	/// fresh grid.
	/// </summary>
	void GetPossible2By4Boxes(int dressCount)
	{
		List<int[]> possibleBoxes = new List<int[]>();
		for (int i = 0; i < minSquaresRequired; i++)
		{
			int j = i / columnCount;
			// The box spans rows j to j+3, so j+3 must be a valid row. On a 9-row grid, rows 0 to
			// 5 qualify.
			int k = j + 3;
			if (k < rowCount)
			{
				// Rejects the last column: with 9 columns, i = 8 gives (8+1)/9 = 1, not row 0, so
				// the second column would wrap to the next row.
				if ((i + 1) / columnCount == j)
				{
					// The cells are listed top-left first, because FinalizeBoxesToDraw positions
					// the box from element 0.
					int[] array = new int[8];
					array[0] = i;
					array[1] = i + 1;
					array[2] = i + columnCount;
					array[3] = i + columnCount + 1;
					array[4] = i + (columnCount * 2);
					array[5] = i + (columnCount * 2) + 1;
					array[6] = i + (columnCount * 3);
					array[7] = i + (columnCount * 3) + 1;
					possibleBoxes.Add(array);
				}
			}
		}
		FinalizeBoxesToDraw(possibleBoxes, BoxModels.Eight, dressCount);
	}
	/// <summary>
	/// Like the 2x4 search, but three rows tall, and every one of the six cells must still be in
	/// indexes, so it can run after larger boxes have been claimed.
	/// </summary>
	void GetPossible2By3Boxes(int dressCount)
	{
		List<int[]> possibleBoxes = new List<int[]>();
		for (int i = 0; i < minSquaresRequired; i++)
		{
			if (indexes.Contains(i))
			{
				int j = i / columnCount;
				int k = j + 2;
				if (k < rowCount)
				{
					int l = i + 1;
					// The right-hand cell must be free and in the same row, which rules out a
					// start in the last column.
					if (indexes.Contains(l) && l / columnCount == j)
					{
						int m = i + columnCount;
						if (indexes.Contains(m))
						{
							int n = i + columnCount + 1;
							if (indexes.Contains(n))
							{
								int o = i + (columnCount * 2);
								if (indexes.Contains(o))
								{
									int p = i + (columnCount * 2) + 1;
									if (indexes.Contains(p))
									{
										int[] array = new int[6];
										array[0] = i;
										array[1] = l;
										array[2] = m;
										array[3] = n;
										array[4] = o;
										array[5] = p;
										possibleBoxes.Add(array);
									}
								}
							}
						}
					}
				}
			}
		}
		FinalizeBoxesToDraw(possibleBoxes, BoxModels.Six, dressCount);
	}
	/// <summary>
	/// Finds each free 2x2 block: cell i, its right neighbour in the same row, and the two cells
	/// one row further on.
	/// </summary>
	void GetPossible2By2Boxes(int dressCount)
	{
		List<int[]> possibleBoxes = new List<int[]>();
		for (int i = 0; i < minSquaresRequired; i++)
		{
			if (indexes.Contains(i))
			{
				int j = i / columnCount;
				int k = j + 1;
				if (k < rowCount)
				{
					int l = i + 1;
					if (indexes.Contains(l) && l / columnCount == j)
					{
						int m = i + columnCount;
						if (indexes.Contains(m))
						{
							int n = i + columnCount + 1;
							if (indexes.Contains(n))
							{
								int[] array = new int[4];
								array[0] = i;
								array[1] = l;
								array[2] = m;
								array[3] = n;
								possibleBoxes.Add(array);
							}
						}
					}
				}
			}
		}
		FinalizeBoxesToDraw(possibleBoxes, BoxModels.Four, dressCount);
	}
	/// <summary>
	/// Finds pairs of free cells stacked vertically (i and i+columnCount). Needing a next row is
	/// enough, because the box is one column wide and cannot wrap.
	/// </summary>
	void GetPossible1By2Boxes(int dressCount)
	{
		List<int[]> possibleBoxes = new List<int[]>();
		for (int i = 0; i < minSquaresRequired; i++)
		{
			if (indexes.Contains(i))
			{
				int j = i / columnCount;
				int k = j + 1;
				if (k < rowCount)
				{
					int l = i + columnCount;
					if (indexes.Contains(l))
					{
						int[] array = new int[2];
						array[0] = i;
						array[1] = l;
						possibleBoxes.Add(array);
					}
				}
			}
		}
		FinalizeBoxesToDraw(possibleBoxes, BoxModels.Two, dressCount);
	}
	/// <summary>
	/// Claims one random free cell per dress. No shape search is needed, because every free cell
	/// fits a 1x1 box.
	/// </summary>
	void GetPossible1By1Boxes(int dressCount)
	{
		// listIndexes refers to the same list as indexes, not a copy, so RemoveAt takes the cell
		// out of the free list.
		List<int> listIndexes = indexes;
		for (int i = 0; i < dressCount; i++)
		{
			if (listIndexes.Count > 0)
			{
				int randomNumber = Random.Range(0, listIndexes.Count);
				int index = listIndexes[randomNumber];
				listIndexes.RemoveAt(randomNumber);
				indexes.Remove(index);
				int x = index % columnCount;
				int y = index / columnCount;
				float w = columnCount;
				float h = rowCount;
				// The start position is the centre of column 0 and row 0 in a grid centred on the
				// parent. With 9 columns of width 1 it is x = -4.5 + 0.5 = -4.
				Vector3 offset = new Vector3((((w/2) * -width) + (width / 2)), (((h / 2) * -height) + (height / 2)), 0);
				// Moves to cell (x, y), shifted half a cell left and half a cell up. With 9
				// columns and width 1, column 0 gives x = -4.5 and column 8 gives 3.5, so the left
				// edge of the cell. Rows increase toward positive y.
				offset = new Vector3(offset.x + (x*width) - (width / 2), offset.y + (y*height) + (height / 2), 2);
				Boxes aBox = new Boxes(BoxModels.One, offset);
				finalBoxesToDraw.Add(aBox);
			}
			else
			{
				// Counts the dresses that got no cell. For example, 5 short shoes with 3 free
				// cells leave skippedBoxes at 2.
				skippedBoxes = dressCount - i;
				break;
			}
		}
	}
	/// <summary>
	/// For each dress, takes a random candidate, marks its cells used, and records a box at the
	/// candidate's first cell. It then drops every remaining candidate that shares a cell with it,
	/// so no two chosen boxes overlap.
	/// </summary>
	void FinalizeBoxesToDraw(List<int[]> possibleBoxes, BoxModels model, int dressCount)
	{
		for (int i = 0; i < dressCount; i++)
		{
			if (possibleBoxes.Count > 0)
			{
				// Random.Range with integers excludes its upper bound, so the index is always
				// valid.
				int randomBoxIndex = Random.Range(0, possibleBoxes.Count);
				int[] usedBox = possibleBoxes[randomBoxIndex];
				possibleBoxes.RemoveAt(randomBoxIndex);
				// Removing the cells from indexes lets later GetPossible calls and DrawDrawers see
				// them as taken.
				RemoveUsedIndexes(usedBox);
				// usedBox[0] is the top-left cell for every shape, so it sets the anchor. The
				// height multiplier passed when drawing lifts the anchor over the box's remaining
				// rows.
				int x = usedBox[0] % columnCount;
				int y = usedBox[0] / columnCount;
				float w = columnCount;
				float h = rowCount;
				Vector3 offset = new Vector3((((w / 2) * -width) + (width / 2)), (((h / 2) * -height) + (height / 2)), 0);
				offset = new Vector3(offset.x + (x * width) - (width / 2), offset.y + (y * height) + (height / 2), 2);
				Boxes aBox = new Boxes(model, offset);
				finalBoxesToDraw.Add(aBox);
				// After k is removed, k-- makes the loop look again at the candidate that moved
				// into slot k.
				for (int j = 0; j < usedBox.Length; j++)
				{
					for (int k = 0; k < possibleBoxes.Count; k++)
					{
						if (System.Array.IndexOf(possibleBoxes[k], usedBox[j]) != -1)
						{
							possibleBoxes.RemoveAt(k);
							k--;
						}
					}
				}
			}
			else
			{
				// Adds the unplaced dress count weighted by the model's integer value, so any
				// shortfall makes skippedBoxes positive and starts a retry where the layout has
				// one.
				skippedBoxes += (dressCount - i) * (int)model;
				break;
			}
		}
	}
	/// <summary>
	/// Fills every cell still free with a drawer. Two free neighbours in the same row get one
	/// double drawer, and any other cell gets a single drawer.
	/// </summary>
	void DrawDrawers()
	{
		for (int i = 0; i < indexes.Count; i++)
		{
			int index = indexes[i];
			int y = index / columnCount;
			int nextIndex = index + 1;
			GameObject d = null;
			int x = index % columnCount;
			float w = columnCount;
			float h = rowCount;
			Vector3 offset = new Vector3((((w / 2) * -width) + (width / 2)), (((h / 2) * -height) + (height / 2)), 0);
			offset = new Vector3(offset.x + (x * width) - (width / 2), offset.y + (y * height) + (height / 2), 2);
			// indexes is ascending, so when index+1 is free it is the next entry in the list.
			// Skipping that entry stops the second cell from getting its own drawer.
			if (indexes.Contains(nextIndex) && nextIndex / columnCount == y)
			{
				d = Instantiate(Drawers1By2);
				i++;
			}
			else
			{
				d = Instantiate(Drawers1By1);
			}
			d.transform.SetParent(parentTransform);
			d.transform.localPosition = offset;
		}
	}
	/// <summary>
	/// Returns the first claimed box of the given model and removes it from finalBoxesToDraw, so
	/// each box is used at most once.
	/// </summary>
	Boxes GetBox(BoxModels model)
	{
		// If the list is empty, a default Boxes is returned. If no box has the model, the last box
		// examined is returned and stays in the list.
		Boxes box = new Boxes();
		for (int i = 0; i < finalBoxesToDraw.Count; i++)
		{
			box = finalBoxesToDraw[i];
			if (box.boxModel == model)
			{
				finalBoxesToDraw.RemoveAt(i);
				break;
			}
		}
		return box;
	}
	/// <summary>
	/// Marks each cell of a chosen box as taken by removing it from the free list.
	/// </summary>
	void RemoveUsedIndexes(int[] currentBox)
	{
		for (int j = 0; j < currentBox.Length; j++)
		{
			indexes.Remove(currentBox[j]);
		}
	}
	/// <summary>
	/// Adds up the cells every dress would need, weighting each category by its box size: 8, 6, 4,
	/// 2 or 1.
	/// </summary>
	int GetMinSquaresForAllWhites()
	{
		int count = allDresses.LongTops.Length * 8 + allDresses.MediumTops.Length * 6 + allDresses.ShortTops.Length * 4
							 + allDresses.LongBottoms.Length * 6 + allDresses.ShortBottoms.Length * 4
							 + allDresses.ShortShoes.Length + allDresses.LongShoes.Length * 2 + allDresses.Necklace.Length * 4 + allDresses.Accessories.Length * 2;
		// Returns a power of two strictly greater than the cell total. For example, 100 gives 128,
		// and 128 gives 256.
		count = Mathf.NextPowerOfTwo(count + 1);
		return count;
	}
	/// <summary>
	/// Looks up a dress by id in the collection currently held in memory.
	/// </summary>
	public Dress GetDress(string dressId)
	{
		return allDresses.GetDress(dressId);
	}
	/// <summary>
	/// Adds or updates a dress in the collection and overwrites Dresses.xml with the result. When
	/// an existing white dress (id ending in "W") is updated, UpdateDressVisibility is called with
	/// false and d is then added as a new dress; any other update is made in place.
	/// </summary>
	public void SaveNewDressAddButton(Dress d, bool UpdateCurrentDress, Dress current)
	{
		// Init runs before any change and AddDressesToArray after it, so the serialized arrays
		// include the change.
		allDresses.Init();
		if (UpdateCurrentDress)
		{
			if (d.dressId.EndsWith("W"))
			{
				allDresses.UpdateDressVisibility(d, false);
				allDresses.AddNewDress(d);
			}
			else
			{
				allDresses.UpdateDress(d);
			}
		}
		else
		{
			allDresses.AddNewDress(d);
		}
		allDresses.AddDressesToArray();
		XmlSerializer xmlDresses = new XmlSerializer(typeof(AllDresses));
		// StreamWriter overwrites the existing file; the grid is not rebuilt here, and
		// CreateLayout() reloads this file to show the change.
		TextWriter writer = new StreamWriter(Application.persistentDataPath + "/Dresses.xml");
		xmlDresses.Serialize(writer, allDresses);
		writer.Close();
	}
	/// <summary>
	/// Same save path as the Add button, but afterwards it calls BackButtonClick on
	/// LoadSelectedDressToSilo.
	/// </summary>
	public void SaveNewDressSaveButton(Dress d, bool UpdateCurrentDress)
	{
		allDresses.Init();
		if (UpdateCurrentDress)
		{
			if (d.dressId.EndsWith("W"))
			{
				allDresses.UpdateDressVisibility(d, false);
				allDresses.AddNewDress(d);
			}
			else
			{
				allDresses.UpdateDress(d);
			}
		}
		else
		{
			allDresses.AddNewDress(d);
		}
		allDresses.AddDressesToArray();
		XmlSerializer xmlDresses = new XmlSerializer(typeof(AllDresses));
		TextWriter writer = new StreamWriter(Application.persistentDataPath + "/Dresses.xml");
		xmlDresses.Serialize(writer, allDresses);
		writer.Close();
		LoadSelectedDressToSilo.Instance.BackButtonClick();
	}
	/// <summary>
	/// Removes the dress from the collection, rewrites Dresses.xml, and then calls BackButtonClick
	/// on LoadSelectedDressToSilo.
	/// </summary>
	public void DeleteDress(Dress current)
	{
		allDresses.Init();
		allDresses.DeleteDress(current);
		allDresses.AddDressesToArray();
		XmlSerializer xmlDresses = new XmlSerializer(typeof(AllDresses));
		TextWriter writer = new StreamWriter(Application.persistentDataPath + "/Dresses.xml");
		xmlDresses.Serialize(writer, allDresses);
		writer.Close();
		LoadSelectedDressToSilo.Instance.BackButtonClick();
	}
}
