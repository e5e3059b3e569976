/*
 * Slides the accessories strip left or right under the pointer and, on release, either passes the
 * previewed left or right item to DollManager or hides both previews, then returns the strip to
 * where it was pressed. UpdateDresses parents the preview items under the LeftDress and RightDress
 * holders and must run once before dragging, since drag and release use the stored items.
 */
using UnityEngine;
using System.Collections;

public class SwipeForAccessoriesChange : MonoBehaviour {

	public static SwipeForAccessoriesChange Instance;

	private Transform LeftDress;
	private Transform RightDress;

	private Transform LeftDressItem;
	private Transform RightDressItem;
	/// <summary>
	/// Drag limits and release threshold in world x; Start narrows them on non-HD devices.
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
		
		LeftDress 	= transform.FindChild("LeftDress");
		RightDress 	= transform.FindChild("RightDress");
		
	}
	
	void Start () {
		// Any device type other than HD narrows the drag range to ±2.2 and lowers
		// the swipe threshold to 0.6.
		if(Helper.Device != DeviceResolutionTypes.HD)
		{
			minClampX = -2.2f;
			maxClampX = 2.2f;
			minSwipeThreshhold = 0.6f;
		}
	}
	
	void OnMouseDown()
	{
		startPosition = this.transform.localPosition;
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		pos.z = transform.position.z;
		pos.y = transform.position.y;
		
		// The gap between pointer and object at press time, subtracted while dragging so the strip
		// keeps its grip instead of jumping; y and z are copied first, so only x can differ.
		offset = pos - transform.position;
	}
	
	void OnMouseUp()
	{
		
		// Strict test on world x: on HD a release at 1.0 passes 0.8, one at exactly 0.8 does not;
		// positive x keeps the left item.
		if (minSwipeThreshhold < Mathf.Abs(transform.position.x))
		{
			if(transform.position.x > 0)
			{
				DollManager.Instance.ChangeLeftAccessoriesDress(LeftDressItem);
			}
			else
			{
				DollManager.Instance.ChangeRightAccessoriesDress(RightDressItem);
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
		// Destroy only acts at the end of the frame, so waiting one frame lets the old child go
		// before the new item takes its place.
		yield return null;

		leftTransform.SetParent(LeftDress);
		leftTransform.localPosition = Vector3.zero;
		
		rightTransform.SetParent(RightDress);
		rightTransform.localPosition = Vector3.zero;
		
		LeftDressItem = leftTransform;
		RightDressItem = rightTransform;
	}
}
