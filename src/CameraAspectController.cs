using UnityEngine;

public class CameraAspectController : MonoBehaviour
{
	/// <summary>
	/// Not serialized, so no inspector value is kept for it. Start sets it from Helper.Device, and
	/// other device types keep 9:16.
	/// </summary>
	[System.NonSerialized]
	public float targetaspect= 9f/16f;


	void Awake () {

	}
	
	void Start()
	{


		if(Helper.Device == DeviceResolutionTypes.HD)
		{
			targetaspect = 9f/16f;
		}else if(Helper.Device == DeviceResolutionTypes.NHD)
		{
			targetaspect = 3f/5f;
		}else if(Helper.Device == DeviceResolutionTypes.HDPlus)
		{
			targetaspect = 1f/1.6f;
		}else if(Helper.Device == DeviceResolutionTypes.IPad)
		{
			targetaspect = 3f/4f;
		}else if(Helper.Device == DeviceResolutionTypes.Tabs)
		{
			targetaspect = 600f/1024f;
		}

		// determine the game window's current aspect ratio
		float windowaspect = (float)Screen.width / (float)Screen.height;

		// current viewport height should be scaled by this amount
		float scaleheight = windowaspect/targetaspect; 

		// obtain camera component so we can modify its viewport
		Camera camera = GetComponent<Camera>();
		Debug.Log (targetaspect);

		// if scaled height is less than current height, add letterbox
		if (scaleheight < 1.0f)
		{  
			// The window is narrower than the target, so full width is kept and a reduced height
			// is centred. For example, a 9/16 target in a 0.5 window gives height ≈0.889 and y
			// ≈0.056.
			Rect rect = camera.rect;

			rect.width = 1.0f;


			rect.height = scaleheight;

			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;

			camera.rect = rect;

			
		}
		else // add pillarbox
		{
			// The window is wider than the target, so a reduced width is centred. For example, a
			// 9/16 target in a 0.75 window gives width 0.75 and x 0.125.
			float scalewidth = 1.0f / scaleheight;
			
			Rect rect = camera.rect;
			
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;
			
			camera.rect = rect;
		}
	}

	void Update()
	{
		if(Input.touchCount>0)
		{
			Debug.Log("Touched the screen");
		}
	}

	
	void OnApplicationPause(bool paused)
	{
		Debug.Log("Application is paused " + paused);

	}

}
