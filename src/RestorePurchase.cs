using UnityEngine;

public class RestorePurchase : MonoBehaviour {


	// Update is called once per frame
	void Update () {
	
		// Runs every frame with no click test, against a collider named btnRestoreDn-ipad within
		// 100 units.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 100))
		{	if(hit.collider.name=="btnRestoreDn-ipad")
			{	SmartIAP.Instance().RestoreCompletedTransactions();
						
			}
		}
	}
	
}
