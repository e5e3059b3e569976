/*
 * Slides the tops strip along x under the pointer, within clamp limits, and reveals both preview
 * items past 0.2; on release beyond the threshold DollManager gets the left item for positive x or
 * the right for negative x, otherwise both previews are hidden, and the strip returns to its
 * pressed spot. UpdateDresses replaces the preview items under the holders found in Start.
 */
using UnityEngine;
using System.Collections;

public class SwipeForTopChange : MonoBehaviour {

	public static SwipeForTopChange Instance;
	
	private Transform LeftDress;
	private Transform RightDress;

	
	private Transform LeftDressItem;
	private Transform RightDressItem;
	private float minClampX = -2.8f;
	private float maxClampX = 2.8f;
	/// <summary>
	/// Starts at 0.6 on every device, so Start's non-HD branch changes only the clamp range.
	/// </summary>
	private float minSwipeThreshhold = 0.6f;
	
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
		// Any device type other than HD narrows the drag range to ±2.2; the
		// threshold stays 0.6.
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
		
		// With 0.6, a release at x 0.5 falls short and hides the previews, while 0.7 commits the
		// left item.
		if (minSwipeThreshhold < Mathf.Abs(transform.position.x))
		{
			if(transform.position.x > 0)
			{
				DollManager.Instance.ChangeLeftTopDress(LeftDressItem);
			}
			else
			{
				DollManager.Instance.ChangeRightTopDress(RightDressItem);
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
		else
		{
			// Drags are not applied while the first touch is over UI; this branch only logs it.
			Debug.Log ("pointer over gameobject");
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
		// Waiting a frame lets the deferred Destroy take the old child away before the new one is
		// attached.
		yield return null;

		leftTransform.SetParent(LeftDress);
		leftTransform.localPosition = Vector3.zero;
		
		rightTransform.SetParent(RightDress);
		rightTransform.localPosition = Vector3.zero;
		
		LeftDressItem = leftTransform;
		RightDressItem = rightTransform;
	}
}
