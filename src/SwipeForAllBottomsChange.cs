/*
 * Lets the bottoms strip be dragged along x, showing both preview items once it moves away from
 * centre, and on release passes the left or right item to DollManager when past the threshold or
 * hides both otherwise; the strip is then put back at its pressed position. UpdateDresses fills
 * the holders that Start finds, so it needs Start to have run, and it must run before the first
 * drag.
 */
using UnityEngine;
using System.Collections;

public class SwipeForAllBottomsChange : MonoBehaviour {

	public static SwipeForAllBottomsChange Instance;

	private Transform LeftDress;
	private Transform RightDress;


	private Transform LeftDressItem;
	private Transform RightDressItem;
	/// <summary>
	/// World-x limits for the drag and the release; non-HD devices get ±2.2 and 0.6 in Start.
	/// </summary>
	private float minClampX = -2.8f;
	private float maxClampX = 2.8f;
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
		
		offset = pos - transform.position;
	}
	
	void OnMouseUp()
	{
		
		// Example on a non-HD device: releasing at x -0.7 passes 0.6 and, being negative, sends
		// the right item.
		if(minSwipeThreshhold < Mathf.Abs(transform.position.x))
		{
			if(transform.position.x > 0)
			{
				DollManager.Instance.ChangeLeftAllBottomDress(LeftDressItem);
			}
			else
			{
				DollManager.Instance.ChangeRightAllBottomDress(RightDressItem);
			}
		}
		else
		{
			LeftDressItem.gameObject.SetActive(false);
			RightDressItem.gameObject.SetActive(false);
		}
		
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
			// Clamping comes after removing the grip offset: with limits ±2.8, a pointer pushed to
			// 3.5 holds the strip at 2.8.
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
		// Yields a frame because Destroy is deferred; the old child would still be listed under
		// the holder until then.
		yield return null;

		leftTransform.SetParent(LeftDress);
		leftTransform.localPosition = Vector3.zero;
		
		rightTransform.SetParent(RightDress);
		rightTransform.localPosition = Vector3.zero;
		
		LeftDressItem = leftTransform;
		RightDressItem = rightTransform;
	}
}
