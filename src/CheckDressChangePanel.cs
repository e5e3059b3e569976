/*
 * Restarts the dressing room music through SoundManager whenever this object becomes enabled.
 */
using UnityEngine;

public class CheckDressChangePanel : MonoBehaviour 
{
    private void OnEnable() 
    {
        SoundManager.instance.playDressingRoomSound();   
    }
}
