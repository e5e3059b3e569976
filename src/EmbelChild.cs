using UnityEngine;
/**THIS CLASS DOES NOT CONTROL ANY ANCHOR POINTS AND JUST KEEPS FOLLOWING THE MOUSE*/
public class EmbelChild : MonoBehaviour {
	
	public bool drag;
	Vector3 offset = Vector3.zero;

	private void OnMouseUp()
	{       //Keeping z-axis negative always
		Vector3 emPos = transform.localPosition;
		// Sets z to -1 on release so the placed piece is drawn in front of its parent item; while
		// it is held, z is 0.
		emPos.z = -1f;
		transform.localPosition = emPos;
		drag = false;
	}

	private void OnMouseDown()
	{
		Vector3 screenPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		screenPoint.z = transform.position.z;
		offset = screenPoint - transform.position;
		Vector3 emPos = transform.localPosition;
		emPos.z = 0f;
		transform.localPosition = emPos;

		drag = true;	
	}

	private void OnMouseDrag()
	{
		drag = true;
	}

	void FixedUpdate()
	{
		// The copy EmbelParent makes on a drop never gets OnMouseUp, so a drag also ends once no
		// touch is held.
		if(Input.touchCount == 0)
			drag = false;
		if(drag)
		{
			// checks for is there any object in the scene

			Vector3 myscreenPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			RaycastHit2D[] hit = Physics2D.RaycastAll(myscreenPoint, Vector3.forward, 100f);

			
			// More than one hit is needed, because the dragged piece always hits its own collider.
			if(hit.Length > 1)
			{
				for(int i = 0; i < hit.Length; i++)
				{
					string hitName = hit[i].transform.name;

					if(!hitName.Equals(transform.name) && hitName.Contains("item")){
						// Pieces whose names start with "E" are copied onto a different item
						// through EmbelParent; other pieces are only re-parented under the item's
						// swatch.
						if(transform.name.StartsWith("E")){
							// Dropping onto the item that already owns this piece does nothing,
							// which stops it being copied again on every frame.
							if(!hitName.Equals(transform.parent.parent.name))
							{
								hit[i].transform.GetComponent<EmbelParent>().AddChild(gameObject);

								return;
							}
						}else{
							transform.SetParent(hit[i].transform.FindChild("swatch"));
						}
						
						
						Vector2 viewportPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
						// Stops once the pointer leaves the screen, so the piece is never
						// projected from outside the viewport.
						if (viewportPos.x < 0 || viewportPos.x > 1 || viewportPos.y < 0 || viewportPos.y > 1)
							return;

						Ray r = Camera.main.ViewportPointToRay(viewportPos);
						Plane p = new Plane(transform.parent.forward, transform.parent.position);

						SpriteRenderer sp = transform.parent.parent.GetComponent<SpriteRenderer>();

						float maxDist;					
						p.Raycast(r,out maxDist);

						// The hit point is converted into the grandparent sprite's local space, so
						// that sprite must exist.
						Vector3 raycastPt = sp.worldToLocalMatrix.MultiplyPoint3x4(r.origin + r.direction * maxDist);
						raycastPt -= offset;
						raycastPt.z = -1f;
						transform.localPosition = raycastPt;

						break;
					}
				}
			}
		}
	}
}
