/*
 * Runs the doll selection screen. Start registers the screen on the back stack and plays its
 * music. When Helper.loadedLevel is set, it picks a random doll, waits for SpriteHelper to load
 * the edited-dress sprites and goes straight to the dressing room. Otherwise it starts that load
 * in the background and may show LoadingPanel. Tapping a doll sets the Helper outfit names through
 * UpdateDollToLoad, fades the other dolls out over about a second and then loads the dressing
 * room.
 */
using System.Collections;
using UnityEngine;

public class DollSelectionManager : MonoBehaviour
{
    public static  DollSelectionManager Instance;
    public GameObject LoadingPanel;

    void OnDestroy()
    {
        Instance = null;
        LoadingPanel = null;
    }

    System.Collections.IEnumerator Start()
    {
       
        Instance = this;

        //Sets the back button nav stack, in case the user goes back  while any screen is loaded before heading to the doll selection. The doll selection should not be loaded when going back from most screens
        BackButtonPress.Instance.AddToStack(ScreenTypes.DollSelection);

        SoundManager.instance.playDollSelectionScreenSound();

        //if we came from level loader it means that were the first to load, so load a doll
        if(!Helper.loadedLevel.Equals(string.Empty))
        {
            Helper.loadedLevel = string.Empty;
            // Random.Range with ints excludes 6, so the id is 0 to 5, one of the six outfits in
            // UpdateDollToLoad.
            UpdateDollToLoad(Random.Range(0,6));
            Camera.main.farClipPlane = 1;
            // Wait until the helper is done loading all of the items for the sprites
            yield return (StartCoroutine(SpriteHelper.Instance.LoadSpritesFromEditedDress()));
            Application.LoadLevel(Helper.DressingRoomScene);
        }
        else
        {
			StartCoroutine(SpriteHelper.Instance.LoadSpritesFromEditedDress());
          }

        // Checked once, right after the load is started; the panel is only turned on here, never
        // off.
        if(!SpriteHelper.Instance.isDoneResources)
        {
            LoadingPanel.SetActive(true);

        }
        Resources.UnloadUnusedAssets();
    }

    public void SelectDoll(Transform doll)
    {
        ButtonClickSound.instance.playButtonClickSound();

        string dollName = doll.name;

        // The doll id is the last character of the object's name, e.g. "Doll3" gives 3. int.Parse
        // throws if it is not a digit, and digits above 5 match no case in UpdateDollToLoad, so
        // Helper keeps its previous outfit.
        int id = int.Parse(dollName.Substring(dollName.Length -1 ,1));

        UpdateDollToLoad(id);

        // First we save the other dolls so we can animate them

        System.Collections.Generic.List<Transform> transforms = new System.Collections.Generic.List<Transform>(); 
        // save the other dolls
        for (int i = 0; i < transform.childCount; i++)
        {
            // Siblings are matched by name, so any child sharing the tapped doll's name is neither
            // faded nor disabled. The others lose their colliders so they cannot be tapped while
            // fading.
            if (!transform.GetChild(i).name.Equals(doll.name))
            {
                transforms.Add(transform.GetChild(i));
                transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
            }
        }

        StartCoroutine(FadeOutOtherDolls(transforms.ToArray()));


    }

    System.Collections.IEnumerator FadeOutOtherDolls(Transform[] trans)
    {
        float startTime = Time.time;

        float currentDelta = 0;
        float duration = 1;

        while(currentDelta < .95f)
        {
            // Alpha falls linearly from 1 to 0 over duration; at 0.5 s it is 0.5. The loop stops
            // once 95% of the time has passed, leaving alpha near 0.05, which the loop after it
            // sets to 0.
            currentDelta = (Time.time - startTime)/duration;

            float curAlpha = Mathf.Lerp(1,0, currentDelta);

           for (int i = 0; i < trans.Length; i++)
            {
                Color col = trans[i].GetComponent<SpriteRenderer>().color;
                col.a = curAlpha;
                trans[i].GetComponent<SpriteRenderer>().color = col;
                // The child renderer gets the parent's whole color, not only its alpha, so the
                // child's tint is replaced by the parent's.
                trans[i].GetChild(0).GetComponent<SpriteRenderer>().color = col;

            }
            yield return new WaitForEndOfFrame();
        }

        //just make sure
        for (int i =0; i< trans.Length; i++)
        {
            Color col = trans[i].GetComponent<SpriteRenderer>().color;
            col.a = 0;
            trans[i].GetComponent<SpriteRenderer>().color = col;
            trans[i].GetChild(0).GetComponent<SpriteRenderer>().color = col;
        }

        // The faded dolls stay invisible for one more second before the scene change.
        yield return new WaitForSeconds(1);

        Application.LoadLevel(Helper.DressingRoomScene);

    }

    void UpdateDollToLoad(int id)
    {
        // Every case writes all six Helper fields, so nothing from a previous doll survives; ids
        // outside 0 to 5 write none.
        switch(id)
        {
            case 0:
                Helper.selectedDoll = "d064_0a"; 
                Helper.selectedDollTopName = "t190-X-A";
                Helper.selectedBottomName = "b056-A";
                Helper.selectedAccessoriesName ="a086";
                Helper.selectedNecklaceName ="n027";
                Helper.selectedShoesName = "s080";
                break;
            case 1:
                Helper.selectedDoll = "d068_0a"; 
                Helper.selectedDollTopName = "t169-Z-A";
                Helper.selectedBottomName = string.Empty;
                Helper.selectedAccessoriesName ="a093";
                Helper.selectedNecklaceName = string.Empty;
                Helper.selectedShoesName = "s078";
                break;
            case 2:
                Helper.selectedDoll = "d071_0a"; 
                Helper.selectedDollTopName = "t164-Z-A";
                Helper.selectedBottomName = string.Empty;
                Helper.selectedAccessoriesName ="a096";
                Helper.selectedNecklaceName = string.Empty;
                Helper.selectedShoesName = "s085";
                break;
            case 3:
                Helper.selectedDoll = "d069_0a"; 
                Helper.selectedDollTopName = "t193-X-A";
                Helper.selectedBottomName = "b058-A";
                Helper.selectedAccessoriesName ="a094";
                Helper.selectedNecklaceName = "n030";
                Helper.selectedShoesName = "s086";
                break;
            case 4:
                Helper.selectedDoll = "d065_0a"; 
                Helper.selectedDollTopName = "t167-Z-A";
                Helper.selectedBottomName = string.Empty;
                Helper.selectedAccessoriesName ="a090";
                Helper.selectedNecklaceName = "n028";
                Helper.selectedShoesName = "s084";
                break;
            case 5:
                Helper.selectedDoll = "d070_0a"; 
                Helper.selectedDollTopName = "t165-Z-A";
                Helper.selectedBottomName = string.Empty;
                Helper.selectedAccessoriesName ="a095";
                Helper.selectedNecklaceName = "n029";
                Helper.selectedShoesName = "s073";
                break;
        }

        if(Helper.Device == DeviceResolutionTypes.IPad || Helper.Device == DeviceResolutionTypes.Tabs)
        {
            // On IPad and Tabs the doll name uses a hyphen, e.g. "d064_0a" becomes "d064-0a"; the
            // item names are left as they are.
            Helper.selectedDoll = Helper.selectedDoll.Replace('_', '-');
            Debug.Log(Helper.selectedDoll);
        }
    }

}
