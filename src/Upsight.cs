/*
 * Reports analytics through KontagentBinding from a single Upsight object that persists across
 * scene loads. Awake keeps the first instance and destroys later copies, Start opens the session,
 * sends device information and logs an app-opened event, and pausing stops the session. Each
 * public event method builds a dictionary of subtype keys st1 to st3 and an optional value v, then
 * sends it as a custom event named by its status argument.
 */
using UnityEngine;
using System.Collections.Generic;

public class Upsight : MonoBehaviour {

	bool isTestMode = false; 
	
	private string apiKey =
		"YOUR_KONTAGENT_API_KEY"; //Live API
	
	private static bool _instanceFound = false;
	public static Upsight instance = null;
	
	void Awake()
	{
		// The static flag, not instance, decides which copy survives, so a duplicate placed in a
		// later scene removes its whole game object.
		if (_instanceFound == true)
		{
			Destroy(gameObject);
		}
		else
		{
			_instanceFound = true;
			DontDestroyOnLoad(this);
			
			if (instance == null)
			{
				instance = this;
			}
			
		}
	}
	
	void Start()
	{
		KontagentBinding.startSession(apiKey, isTestMode);
		Dictionary<string,string> aDictionary = new Dictionary<string,string>();
		aDictionary.Add("v_maj","1");
		KontagentBinding.sendDeviceInformation(aDictionary);
		instance.AppOpenedEvent();
	}
	
	void OnApplicationPause (bool pauseStatus) 
	{
		// Only the pausing transition is handled; a false pauseStatus on resume does nothing here.
		if (pauseStatus)
		{
			KontagentBinding.stopSession();
		}
	}
	
	public void AppOpenedEvent()
	{
		KontagentBinding.customEvent("app_opened", null);
	}

	public void IAPEvents(string category = "", float value = 0, string status = "")
	{
		Dictionary<string,string> aDictionary = new Dictionary<string,string>();
		aDictionary.Add("st1","iap");
		aDictionary.Add("st2","purchase");
		aDictionary.Add("st3",category);
		aDictionary.Add("v", value.ToString());
		KontagentBinding.customEvent(status, aDictionary);
	}

	public void ChildLockEvents(string status = "")
	{
		Dictionary<string,string> aDictionary = new Dictionary<string,string>();
		aDictionary.Add("st1","child_lock");
		KontagentBinding.customEvent(status, aDictionary);
	}

	public void ButtonClickEvents(string fromStatus = "", string toStatus = "")
	{
		Dictionary<string,string> aDictionary = new Dictionary<string,string>();
		aDictionary.Add ("st1", "user");
		aDictionary.Add ("st2", fromStatus);
		KontagentBinding.customEvent(toStatus, aDictionary);
	}

	public void HelpScreenEvents(int no = 0)
	{
		Dictionary<string,string> aDictionary = new Dictionary<string,string>();
		aDictionary.Add("st1","user");
		aDictionary.Add("st2","help");

		// The "0" is always prepended, so no = 3 gives "03_Help_step_complete" and no = 12 gives
		// "012_Help_step_complete".
		string eventName = "0" + no + "_Help_step_complete";
		KontagentBinding.customEvent (eventName, aDictionary);
	}

	public void LoadingTimesEvents(string dressName = "", float timeValue = 0, string status = "")
	{
		Dictionary<string,string> aDictionary = new Dictionary<string,string>();
		aDictionary.Add("st1","sysops");
		aDictionary.Add("st2","content_loading");
		aDictionary.Add("st3",dressName);
		aDictionary.Add("v", timeValue.ToString());
		KontagentBinding.customEvent(status, aDictionary);
	}
}
