/*
 * Plays a shared button click sound through one instance that persists across scenes.
 */
using UnityEngine;

public class ButtonClickSound : MonoBehaviour {

	private static bool _instanceFound = false;
	public static ButtonClickSound instance = null;
	public AudioClip buttonClickSound;
	AudioSource currentAudioSourc ;


	void Start()
	{
		// Copies created by later scene loads destroy themselves, so instance keeps pointing at
		// the first one; instance is null until that first Start runs.
		if(_instanceFound == true)
		{
			Destroy(this.gameObject);
			return ;
		}

		_instanceFound = true ;
		DontDestroyOnLoad(this);
		instance = this ;
	}

	public void playButtonClickSound()
	{
		currentAudioSourc = transform.GetComponent<AudioSource> ();
		currentAudioSourc.loop = false ; 


		// With sound turned off, the clip is neither assigned nor played.
		if(SoundManager.instance.SoundActive)
		{
			currentAudioSourc.clip = buttonClickSound;
			currentAudioSourc.Play ();
		}

	}
}
