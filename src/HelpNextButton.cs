/*
 * On press, advances the help screen one page, wrapping to page 1 past the last, where the page
 * count is SetSelectedButton's button count.
 */
using UnityEngine;

public class HelpNextButton : MonoBehaviour {

	void OnMouseDown () 
    {
		ButtonClickSound.instance.playButtonClickSound();
        int id =  SetSelectedButton.Instance.GetSelected();
         
        id = (id +1 > SetSelectedButton.Instance.buttons.Length)?1: id +1;
        
        HelpScreenSpriteHelper.Instance.LoadScreens(id);
	}
	

}
