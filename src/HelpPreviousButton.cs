/*
 * On press, moves the help screen back one page, wrapping from page 1 to the last, counted by
 * SetSelectedButton's buttons.
 */
using UnityEngine;

public class HelpPreviousButton : MonoBehaviour 
{


    void OnMouseDown()
    {
		ButtonClickSound.instance.playButtonClickSound();
        int id = SetSelectedButton.Instance.GetSelected();
        id = (id -1 < 1)?SetSelectedButton.Instance.buttons.Length:id -1;
        HelpScreenSpriteHelper.Instance.LoadScreens(id);
    }

}
