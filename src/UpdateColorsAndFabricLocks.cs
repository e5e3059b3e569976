/*
 * Uses PatternPanelAnimations.Instance.IsLocked by child name to show or hide lock icons on every
 * child of the color, fabric and embellishment containers. It also marks the selected
 * embellishment entry.
 */
using UnityEngine;
using System.Collections;

public class UpdateColorsAndFabricLocks : MonoBehaviour {

	public GameObject color;
	public GameObject fabric;
	public GameObject embelishment;
	public static UpdateColorsAndFabricLocks Instance;

	void OnDestroy(){
		color = null;
		fabric = null;
		embelishment = null;
		Instance = null;
	}

	// Use this for initialization
	IEnumerator Start () {
		Instance = this;
		// The half-second wait gives PatternPanelAnimations.Start time to load the fabric list
		// that IsLocked reads.
		yield return new WaitForSeconds(0.5f);
		UpdateItemLocks();
	}

	/// <summary>
	/// Every child needs a child named Lock. Names missing from the list count as locked, so their
	/// icon shows.
	/// </summary>
	public void UpdateItemLocks(){
		for(int j=0;j<color.transform.childCount;j++){
			Transform i = color.transform.GetChild(j);
			bool locked = PatternPanelAnimations.Instance.IsLocked(i.name);
			i.FindChild("Lock").gameObject.SetActive(locked);
		}
		
		for(int j=0;j<fabric.transform.childCount;j++){
			Transform i = fabric.transform.GetChild(j);
			bool locked = PatternPanelAnimations.Instance.IsLocked(i.name);
			i.FindChild("Lock").gameObject.SetActive(locked);
		}

		for(int j=0;j<embelishment.transform.childCount;j++){
			Transform i = embelishment.transform.GetChild(j);
			bool locked = PatternPanelAnimations.Instance.IsLocked(i.name);
			i.FindChild("Lock").gameObject.SetActive(locked);
		}
	}

	public void UpdateSwatchActive(int id){
		// Pads single digits: id 7 gives Swatch07, id 12 gives Swatch12.
		string key = (id<10)?"Swatch0"+id:"Swatch"+id;
		// Shows Image only on the matching unlocked child and hides it on every other
		// embellishment child.
		for(int j=0;j<embelishment.transform.childCount;j++){
			Transform i = embelishment.transform.GetChild(j);
			if(i.name.Equals(key)){
				if(!PatternPanelAnimations.Instance.IsLocked(key)){
					i.FindChild("Image").gameObject.SetActive(true);
				}
					else{
						i.FindChild("Image").gameObject.SetActive(false);
					}
			}
				else{
					i.FindChild("Image").gameObject.SetActive(false);
				}
		}
	}

	/// <summary>
	/// Searches the same container with the Embel prefix, so each call also hides any highlight
	/// UpdateSwatchActive set.
	/// </summary>
	public void UpdateEmbelActive(int id){
		string key = (id<10)?"Embel0"+id:"Embel"+id;
		for(int j=0;j<embelishment.transform.childCount;j++){
			Transform i = embelishment.transform.GetChild(j);
			if(i.name.Equals(key)){
				if(!PatternPanelAnimations.Instance.IsLocked(key)){
					i.FindChild("Image").gameObject.SetActive(true);
				}
				else{
					i.FindChild("Image").gameObject.SetActive(false);
				}
			}
			else{
				i.FindChild("Image").gameObject.SetActive(false);
			}
		}
	}

}
