/*
 * Runs at launch. It picks device settings from the screen aspect, copies the dress and fabric XML
 * from Resources into persistent storage if they are absent, then loads that device's splash
 * scene. Files already present are left alone, so changes to them survive restarts.
 * UpdateScreenResolution must run first because it sets tAsset and the scene names used here.
 */
using UnityEngine;
using System.IO;

public class SaveXmlAtStart : MonoBehaviour
{
	/// <summary>
	/// This is the Resources name of the dress XML; UpdateScreenResolution replaces it per device.
	/// </summary>
	string tAsset = "DressesHD";
	// Use this for initialization
	void Start()
	{
		UpdateScreenResolution();
        if (!System.IO.File.Exists(Application.persistentDataPath + "/Dresses.xml"))
        {
            // If the named TextAsset is missing, Load returns null and reading its text throws.
            TextAsset textAsset = Resources.Load<TextAsset>(tAsset);
            System.IO.TextWriter writer = new System.IO.StreamWriter(Application.persistentDataPath + "/Dresses.xml");
            writer.Write(textAsset.text);
            writer.Flush();
            writer.Close();
        }
        if (!System.IO.File.Exists(Application.persistentDataPath + "/Fabrics.xml"))
        {
            TextAsset textAsset = Resources.Load<TextAsset>("Fabrics");
            System.IO.TextWriter writer = new System.IO.StreamWriter(Application.persistentDataPath + "/Fabrics.xml");
            writer.Write(textAsset.text);
            writer.Flush();
            writer.Close();
        }
        Application.LoadLevel(Helper.SplashScene); // Go onto the next level
	}

	void UpdateScreenResolution()
	{

		// The ratio is width over height, compared exactly. For example, 720 x 1280 gives 0.5625,
		// 768 x 1024 gives 0.75, 600 x 1024 gives 0.5859375, 800 x 1280 gives 0.625 and 480 x 800
		// gives 0.6.
		Resolution res = Screen.currentResolution;
		float w = res.width;
		float h = res.height;
		float ratio = w / h;
		Debug.Log("width : " + w + " height : " + h + " ratio : " + ratio);
		// These are the defaults when no ratio matches: HD and 9/16. In that case tAsset stays
		// DressesHD, and the scene names keep whatever Helper already holds.
		Helper.Device = DeviceResolutionTypes.HD;
		Helper.targetAspect = 9.0f / 16.0f;
		if (ratio == 0.5625f)
		{
			Helper.Device = DeviceResolutionTypes.HD;
			Helper.targetAspect = 9.0f / 16.0f;
			Helper.DollSelectionScene = "ClosetDollSelectionSceneHD";
			Helper.HomeScene = "SceneHomeHD";
			Helper.SplashScene = "SceneSplashHD";
			Helper.DressingRoomScene = "ClosetSceneHD";
			Helper.DesignStudioScene = "DesignStudioHD";
			tAsset = "DressesHD";

		}
		else if (ratio == 0.6f)
		{
			Helper.Device = DeviceResolutionTypes.NHD;
			Helper.targetAspect = 3.0f / 5.0f;
			Helper.DollSelectionScene = "ClosetDollSelectionSceneNHD";
			Helper.HomeScene = "SceneHomeNHD";
			Helper.SplashScene = "SceneSplashNHD";
			Helper.DressingRoomScene = "ClosetSceneNHD";
			Helper.DesignStudioScene = "DesignStudioNHD";
			tAsset = "DressesNHD";
		}
		else if (ratio == 0.75f)
		{
			Helper.Device = DeviceResolutionTypes.IPad;
			Helper.targetAspect = 3.0f / 4.0f;
			Helper.DollSelectionScene = "ClosetDollSelectionSceneIPad";
			Helper.HomeScene = "SceneHomeIPad";
			Helper.SplashScene = "SceneSplashIpad";
			Helper.DressingRoomScene = "ClosetSceneIPad";
			Helper.DesignStudioScene = "DesignStudioIPad";
			tAsset = "DressesIPad";
		}
        else if (ratio == 0.5859375f)
        {
            Helper.Device = DeviceResolutionTypes.Tabs;
            Helper.targetAspect = 3.0f / 5.12f;
            Helper.DollSelectionScene = "ClosetDollSelectionSceneTabs";
            Helper.HomeScene = "SceneHomeTabs";
            Helper.SplashScene = "SceneSplashTabs";
            Helper.DressingRoomScene = "ClosetSceneTabs";
            Helper.DesignStudioScene = "DesignStudioTabs";
            // Tabs shares the IPad dress file, just as HDPlus shares the HD one.
            tAsset = "DressesIPad";
        }
        else if (ratio == 0.625f)
        {
            Helper.Device = DeviceResolutionTypes.HDPlus;
            Helper.targetAspect = 0.625f;
            Helper.DollSelectionScene = "ClosetDollSelectionSceneHDPlus";
            Helper.HomeScene = "SceneHomeHDPlus";
            Helper.SplashScene = "SceneSplashHDPlus";
            Helper.DressingRoomScene = "ClosetSceneHDPlus";
            Helper.DesignStudioScene = "DesignStudioHDPlus";
            tAsset = "DressesHD";
        }
		Debug.Log("Device type : " + Helper.Device.ToString());

	}
}
