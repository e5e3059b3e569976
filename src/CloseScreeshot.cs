using UnityEngine;

/// <summary>
/// Hides the main Canvas while the screenshot is shown, and restores it on the first press.
/// </summary>
public class CloseScreeshot : MonoBehaviour {

	public GameObject canvas;

	void OnDestroy() {

		canvas = null;
	}
	
	void Awake () {
		// Find only sees active objects, so "Canvas" must be active when this wakes.
		canvas = GameObject.Find ("Canvas");
		canvas.SetActive (false);
	}
	
	void OnMouseDown()
	{	

		canvas.SetActive (true);
		// The object is destroyed so the overlay closes only once.
		Destroy (this.gameObject);
	}
}
