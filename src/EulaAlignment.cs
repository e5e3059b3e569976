/*
 * Holds one panel reference, cleared when the component is destroyed.
 */
using UnityEngine;

public class EulaAlignment : MonoBehaviour {

	public GameObject Panel;

	void OnDestroy(){
		Panel = null;
	}

	void Start () {

	}

}
