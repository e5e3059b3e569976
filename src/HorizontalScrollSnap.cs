/*
 * Runs a looping horizontal carousel of clothing sprites and applies the chosen one to the doll.
 * UpdateScrollItems fills the panel from pooled items for one dress type and centres the middle
 * item. UpdateNow runs at the end of each drag and whenever it is called from outside; it moves
 * the item at one edge to the other edge once the panel strays more than one slot from its start,
 * then eases toward the child nearest centerObjToSnapTo. When the ease lands after a drag, the
 * snapped sprite's name goes to DollManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class HorizontalScrollSnap : MonoBehaviour
{
	#region Public Members
	public static HorizontalScrollSnap Instance;
	public RectTransform scrollpanel;
	public GameObject itemPrefab;
	public RectTransform centerObjToSnapTo;
	public int ItemDistance=200;
	public ScrollRect scrollRect;
	public Transform poolParent;
	#endregion

	#region Private Members
	Vector2 InitialAnchorPos;
	GameObjectPool scrollObjectPool = new GameObjectPool();
	float[] DistanceToCenter;
	bool IsDragging = false;
	int SnappingImageIndex;
	/// <summary>
	/// StartDrag sets this and the first completed snap clears it, so one drag applies at most one
	/// item to the doll.
	/// </summary>
	bool changeItem = false;
	DressTypes currentType;
	/// <summary>
	/// This is the child last applied. StartDrag restores its first child to opaque white, which
	/// LerpToImage had made transparent.
	/// </summary>
	Transform selectedItem;
	#endregion

	#region Unity Methods
	void OnDestroy(){
		scrollObjectPool = null;
		poolParent = null;
		scrollRect = null;
		centerObjToSnapTo = null;
		itemPrefab = null;
		scrollpanel = null;
		Instance = null;
	}
	void Awake()
	{
		Instance = this;
		scrollObjectPool.Init(itemPrefab, 160, poolParent);
	}
	#endregion

	#region Scrollview Methodes
	/// <summary>
	/// The type is cast to DressTypes. Items are placed at x = n * ItemDistance, where n counts
	/// only the sprites that pass each filter, so filtered lists stay evenly spaced. Accessories
	/// and necklaces get an extra trailing item with a null sprite. ScrollRect stays disabled while
	/// items are spawned.
	/// </summary>
	public void UpdateScrollItems(int type)
	{
		scrollpanel.anchoredPosition = Vector2.zero;
		scrollObjectPool.UnSpawnAll(scrollpanel.transform);
		currentType = (DressTypes)type;
		scrollRect.enabled = false;
		switch (currentType)
		{
			case DressTypes.Accessories:
				for (int i = 0; i < SpriteHelper.Instance.ScrollAccessories.Count; i++)
				{
					Vector2 pos = new Vector2(i * ItemDistance, 0);
					scrollObjectPool.Spawn(scrollpanel, SpriteHelper.Instance.ScrollAccessories[i], pos);
				}
				scrollObjectPool.Spawn(scrollpanel, null, new Vector2(SpriteHelper.Instance.ScrollAccessories.Count * ItemDistance, 0));
				break;
			case DressTypes.Head:
				for (int i = 0; i < SpriteHelper.Instance.ScrollHeads.Count; i++)
				{
					Vector2 pos = new Vector2(i * ItemDistance, 0);
					scrollObjectPool.Spawn(scrollpanel, SpriteHelper.Instance.ScrollHeads[i], pos);
				}
				break;
			case DressTypes.LongBottom:
				int count = 0;
				for (int i = 0; i < SpriteHelper.Instance.ScrollBottoms.Count; i++)
				{
					// The sixth character of the sprite name sorts it into the long or the short
					// list. A name shorter than six characters makes Substring throw.
					if ((SpriteHelper.Instance.ScrollBottoms[i].name.Substring(5, 1)).Equals("P"))
					{
						Vector2 pos = new Vector2(count * ItemDistance, 0);
						scrollObjectPool.Spawn(scrollpanel, SpriteHelper.Instance.ScrollBottoms[i], pos);
						count++;
					}
				}
				break;
			case DressTypes.LongTop:
				count = 0;
				for (int i = 0; i < SpriteHelper.Instance.ScrollTops.Count; i++)
				{
					if ((SpriteHelper.Instance.ScrollTops[i].name.Substring(5, 1)).Equals("Z"))
					{
						Vector2 pos = new Vector2(count * ItemDistance, 0);
						scrollObjectPool.Spawn(scrollpanel, SpriteHelper.Instance.ScrollTops[i], pos);
						count++;
					}
				}
				break;
			case DressTypes.Necklaces:
				for (int i = 0; i < SpriteHelper.Instance.ScrollNecklace.Count; i++)
				{
					Vector2 pos = new Vector2(i * ItemDistance, 0);
					scrollObjectPool.Spawn(scrollpanel, SpriteHelper.Instance.ScrollNecklace[i], pos);
				}
				scrollObjectPool.Spawn(scrollpanel, null, new Vector2(SpriteHelper.Instance.ScrollNecklace.Count * ItemDistance, 0));
				break;
			case DressTypes.Shoes:
				for (int i = 0; i < SpriteHelper.Instance.ScrollShoes.Count; i++)
				{
					Vector2 pos = new Vector2(i * ItemDistance, 0);
					scrollObjectPool.Spawn(scrollpanel, SpriteHelper.Instance.ScrollShoes[i], pos);
				}
				break;
			case DressTypes.ShortBottom:
				count = 0;
				for (int i = 0; i < SpriteHelper.Instance.ScrollBottoms.Count; i++)
				{
					if (!(SpriteHelper.Instance.ScrollBottoms[i].name.Substring(5, 1)).Equals("P"))
					{
						Vector2 pos = new Vector2(count * ItemDistance, 0);
						scrollObjectPool.Spawn(scrollpanel, SpriteHelper.Instance.ScrollBottoms[i], pos);
						count++;
					}
				}
				break;
			case DressTypes.ShortTop:
				count = 0;
				for (int i = 0; i < SpriteHelper.Instance.ScrollTops.Count; i++)
				{
					if (!(SpriteHelper.Instance.ScrollTops[i].name.Substring(5, 1)).Equals("Z"))
					{
						Vector2 pos = new Vector2(count * ItemDistance, 0);
						scrollObjectPool.Spawn(scrollpanel, SpriteHelper.Instance.ScrollTops[i], pos);
						count++;
					}
				}
				break;
		}
		scrollRect.enabled = true;
		// Centres the middle child. With 5 items at 200 spacing, child 2 sits at x = 400, so the
		// panel moves to -400, and InitialAnchorPos records that value. At least one child must
		// exist, or GetChild fails.
		scrollpanel.anchoredPosition = -(scrollpanel.transform.GetChild(scrollpanel.childCount / 2).GetComponent<RectTransform>().anchoredPosition);
		InitialAnchorPos = scrollpanel.anchoredPosition;
		DistanceToCenter = new float[scrollpanel.childCount];
		// UpdateNow does nothing until this flag is set.
		ClosetButtonsAnimationScript.Instance.itemsAdded = true;
	}

     public void UpdateNow()
    {

        if (ClosetButtonsAnimationScript.Instance.itemsAdded && !IsDragging)
        {
            // Wraps by one slot. The panel steps ItemDistance right, every child but the first
            // steps left, and the first child moves to x = (count-1) * ItemDistance as the last
            // sibling, so nothing shifts on screen. With 5 items and a start of -400, a panel at
            // -610 goes to -410, the child at 200 goes to 0 and the old first child goes to 800. A
            // single call wraps at most one slot.
            if (scrollpanel.anchoredPosition.x < InitialAnchorPos.x - ItemDistance)
            {
                Vector2 temp = new Vector2(scrollpanel.anchoredPosition.x + ItemDistance, scrollpanel.anchoredPosition.y);
                scrollpanel.anchoredPosition = temp;
                for (int i = 1; i < scrollpanel.childCount; i++)
                {
                    RectTransform child = scrollpanel.GetChild(i).GetComponent<RectTransform>();
                    temp = child.anchoredPosition;
                    temp.x -= ItemDistance;
                    child.anchoredPosition = temp;
                    DistanceToCenter[i - 1] = Mathf.Abs(centerObjToSnapTo.transform.position.x - child.transform.position.x);
                }
                RectTransform firstchild = scrollpanel.GetChild(0).GetComponent<RectTransform>();
                temp = firstchild.anchoredPosition;
                temp.x = (scrollpanel.childCount - 1) * ItemDistance;
                firstchild.anchoredPosition = temp;
                firstchild.transform.SetAsLastSibling();
                DistanceToCenter[scrollpanel.childCount - 1] = Mathf.Abs(centerObjToSnapTo.transform.position.x - firstchild.transform.position.x);
            }
            else if (scrollpanel.anchoredPosition.x > InitialAnchorPos.x + ItemDistance)
            {
                // In the mirror case the panel steps left, every child but the last steps right,
                // and the last child moves to x = 0 as the first sibling.
                Vector2 temp = new Vector2(scrollpanel.anchoredPosition.x - ItemDistance, scrollpanel.anchoredPosition.y);
                scrollpanel.anchoredPosition = temp;
                for (int i = scrollpanel.childCount - 2; i >= 0; i--)
                {
                    RectTransform child = scrollpanel.GetChild(i).GetComponent<RectTransform>();
                    temp = child.anchoredPosition;
                    temp.x += ItemDistance;
                    child.anchoredPosition = temp;
                    DistanceToCenter[i + 1] = Mathf.Abs(centerObjToSnapTo.transform.position.x - child.transform.position.x);
                }
                RectTransform lastchild = scrollpanel.GetChild(scrollpanel.childCount - 1).GetComponent<RectTransform>();
                temp = lastchild.anchoredPosition;
                temp.x = 0;
                lastchild.anchoredPosition = temp;
                lastchild.transform.SetAsFirstSibling();
                DistanceToCenter[0] = Mathf.Abs(centerObjToSnapTo.transform.position.x - lastchild.transform.position.x);
            }
            // The distance from centerObjToSnapTo is measured in world space for every child after
            // any wrap.
            for (int i = 0; i < scrollpanel.childCount; i++)
                DistanceToCenter[i] = Mathf.Abs(centerObjToSnapTo.transform.position.x - scrollpanel.GetChild(i).transform.position.x);
            // On a tie the lowest index wins, because the scan stops at the first equal entry.
            float minDistanceToCenter = Mathf.Min(DistanceToCenter);
            for (int i = 0; i < DistanceToCenter.Length; i++)
            {

                if (minDistanceToCenter == DistanceToCenter[i])
                {
                    SnappingImageIndex = i;
                    break;
                }
            }
            if (!IsDragging)
            {
                if (scrollRect.velocity.magnitude < 1.5f)
                {
                    // The target is the negated slot offset: index 3 at 200 spacing gives -600.
                    // Easing only runs once the scroll velocity drops under 1.5.
                    LerpToImage(SnappingImageIndex * -(ItemDistance));
                }
            }
        }

    }

	void UpdateSnappedItemOnDoll(string name)
	{
		#region StringConversion
		switch (currentType)
		{
			case DressTypes.Accessories:
				DollManager.Instance.ChangeAccessoriesDress(name);
				break;
			case DressTypes.Head:
				// On devices other than IPad and Tabs, hyphens in head names become underscores
				// before the doll lookup.
				if (Helper.Device != DeviceResolutionTypes.IPad && Helper.Device != DeviceResolutionTypes.Tabs)
				{
					name = name.Replace("-", "_");
				}
				DollManager.Instance.ChangeHeadImage(name, false);
				break;
			case DressTypes.LongBottom:
				DollManager.Instance.ChangeBottomDress(name);
				break;
			case DressTypes.LongTop:
				// Top changes run as coroutines on this component, so they stop if it is destroyed
				// or deactivated.
				StartCoroutine(DollManager.Instance.ChangeTopDress(name));
				break;
			case DressTypes.Necklaces:
				DollManager.Instance.ChangeNecklaceDress(name);
				break;
			case DressTypes.Shoes:
				DollManager.Instance.ChanngeShoeDress(name);
				break;
			case DressTypes.ShortBottom:
				DollManager.Instance.ChangeBottomDress(name);
				break;
			case DressTypes.ShortTop:
				StartCoroutine(DollManager.Instance.ChangeTopDress(name));
				break;
		}

		#endregion
	}

	void LerpToImage(int position)
	{
		// Each call covers a fraction Time.deltaTime * 10 of the remaining gap, about one sixth at
		// 60 fps. Going from -350 toward -400, the panel lands near -358.3. The snap finishes when
		// the rounded x equals the target.
		float newX = Mathf.Lerp(scrollpanel.anchoredPosition.x, position, Time.deltaTime * 10f);
		Vector2 newPosition = new Vector2(newX, scrollpanel.anchoredPosition.y);
		scrollpanel.anchoredPosition = newPosition;
		if (Mathf.RoundToInt(scrollpanel.anchoredPosition.x) == position)
		{

			if (changeItem)
			{
				changeItem = false;
				selectedItem = scrollpanel.GetChild(SnappingImageIndex);
                if (selectedItem.GetComponent<Image>().sprite != null)
                {
                    Color tempColor = Color.white;
                    tempColor.a = 0;

                    // Child 0 of the snapped item stays fully transparent until the next drag
                    // starts.
                    selectedItem.GetChild(0).GetComponent<Image>().color = tempColor;
                    string name = selectedItem.GetComponent<Image>().sprite.name;
                    // The last two characters of the sprite name are dropped before the doll
                    // lookup, so every name needs at least two characters.
                    name = name.Substring(0, name.Length - 2);
                    UpdateSnappedItemOnDoll(name);

                }
				else
				{
					// The trailing null-sprite slot sends an empty name.
					UpdateSnappedItemOnDoll(string.Empty);
				}
			}
		}
	}

	#endregion

	#region ScrollviewDrag
	public void StartDrag()
	{
		changeItem = true;
		IsDragging = true;
		if (selectedItem != null)
		{
			selectedItem.GetChild(0).GetComponent<Image>().color = Color.white;
		}
	}

	public void EndDrag()
	{
		// IsDragging is cleared first so that UpdateNow wraps and snaps at once.
		IsDragging = false;
		UpdateNow();
	}

	#endregion
}
