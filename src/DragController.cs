using UnityEngine;
using UnityEngine.EventSystems;

public struct Boxes{				//structure to hols the position and boxmodels
	public BoxModels boxModel;
	public Vector3 anchorPos;

	public Boxes(BoxModels model, Vector3 pos)
	{
		boxModel = model;
		anchorPos = pos;
	}
}
/**CONTROLLER CLASS TO DRAG AND SELECT A BOXMODEL .....
 * HEAVILY MODIFIED TO WORK FROM ONMOUSEDOWN TO ONMOUSEUP
 * */
/**this controller class handles all the dragging and zooming*/
public class DragController : MonoBehaviour
{
	public static DragController Instance;
	public float limitX;
	public float limitY;
	private Vector3 offset = Vector3.zero;
	private float zoomSpeed = 0.05f;
	public float maxZoom = 8f;

	private Vector3 mouseDownPos;		//variable to store Mouse down position
	private Vector3 mouseUpPos;			//variable to store mouse Up position
	private float initialX;					//initial limit position when zoom is max
	private float initialY;					//initial for tab
	public float initialCamSize;			// camsize is different for different devices, this holds that value

	private void Awake(){
		Instance = this;
	}

	/// <summary>
	/// These camera sizes must match the ones that ResetLimits measures zoom against.
	/// </summary>
	private void Start(){
	if(Helper.Device == DeviceResolutionTypes.iPhoneX)
			initialCamSize = 6.4f;
		else if(Helper.Device == DeviceResolutionTypes.NHD)
			initialCamSize = 4f;
		else if(Helper.Device == DeviceResolutionTypes.IPad)
			initialCamSize = 5.12f;
		else if(Helper.Device == DeviceResolutionTypes.HDPlus)
			initialCamSize = 6.4f;
		else
			initialCamSize = 5.12f;
	}

	private void OnMouseDown(){								//get the mouse down position for future checking
		Vector3 screenPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		screenPoint.z = transform.position.z;
		// Keeps the grab offset so the board does not jump to centre on the pointer when dragging
		// starts.
		offset = screenPoint - transform.position;
		mouseDownPos = Input.mousePosition; // get the mouse down position on Hit
	}

	/**is eexcuted on dragging the mouse after mouse has been pressed down*/
	private void OnMouseDrag()
	{
		if(LoadSelectedDressToSilo.Instance.AgeGatePanel.activeInHierarchy)
			return;

		// World Space point for mouse position
		Vector3 objPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		objPosition.z = transform.position.z;
		objPosition -= offset;

		float adjustPosForTabZoom = 0f;

		objPosition.x = Mathf.Clamp(objPosition.x, -limitX, limitX);
		objPosition.y = Mathf.Clamp(objPosition.y, -limitY - adjustPosForTabZoom, limitY); // limit the Y position to the semi-confortable area
		transform.position = objPosition;

		FilterDresses.Instance.CloseFilter();
	}

	private void OnMouseUp(){   // excutes on mouse up
		if(LoadSelectedDressToSilo.Instance.AgeGatePanel.activeInHierarchy)
			return;

		// Reads touch 0, so this path expects an active touch and is not meant for plain mouse
		// input.
		if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {
		mouseUpPos = Input.mousePosition;  // get the mouse position on release

			//if the mouse up and mouse down are equal within 10 points then do a raycast to scene and choose the box
			if((mouseUpPos - mouseDownPos).magnitude < 10) //the distance between the two points, not between their distances from the screen origin
			{
				Vector3 myscreenPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

				RaycastHit2D[] hit = Physics2D.RaycastAll(myscreenPoint, Vector3.forward, 100f);


				if(hit.Length > 0)
				{
	                for(int i = 0; i < hit.Length; i++)
					{
						// Skips the board's own collider so that only the closets under the
						// pointer are acted on; every closet hit in the same cast is handled in
						// turn.
						if(!hit[i].transform.name.Equals(transform.name))
						{
							Transform hitTransform = hit[i].transform;

							ButtonClickSound.instance.playButtonClickSound();

							// An active "lockCloset" child means the closet is locked, so the shop
							// opens instead of the closet.
							if(!hitTransform.FindChild("lockCloset").gameObject.activeInHierarchy)
							{
                                 // Hides the board and restores the device's camera size before
                                 // the closet loads, then recomputes the drag limits for that
                                 // size.
                                 transform.parent.gameObject.SetActive(false);
                                
								 string closetName = hitTransform.name;
                                Camera.main.orthographicSize = initialCamSize;

								LoadSelectedDressToSilo.Instance.Select(closetName);
								BackButtonPress.Instance.AddToStack(ScreenTypes.DesignBoard);
								ResetDrag(maxZoom);
								ResetLimits();
								}
							else
							{
								LoadSelectedDressToSilo.Instance.ShowShoppingCart("dragController");
							}
						}
	               	}
	            }
	         }
      	}
   	}

	/*code re-use: to reset limits.*/
	public void ResetDrag(float mZoom)
	{
		Bounds dressObjectBounds = transform.GetComponent<BoxCollider2D>().bounds;

		//minimum camera height and width
		float refHeight = 7.2f;
		float refWidth = 12.8f;

		//check for target device resolution to set min camera height and width
		if(Helper.Device == DeviceResolutionTypes.NHD)
		{
			refHeight = 4.8f; 
			refWidth = 8f;
		}
		else if(Helper.Device == DeviceResolutionTypes.IPad)
		{
			refHeight = 7.68f;
			refWidth = 10.24f;
		}
		else if(Helper.Device == DeviceResolutionTypes.Tabs)
		{
			refHeight = 6f;
			refWidth = 10.24f;
		}
		else if(Helper.Device == DeviceResolutionTypes.HDPlus)
		{
			refHeight = 8f;
			refWidth = 12.8f;
		}


		float objWidth = dressObjectBounds.size.x/2f;
		// Subtracts half the reference height from the half width and half the reference width
		// from the half height. For example, a collider 20 wide on the default device gives 10 -
		// 3.6 = 6.4 for limitX.
		limitX = objWidth - refHeight/2f;
		initialX = limitX;

		float objHeight = dressObjectBounds.size.y/2f;
		limitY = objHeight - refWidth/2f;
		initialY = limitY;

		maxZoom = mZoom;
	}

	/** checks for two touch based pinch zoom*/
	void Update()
	{
		if (Input.touchCount == 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			// ... change the orthographic size based on the change in distance between the touches.
			Camera.main.orthographicSize += deltaMagnitudeDiff * zoomSpeed;

			// Keep the orthographic size between the minimum and the maximum zoom.
			Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, 2.5f, maxZoom);

			// The limits are rebuilt every frame of a pinch so the clamp in OnMouseDrag follows
			// the current zoom.
			ResetDrag(maxZoom);
			ResetLimits();
		}
	}

	/**code re-use: resets limits for X and Y. Done to avoid code under OnmouseUp and separate class*/
	public void ResetLimits()
	{
		// Zooming in below initialCamSize shows less of the board, so the limits grow; X is scaled
		// by the aspect ratio because the visible width changes by size times aspect.
		limitX = initialX + (initialCamSize - Camera.main.orthographicSize) * Helper.targetAspect;
		limitY = initialY + (initialCamSize - Camera.main.orthographicSize);
	}
}
