using UnityEngine;

public class EmbelParent : MonoBehaviour {

	private Transform maskObj;
	private Transform swatchObj;


	private void OnDestroy()
	{
		maskObj = null;
		swatchObj = null;

	}

	void Start () {
		maskObj = transform.FindChild("mask");
		swatchObj = transform.FindChild("swatch");
	}

	public void AddChild(GameObject e)
	{
		// Makes a fresh copy rather than moving the swatch, and adds it to the mask so the mask
		// can clip it.
		GameObject embelCopy = Instantiate(LoadSelectedDressToSilo.Instance.EmbelObj);
		embelCopy.name = e.name;
		embelCopy.transform.SetParent(maskObj);
		maskObj.GetComponent<SpriteMask>().updateSprites(embelCopy.transform);

		Vector3 newPos = Input.mousePosition;

		//Convert mouse position from screen to viewport
		newPos = Camera.main.ScreenToViewportPoint(newPos);

		//Create a ray based on mouse position
		Ray ray = Camera.main.ViewportPointToRay(newPos);

		//Calculate the raycast
		Vector3 raycastPoint = IntersectsSprite(ray);
		raycastPoint.z = -1f;

		embelCopy.transform.localPosition = raycastPoint;


		SpriteRenderer copyRenderer = embelCopy.transform.GetComponent<SpriteRenderer>();

		//Applying sprite
		copyRenderer.sprite = e.transform.GetComponent<SpriteRenderer>().sprite;

		//Sorting layer name and order
		copyRenderer.sortingLayerName = this.transform.GetComponent<SpriteRenderer>().sortingLayerName;
		// Drawn two orders above this item so the decoration shows on top of it.
		copyRenderer.sortingOrder = this.transform.GetComponent<SpriteRenderer>().sortingOrder + 2;

		//Adding collider for child's drag and drop
		embelCopy.AddComponent<PolygonCollider2D>();

		//Passing drag true
		embelCopy.transform.GetComponent<EmbelChild>().drag = true;

		//Destroying the current swatch object
		Destroy(e);
	}

	/**
	 * Projects the ray onto this sprite's plane and returns the hit point in the sprite's local space
	 */
	private Vector3 IntersectsSprite(Ray ray)
	{
		Plane plane = new Plane(this.transform.forward, this.transform.position);
		float maxDist;
		// If the ray is parallel to the plane, maxDist comes back as 0 and the ray's origin is
		// used as the point.
		plane.Raycast(ray,out maxDist);
		
		Vector3 raycastPoint = this.transform.GetComponent<SpriteRenderer>().worldToLocalMatrix.MultiplyPoint3x4(ray.origin+ray.direction*maxDist);

		return raycastPoint;
	}

}
