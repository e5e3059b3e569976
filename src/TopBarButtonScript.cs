/*
 * Handles the top bar buttons: sliding the bar, toggling its panel, the age gate, going home and
 * switching sound. The sound button sprite and isSoundon start from SoundManager's setting, and
 * SoundToggle then flips them together.
 */
using UnityEngine;

public class TopBarButtonScript : MonoBehaviour
{

	public GameObject TopBarPanel;

    void OnDestroy()
    {
		soundBtn = null;
		SoundOff = null;
		SoundOn = null;
        AllButtonChangePanel = null;
        TopBarPanel = null;
		AgeGatePanel = null;
    }

	public Sprite SoundOn;
	public Sprite SoundOff;

	public UnityEngine.UI.Image soundBtn;

	public bool isSoundon;

	private bool isDesignStudio;



	// Use this for initialization
	void Start()
	{
		// The toggle and its button start from SoundManager's setting.
		isSoundon = SoundManager.instance.SoundActive;
		// Decides which analytics event GoToHome sends; any scene other than the design studio is
		// reported as the closet.
		isDesignStudio = Application.loadedLevelName.Equals(Helper.DesignStudioScene);

		if(!SoundManager.instance.SoundActive)
		{
			soundBtn.sprite = SoundOff;
		}
		else
			soundBtn.sprite = SoundOn;
	}

	public GameObject AllButtonChangePanel;

	public GameObject AgeGatePanel;

	public void ShowAgeGatePanel(){
		ButtonClickSound.instance.playButtonClickSound();
		BackButtonPress.Instance.AddToStack(ScreenTypes.AgeRestriction);
		AgeGatePanel.SetActive(true);
	}

	public void MoveTopBar()
	{
		ButtonClickSound.instance.playButtonClickSound();
		// Flips the Animator's Topbar integer: 0 becomes 1 and any other value becomes 0.
		int moveTopbar = (TopBarPanel.transform.GetComponent<Animator>().GetInteger("Topbar") == 0) ? 1 : 0;
		TopBarPanel.transform.GetComponent<Animator>().SetInteger("Topbar", moveTopbar);
	}

	public void ToggleTopBar()
	{
		// Reads the open state from this object's own Animator, not TopBarPanel's, and sets the
		// opposite.
		bool toggle = transform.GetComponent<Animator>().GetBool("openTopBar");
		Debug.Log("toggling top bar " + toggle);
		transform.GetComponent<Animator>().SetBool("openTopBar", !toggle);
		ButtonClickSound.instance.playButtonClickSound();
	}

	public void GoToHome()
	{
		if (isDesignStudio)
			Upsight.instance.ButtonClickEvents("From_DesignStudio", "To_Home");
		else
			Upsight.instance.ButtonClickEvents("From_Closet", "To_Home");
		ButtonClickSound.instance.playButtonClickSound();
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(Helper.HomeScene);
	}

    

	public void SoundToggle()
	{
		// Both branches play the click sound after changing SoundManager's setting. Turning sound
		// on also restarts the dressing room music, while turning it off stops the background
		// music.
		if (isSoundon)
		{
			soundBtn.sprite = SoundOff;
			SoundManager.instance.SetSoundActive(2);
			isSoundon = false;
			ButtonClickSound.instance.playButtonClickSound();
			SoundManager.instance.StopBGM();
			Upsight.instance.ButtonClickEvents("From_On", "To_Off");
		}
		else
		{
			soundBtn.sprite = SoundOn;
			SoundManager.instance.SetSoundActive(1);
			SoundManager.instance.playDressingRoomSound();
			ButtonClickSound.instance.playButtonClickSound();
			Upsight.instance.ButtonClickEvents("From_off", "To_On");
			isSoundon = true;
		}

	}

}
