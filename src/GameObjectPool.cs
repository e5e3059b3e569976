/*
 * Recycles UI objects made from one prefab: inactive copies wait under the pool parent set by
 * Init, Spawn moves the first one to a new parent with a sprite and position, and Unspawn or
 * UnSpawnAll move them back. Init must run first, and the prefab needs Image and RectTransform
 * components.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameObjectPool
{
	GameObject prefabItem;
	Transform parentObj;
	
	public GameObjectPool()
	{
		
	}
	
	public void Init(GameObject prefab, int initialCapacity, Transform parent) {
		prefabItem = prefab;
		parentObj = parent;
		InitializeObjects(initialCapacity);
	}
	
	void InitializeObjects(int capacity)
	{
		for(int i = 0; i < capacity; ++i)
		{
			GameObject go = GameObject.Instantiate(prefabItem);
			go.name = "button" + i;
			go.transform.SetParent(parentObj);
			go.SetActive(false);			
		}		
	}
	
	public void Spawn (Transform newParent, Sprite spr, Vector2 anchorPos) {
		// When the pool is empty a new copy is made; it joins the pool only when returned. A null
		// sprite gives a fully transparent image.
		if (parentObj.childCount > 0) {
			Transform t = parentObj.GetChild (0);
			t.gameObject.SetActive (true);
			t.GetComponent<Image> ().sprite = spr;
			t.SetParent (newParent);
			t.GetComponent<RectTransform> ().anchoredPosition = anchorPos;
			t.GetComponent<Image> ().color = (spr == null) ? new Color (1f, 1f, 1f, 0f) : new Color (1f, 1f, 1f, 1f);
		} else {
			GameObject go = GameObject.Instantiate (prefabItem);
			go.transform.GetComponent<Image> ().sprite = spr;
			go.transform.SetParent (newParent);			
			go.GetComponent<RectTransform> ().anchoredPosition = anchorPos;
			go.transform.GetComponent<Image> ().color = (spr == null) ? new Color (1f, 1f, 1f, 0f) : new Color (1f, 1f, 1f, 1f);
		}
	}
	
	public void Unspawn (Transform obj) {
		obj.GetComponent<Image> ().sprite = null;
		obj.transform.SetParent (parentObj);
		obj.gameObject.SetActive (false);
	}

	/// <summary>
	/// Each SetParent takes child 0 out of parent, so the loop ends once parent is empty; returned
	/// objects stay active with their sprites until Spawn reuses them.
	/// </summary>
	public void UnSpawnAll(Transform parent) {
		while (parent.childCount > 0) {
			parent.GetChild (0).SetParent (parentObj);
		}
	}
}
