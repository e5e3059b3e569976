/*
 * On click release, hides the parent object and takes the help screen off the back stack.
 */
using UnityEngine;

public class HelpCloseButton : MonoBehaviour 
{

    void OnMouseUp()
    {
		ButtonClickSound.instance.playButtonClickSound();
        transform.parent.gameObject.SetActive(false);
        BackButtonPress.Instance.RemoveFromStack(ScreenTypes.HelpScreen);
    }
}
