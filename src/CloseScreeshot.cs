using UnityEngine;

/// <summary>
/// Hides the main Canvas while the screenshot is shown, and restores it on the first press.
/// </summary>
public class CloseScreeshot : MonoBehaviour {

	public GameObject canvas;

	void OnDestroy() {

		canvas = null;
	}
	
	void OnEnable () {
		// Find only sees active objects, so "Canvas" must be active when this is shown.
		canvas = GameObject.Find ("Canvas");
		canvas.SetActive (false);
	}
	
	void OnMouseDown()
	{	

		canvas.SetActive (true);
		// The overlay is hidden, so the next screenshot shows it again.
		gameObject.SetActive (false);
	}
}
