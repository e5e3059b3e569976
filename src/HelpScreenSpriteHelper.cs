/*
 * Plays the help screens as looping frame animations. LoadScreens starts LoadFiles unless a load
 * is in progress. LoadFiles loads a page's frame sprites from Resources, restarts StartPlaying and
 * calls SetSelection, which updates the title, info text and page buttons and mirrors them to
 * SetSelectedButton. StartPlaying shows each frame at frameRate and then moves to the next page,
 * so the pages cycle while the object stays enabled. Pages are numbered from 1, and each indexes
 * TitleSprites and helpText at one less.
 */
using System.Collections;
using System.Collections.Generic;
  using UnityEngine.UI;
using UnityEngine;
public class HelpScreenSpriteHelper : MonoBehaviour
{

    public static HelpScreenSpriteHelper Instance;

    public  Image videoScreen;
    private Dictionary<int, string[]> helpScreens = new Dictionary<int, string[]>();
    [System.NonSerialized]
    public bool Loaded = true;
    private int loadedId;
    /// <summary>
    /// Frames per second of the help animation; 8 gives 0.125 s per frame.
    /// </summary>
    float frameRate = 8;
    private List<Sprite> Screens = new List<Sprite>();

    public Sprite[] TitleSprites;
    public Sprite DeselectedSprite;
    public Sprite SelectedSprite;
    public Image Title;
    public Image[] buttons;
    public Text infoText;

    List<string> helpText = new List<string>(5);
    void OnDestroy()
    {
        videoScreen = null;

        helpScreens = null;
        Instance = null;

        buttons = null;
        SelectedSprite = null;
        Title = null;
        TitleSprites = null;
        DeselectedSprite = null;
        infoText = null;
        Screens = null;
    }
    void Start()
    {
        // The five texts belong to pages 1 to 5 and are read by SetSelection at index id - 1.
        Instance = this;
        helpText.Add("Swipe the finger to change the hair, face, outfit, shoes, and accessories. Some fashions can be transformed! Tap your Fashionistas ring or your fingers to the ring panel and turn clockwise to see what changes");
        helpText.Add("Change the color of any piece, add sparkle and save it to thePhotos on your mobile device! Some outfits can be transformed by tapping and turning with a ring on yourfinger to the ring panel.");
        helpText.Add("Tap the silo tab to see the global menu. Tap home to go back to the elevator, the sewing machine to go to the Design Studio, the speaker to turn on/off the sound and the i icon for more Fashionistas info.");
        helpText.Add("Sort designs in your closet by type - dresses, pants, tops, skirts, and accessories. Tap the tabsto reveal or hide the sorting panel. Tap the plus icon tab to start a brand new design.");
        helpText.Add("Tap to add color, prints, and accessories to your design from the menu on the left. Tap he buttons below to go back to the Endless Closet, undo actions, save, start new or delete your design.");
    }

    public void SetSelection(int id)
    {

        Upsight.instance.HelpScreenEvents(id+1);
        string selectedButtonName = "pageIn" + id;
        Title.sprite = TitleSprites[id - 1];
        infoText.text = helpText[id - 1];


        for (int i = 0; i < buttons.Length; i++)
        {
            if (!selectedButtonName.Equals(buttons[i].name))
            {

                buttons[i].sprite = DeselectedSprite;
            }
            else
                buttons[i].sprite = SelectedSprite;
        }
        // Marks the page on the world-space buttons too, where next and previous read it.
        SetSelectedButton.Instance.SetSelection(id);


        // LoadFiles calls SetSelection while Loaded is still false, so this call returns at once
        // there; it only loads a page when SetSelection is called from elsewhere.
        LoadScreens(id);


    }

    public void NextScreen()
    {
        // Wraps past the page count: with five pages, page 5 moves to page 1.
        int nextScreen = ((loadedId + 1) > helpScreens.Count) ? 1 : loadedId+1;
        LoadScreens(nextScreen);

    }

    public void PreviousScreen()
    {
        // Does not wrap: page 1 stays on page 1.
        int previousScreen = ((loadedId - 1) < 1) ? 1 : loadedId - 1;
        LoadScreens(previousScreen);

    }
    public void LoadScreens(int id)
    {

        // Requests made during a load are dropped, not queued.
        if (!Loaded) return;
        StartCoroutine("LoadFiles", id);
    }
    System.Collections.IEnumerator LoadFiles(int id)
    {
        // A new page's frames are gathered apart and replace the playing ones only once loaded; the
        // page already loaded keeps its frames and plays again.
        List<Sprite> frames = Screens;
        Loaded = false;
        // The page table is rebuilt on every load; each entry lists Resources paths under Help/
        // whose sprites together make one page's frames.
        helpScreens = new Dictionary<int, string[]>();
        helpScreens.Add(1, new string[] { "Help1/Help10", "Help1/Help11", "Help1/Help12", "Help1/Help13" });
        helpScreens.Add(2, new string[] { "Help2/Help20", "Help2/Help21", "Help2/Help22", "Help2/Help23" });
        helpScreens.Add(3, new string[] { "Help3/Help30", "Help3/Help31", "Help3/Help32", "Help3/Help33", "Help3/Help34", "Help3/Help35", "Help3/Help36" });
        helpScreens.Add(4, new string[] { "Help4/Help40", "Help4/Help41", "Help4/Help42" });
        helpScreens.Add(5, new string[] { "Help5/Help50", "Help5/Help51", "Help5/Help52", "Help5/Help53", "Help5/Help54", "Help5/Help55", "Help5/Help56", "Help5/Help57" });


        if (loadedId != id)
        {
            frames = new List<Sprite>();
            loadedId = id;

            // An unknown id leaves frames empty, so nothing plays and SetSelection is not called,
            // though loadedId still holds that id.
            if (helpScreens.ContainsKey(id))
            {
                string[] filesToLoad = helpScreens[loadedId];

                for (int i = 0; i < filesToLoad.Length; i++)
                {
                    Sprite[] sprites = Resources.LoadAll<Sprite>("Help/" + filesToLoad[i]);
                    // Yielding after each file spreads a page's loading over several frames.
                    yield return null ;

                    for (int j = 0; j < sprites.Length; j++)
                        frames.Add(sprites[j]);

                }

            }
        }

        Screens = frames;
        if (Screens.Count > 0)
        {
            // A coroutine started by name has to be stopped by name; stopping it first keeps only
            // one playback running.
            StopCoroutine("StartPlaying");
            StartCoroutine("StartPlaying");
            SetSelection(loadedId);
        }
        Loaded = true;

        Resources.UnloadUnusedAssets();

    }

    IEnumerator StartPlaying()
    {
        float waitTime = 1 / frameRate;

        for (int i = 0; i < Screens.Count; i++)
        {

            videoScreen.sprite = Screens[i];
            yield return new WaitForSeconds(waitTime);

        }
        // After the last frame, the second frame is left showing while the next page is loaded.
        videoScreen.sprite = Screens[1];
        NextScreen();
    }

    void OnEnable()
    {
       LoadScreens(1);
    }

    /// <summary>
    /// Loaded is reset because a load cut off by disabling would otherwise leave it false and block
    /// every later LoadScreens.
    /// </summary>
    void OnDisable()
    {
        // Closing stops the loading and playing coroutines, so the next opening loads page 1 anew.
        Loaded = true;
        loadedId = 0;
    }

}
