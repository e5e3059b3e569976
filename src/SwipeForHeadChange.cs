/*
 * Swipe control for the head: dragging along x shows two sprite previews, and a release past the
 * threshold sends the left or right sprite's name to DollManager.ChangeHeadImage. A release short
 * of it hides the previews, after first calling ChangeHeadColor when the press landed within 0.5
 * of the object's x. UpdateDresses swaps in new preview sprites and hides them.
 */
using UnityEngine;

public class SwipeForHeadChange : MonoBehaviour {

	public static SwipeForHeadChange Instance;

	private SpriteRenderer LeftDress;
	private SpriteRenderer RightDress;
    private float minClampX = -2.8f;
    private float maxClampX = 2.8f;
    private float minSwipeThreshhold = 0.8f;

	Vector3 startPosition = Vector3.zero;
	Vector3 offset = Vector3.zero;

	void OnDestroy() {

		LeftDress = null;
		RightDress = null;

		Instance = null;
	}
	
	void Awake () 
	{
		
		//do init
		Instance = this;
		
		LeftDress 	= transform.FindChild("LeftDress").GetComponent<SpriteRenderer>();
		RightDress 	= transform.FindChild("RightDress").GetComponent<SpriteRenderer>();
		
		// Both previews take the left renderer's colour at 0.8 alpha, so the right one also gets
		// the left's RGB.
		Color color = LeftDress.color;
		color.a = 0.8f;
		LeftDress.color = color;
		RightDress.color = color;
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
		
        if (minSwipeThreshhold < Mathf.Abs(transform.position.x))
		{
			if(transform.position.x > 0)
			{
                DollManager.Instance.ChangeHeadImage(LeftDress.sprite.name);
			}
			else
			{
                DollManager.Instance.ChangeHeadImage(RightDress.sprite.name);
			}
		}
		else
		{
            // offset.x is fixed at press time as the pointer's x distance from the object, so this
            // tests where the press landed, not how far it moved; 0.3 off centre counts, 0.6 does
            // not.
            if(Mathf.Abs(offset.x) < 0.5f)
            {
                DollManager.Instance.ChangeHeadColor();
            }

            LeftDress.gameObject.SetActive(false);
            RightDress.gameObject.SetActive(false);
		}
		
		transform.localPosition = startPosition;
		
	}
	
	void OnMouseDrag()
	{
        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
        {

            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = transform.position.z;
            pos.y = transform.position.y;
            pos -= offset;
            pos.x  = Mathf.Clamp(pos.x, minClampX, maxClampX);
            transform.position = pos;

            // Previews appear only after the object is more than 0.2 from x 0.
            if (Mathf.Abs(transform.position.x) > 0.2f)
            {
                LeftDress.gameObject.SetActive(true);
                RightDress.gameObject.SetActive(true);
            }
        }
    }
	
	public void UpdateDresses(Sprite leftSprite, Sprite rightSprite)
	{
		LeftDress.sprite = leftSprite;
		RightDress.sprite = rightSprite;
		
		LeftDress.gameObject.SetActive(false);
		RightDress.gameObject.SetActive(false);
	}
}
