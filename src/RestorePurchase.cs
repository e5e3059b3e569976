using UnityEngine;

public class RestorePurchase : MonoBehaviour {


	// OnMouseDown is called once per press on this object's collider
	void OnMouseDown () {
	
		// Tests the press against a collider named btnRestoreDn-ipad within 100 units.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 100))
		{	if(hit.collider.name=="btnRestoreDn-ipad")
			{	SmartIAP.Instance().RestoreCompletedTransactions();
						
			}
		}
	}
	
}
