/*
 * On press, loads the help page numbered by the last character of this object's name.
 */
using UnityEngine;

public class HelpDirectSelect : MonoBehaviour {


    void OnMouseDown()
    {
		ButtonClickSound.instance.playButtonClickSound();
        int id = int.Parse(transform.name.Substring(transform.name.Length -1,1));
        HelpScreenSpriteHelper.Instance.LoadScreens(id);
    }






}
