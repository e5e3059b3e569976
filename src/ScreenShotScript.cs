/*
 * Closes a shown screenshot on tap. While CaptureImage is still saving, it only pushes the
 * ScreenShot back-stack entry again. Otherwise it restores the sorting layer read in Start, drops
 * the sprite, pops the entry, unloads unused assets and brings back the canvas, swipers and doll
 * before hiding itself.
 */
using UnityEngine;

public class ScreenShotScript : MonoBehaviour {
	string layerName;
    public GameObject Canvas;
    public GameObject Swipers;
    public GameObject Doll;
     void OnDestroy()
     {
        Swipers = null;
        Canvas = null;
        Doll = null;
    }
    void Start () {
		layerName = transform.GetComponent<SpriteRenderer> ().sortingLayerName;
	}
	
  public void  OnMouseDown(){
        if (CaptureImage.Instance.saving){
            BackButtonPress.Instance.AddToStack(ScreenTypes.ScreenShot);
            return;
        }
		transform.GetComponent <SpriteRenderer>().sortingLayerName = layerName;
		transform.GetComponent<SpriteRenderer>().sprite =null;
		BackButtonPress.Instance.RemoveFromStack(ScreenTypes.ScreenShot);
        Resources.UnloadUnusedAssets();
        Canvas.SetActive(true);
        Swipers.SetActive(true);
        Doll.SetActive(true);
         
        gameObject.SetActive(false);
	}

}
