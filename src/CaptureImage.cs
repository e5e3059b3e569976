/*
 * Captures the dressing scene as a photo. renderCam is drawn into a device-sized render texture
 * over a random photo background, then read back into a texture. That texture is shown on
 * ScreenShotBg with the UI and doll hidden, then encoded as PNG and passed to the gallery bridge.
 * Start must run first so renderCam frames the same area as the main camera.
 */
using System.Collections;
using UnityEngine;

public class CaptureImage : MonoBehaviour
{

	public static CaptureImage Instance;

	public GameObject layerObj;

    public Camera renderCam;
    public Transform ScreenShotBg;



    public GameObject Canvas;
    public GameObject Swipers;
    public GameObject ColorSlider;
    public GameObject Doll;

   [System.NonSerialized]
    public bool saving;

    void OnDestroy()
    {
        layerObj = null;

        renderCam = null;
        ScreenShotBg = null;
        Canvas = null;
        Swipers = null;
    }

    void Start()
    {
		Instance = this;
        renderCam.orthographicSize = Camera.main.orthographicSize;
        renderCam.aspect = Camera.main.aspect;
    }
    public void CaptureScreen()
    {
        StartCoroutine(CaptureScreenNow());
    }

	private IEnumerator CaptureScreenNow()
	{
		saving = true;
        BackButtonPress.Instance.AddToStack(ScreenTypes.ScreenShot);
        AndroidBridge GalleryBridge = new AndroidBridge();
		ButtonClickSound.instance.playButtonClickSound();
        DollManager.Instance.CloseColorPanel = true;

        Sprite[] bg = null;

        int width = 600;
        int height = 1024;
        // Size defaults to 600x1024. IPad keeps height 1024 with width 768, HD gives 720x1280,
        // HDPlus 800x1280, NHD 480x800, and any other device stays 600x1024.
        if ( Helper.Device == DeviceResolutionTypes.IPad)
        {
            width = 768;
            // Random.Range with ints excludes the upper bound, so (0, 2) picks PhotoBg0 or
            // PhotoBg1 and (0, 4) picks PhotoBg0 to PhotoBg3.
            bg = Resources.LoadAll<Sprite>("Background/Ipad/PhotoBg" + Random.Range(0, 2));
        }
        else if ( Helper.Device == DeviceResolutionTypes.HD)
        {
            width = 720;
            height = 1280;
            bg = Resources.LoadAll<Sprite>("Background/HD/PhotoBg" + Random.Range(0, 4));
        }
        else if(Helper.Device == DeviceResolutionTypes.HDPlus)
        {
            width = 800;
            height = 1280;
            bg = Resources.LoadAll<Sprite>("Background/HDPlus/PhotoBg" + Random.Range(0, 4));
        }
        else if(Helper.Device == DeviceResolutionTypes.NHD)
        {
            width = 480;
            height = 800;
            bg = Resources.LoadAll<Sprite>("Background/NHD/PhotoBg0");
        }
        else
            bg = Resources.LoadAll<Sprite>("Background/Tabs/PhotoBg" + Random.Range(0, 2));
        


        ScreenShotBg.gameObject.SetActive(true);
        ScreenShotBg.GetComponent<SpriteRenderer>().sprite = bg[Random.Range(0, bg.Length)];

        RenderTexture tex = new RenderTexture(width, height, -2);
        renderCam.targetTexture = tex;

        renderCam.Render();
        // ReadPixels copies from RenderTexture.active, so the render must happen and the texture
        // be made active before the read.
        RenderTexture.active = tex;

        Texture2D tex1 = new Texture2D(width, height, TextureFormat.ARGB32, false);
        tex1.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        // Apply uploads the read pixels so the sprite built from tex1 shows them.
        tex1.Apply();
        // The render texture is only needed for the read, so it is let go and destroyed here.
        renderCam.targetTexture = null;
        RenderTexture.active = null;
        Destroy(tex);
        
        Sprite spr = Sprite.Create(tex1, new Rect(0, 0, tex1.width, tex1.height), new Vector2(0.5f, 0.5f)); 

        // With the panels and doll hidden, ScreenShotBg shows only the captured picture on the
        // DressingScene layer; this coroutine does not turn them back on.
        ColorSlider.SetActive(false);
        Canvas.SetActive(false);
        Swipers.SetActive(false);
        Doll.SetActive(false);
        ScreenShotBg.GetComponent<SpriteRenderer>().sprite = spr;
        ScreenShotBg.GetComponent<SpriteRenderer>().sortingLayerName = "DressingScene";
        ScreenShotBg.GetComponent<SpriteRenderer>().sortingOrder = 1;



        yield return new WaitForSeconds(1);
        byte[] bytes = tex1.EncodeToPNG();

        GalleryBridge.SaveToGallery(bytes);

		saving = false;

    }
}
