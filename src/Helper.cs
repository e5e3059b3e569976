/*
 * Static constants and shared mutable state read across scenes: store product id strings, names of
 * the current selections, the dress being tried on, screen settings and scene names.
 */
using UnityEngine;

public static class Helper {

	#region IAP Connstants
	public const string PackHero = "com.calvirel.fashionistas.heropack";
	public const string PackStyle = "com.calvirel.fashionistas.stylepack";
	public const string PackArtsy = "com.calvirel.fashionistas.artsyfashionista";
	public const string PackFunInSun = "com.calvirel.fashionistas.funinthesun";
	public const string PackRedCarpetGlam = "com.calvirel.fashionistas.redcarpetglam";
	public const string PackRockStarCool = "com.calvirel.fashionistas.rockstarcool";
	public const string PackSweetHeart = "com.calvirel.fashionistas.sweetheart";

	public const string PackPlayWithColor = "playwithcolor";
	public const string PackAllCollections = "com.calvirel.fashionistas.allcollections";
	#endregion IAP Connstants

	public static string selectedDoll = string.Empty;
	public static string selectedDollTopName = string.Empty;
	public static string selectedBottomName = string.Empty;
	public static string selectedAccessoriesName = string.Empty;
	public static string selectedNecklaceName = string.Empty;
	public static string selectedShoesName = string.Empty;
	public static string loadedLevel = string.Empty;
	/// <summary>
	/// One Dress shared by every reader; it starts as the default Dress with id "0" and type 10,
	/// and an edit through any reference changes it for all.
	/// </summary>
	public static Dress TryOnDress = new Dress();

	//Screen Resolutions
	public static float targetAspect = 0.5625f;
	public static DeviceResolutionTypes Device = DeviceResolutionTypes.HD;

	// Closet App constants
	public static string SplashScene = "SceneSplashHD";
	/// <summary>
	/// Non-const statics, so unlike the pack ids above they can be reassigned at run time.
	/// </summary>
	public static string HomeScene = "SceneHomeHD";
	public static string DollSelectionScene = "ClosetDollSelectionSceneHD";	
	public static string DressingRoomScene = "ClosetSceneHD";
	public static string DesignStudioScene = "DesignStudioHD";
}
