/*
 * Swipe handler for the shoes strip: dragging slides it along x and reveals the two preview items
 * once past 0.2, and releasing beyond the threshold passes the left or right item to DollManager.
 * UpdateDresses swaps the preview items beneath the LeftDress and RightDress holders, waiting a
 * frame between removing the old ones and adding the new.
 */
using UnityEngine;
using System.Collections;

public class SwipeForShoeChange : MonoBehaviour {

	public static SwipeForShoeChange Instance;
	
	private Transform LeftDress;
	private Transform RightDress;

	
	private Transform LeftDressItem;
	private Transform RightDressItem;
	private float minClampX = -2.8f;
	private float maxClampX = 2.8f;
	/// <summary>
	/// On HD a release must pass |x| 0.8; other devices use 0.6 from Start.
	/// </summary>
	private float minSwipeThreshhold = 0.8f;
	
	Vector3 startPosition = Vector3.zero;
	Vector3 offset = Vector3.zero;

	void OnDestroy() {
		
		LeftDress = null;
		RightDress = null;
		
		LeftDressItem = null;
		RightDressItem = null;
		
		Instance = null;
	}
	
	void Awake () 
	{
		
		//do init
		Instance = this;
		
	}
	void Start () {
		// Any device type other than HD narrows the drag range to ±2.2 and lowers
		// the threshold to 0.6.
		if(Helper.Device != DeviceResolutionTypes.HD)
		{
			minClampX = -2.2f;
			maxClampX = 2.2f;
			minSwipeThreshhold = 0.6f;
		}
		
		LeftDress 	= transform.FindChild("LeftDress");
		RightDress 	= transform.FindChild("RightDress");
	}
	
	void OnMouseDown()
	{
		startPosition = this.transform.localPosition;
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		pos.z = transform.position.z;
		pos.y = transform.position.y;
		
		// Example: pressing at x 0.3 on a strip at 0 gives offset 0.3, so a pointer later at 1.3
		// puts the strip at 1.0.
		offset = pos - transform.position;
	}
	
	void OnMouseUp()
	{
		
		// Exactly at the threshold counts as a short swipe.
		if (minSwipeThreshhold < Mathf.Abs(transform.position.x))
		{
			if(transform.position.x > 0)
			{
				DollManager.Instance.ChangeLeftShoeDress(LeftDressItem);
			}
			else
			{
				DollManager.Instance.ChangeRightShoeDress(RightDressItem);
			}
		}
		else
		{
			LeftDressItem.gameObject.SetActive(false);
			RightDressItem.gameObject.SetActive(false);
		}
		
		// Restores the position stored at press, whichever branch ran above.
		transform.localPosition = startPosition;
		
	}
	
	void OnMouseDrag()
	{
		if(!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pos.z = transform.position.z;
			pos.y = transform.position.y;
			pos -= offset;
			pos.x  = Mathf.Clamp(pos.x, minClampX, maxClampX);
			transform.position = pos;
			
			if(Mathf.Abs(transform.position.x) > 0.2f)
			{
				LeftDressItem.gameObject.SetActive(true);
				RightDressItem.gameObject.SetActive(true);
			}
		}
	}
	
	public IEnumerator UpdateDresses(Transform leftTransform, Transform rightTransform)
	{
		if(LeftDress.childCount > 0)
		{
			Destroy(LeftDress.GetChild(0).gameObject);
		}
		if(RightDress.childCount > 0)
		{
			Destroy(RightDress.GetChild(0).gameObject);
		}
		yield return null;

		leftTransform.SetParent(LeftDress);
		// Zeroing the local position centres the new item on its holder.
		leftTransform.localPosition = Vector3.zero;
		
		rightTransform.SetParent(RightDress);
		rightTransform.localPosition = Vector3.zero;
		
		LeftDressItem = leftTransform;
		RightDressItem = rightTransform;
	}
}
