/*
 * On click release, once SpriteHelper reports the edited sprites loaded, disables this doll's
 * collider and passes it to DollSelectionManager.SelectDoll.
 */
using UnityEngine;

public class SelectDoll : MonoBehaviour {

	void OnMouseUp() 
    {
        if(SpriteHelper.Instance.isDoneEdited)
        {

           ButtonClickSound.instance.playButtonClickSound();
           GetComponent<BoxCollider2D>().enabled = false;
            DollSelectionManager.Instance.SelectDoll(transform);
        }
       
    }
}
