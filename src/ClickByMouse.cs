/*
 * Forwards a mouse press on this sprite to the board's ApplyDetail.
 */
using UnityEngine;
public class ClickByMouse : MonoBehaviour {

	 
	void OnMouseDown()
	{
		LoadSelectedDressToSilo.Instance.ApplyDetail(transform.GetComponent<SpriteRenderer>());
		
	}
}
