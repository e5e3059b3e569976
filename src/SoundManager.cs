/*
 * Keeps one looping background-music player alive across scenes and stores the on/off choice in
 * PlayerPrefs under game_audio. The first copy to wake becomes instance and survives scene loads;
 * later copies destroy their own object. Each play method stops the current track and starts its
 * clip only when sound is on. Pause handling stops the last source and plays it again on resume.
 */
using UnityEngine;
public class SoundManager : MonoBehaviour
{
	#region PublicMembers
	public static SoundManager instance = null;
	public AudioClip buttonClickSound;
	public AudioClip DollSelectionScreen;
	public AudioClip DressingRoom;
	public AudioClip InsideElevator;
	public bool SoundActive=true;
	#endregion
	#region PrivateMembers
	AudioSource currentAudioSourc;
	static bool _instanceFound = false;
	#endregion
	#region UnityMethodes
	void Awake()
	{
		if (_instanceFound == false)
		{
			_instanceFound = true;
			DontDestroyOnLoad(this);
			instance = this;
		}
		else
		{
			Destroy(this.gameObject);
			return;
		}
			
	}
	void Start()
	{

		// The stored value, or 1 if none exists, is written back so the key is always present;
		// screen sleep is also disabled here.
		PlayerPrefs.SetInt("game_audio",PlayerPrefs.GetInt("game_audio",1));
		SoundActive=(PlayerPrefs.GetInt("game_audio",1)==1)?true:false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	
	}
	#endregion

	public void SetSoundActive (int val)
	{
		// Only 1 turns sound on. The current track keeps playing until the next play call, StopBGM
		// or pause.
		SoundActive = (val == 1) ? true : false;
		PlayerPrefs.SetInt("game_audio", val);
	}

	#region PlaySound

	public void playDollSelectionScreenSound() 
	{
		currentAudioSourc = transform.GetComponent<AudioSource>();
		// Stopping comes before the SoundActive check, so with sound off the call still silences
		// whatever was playing.
		currentAudioSourc.Stop();
		currentAudioSourc.loop = true;
		if(SoundActive)
		{
			currentAudioSourc = transform.GetComponent<AudioSource>();
			currentAudioSourc.clip = DollSelectionScreen;
			currentAudioSourc.Play();
		}
	
	}

	public void playDressingRoomSound() 
	{
		currentAudioSourc = transform.GetComponent<AudioSource>();
		currentAudioSourc.Stop();
		currentAudioSourc.loop = true;
		if(SoundActive)
		{
			currentAudioSourc = transform.GetComponent<AudioSource>();
			currentAudioSourc.clip = DressingRoom;
			currentAudioSourc.Play();
		}
	
	}

	public void playInsideElevator() 
	{
		currentAudioSourc = transform.GetComponent<AudioSource>();
		currentAudioSourc.Stop();
		currentAudioSourc.loop = true;
		if(SoundActive)
		{
			currentAudioSourc = transform.GetComponent<AudioSource>();
			currentAudioSourc.clip = InsideElevator;
			currentAudioSourc.Play();
		}
	
	}
	
	#endregion
	
	public void StopBGM()
	{
		// Stops the music source even before a play method has run; with no current track, a resume does not start it again.
		transform.GetComponent<AudioSource>().Stop();
		currentAudioSourc = null;
	}

	void OnApplicationPause(bool pause)
	{
		if (SoundActive && currentAudioSourc!=null)
		{
			if (pause)
			{
				currentAudioSourc.Stop();
			}
			else 
			{

				// After Stop, Play restarts the clip from the beginning.
				currentAudioSourc.Play();
			}
		}
	}

}
