/*
 * Copies the parent renderer's sorting layer onto this renderer and draws it at order 12.
 */
using UnityEngine;

public class SetSortingLayerForText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().sortingLayerName= transform.parent.GetComponent<Renderer>().sortingLayerName;
		GetComponent<Renderer>().sortingOrder =12 ;
	}
	
	
}
