/*
 * Writes image bytes to a temporary PNG and hands its path to a native routine that saves it to
 * the gallery, running the native handshake once first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

public class SaveScreenShot {

	[DllImport("__Internal")]
	private static extern void _handshake();
	
	[DllImport("__Internal")]
	private static extern void _saveTheImageToGallery(string imagePath);
	
	private static string imagePath = Application.temporaryCachePath + "/temp.png";
	/// <summary>
	/// Set after the first handshake, so later saves skip it.
	/// </summary>
	private static bool HasHandshook = false;

	public static void HandShake()
	{
		_handshake();
		HasHandshook = true;
	}
	public static void saveTheImageToGallery(byte[] imageByteArr)
	{
		if(!HasHandshook)
		{
			HandShake();
			
		}
		System.IO.File.WriteAllBytes(imagePath, imageByteArr);
		_saveTheImageToGallery(imagePath);


	}

}
