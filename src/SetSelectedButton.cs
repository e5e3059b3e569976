/*
 * Mirrors the help page selection onto world-space sprites. SetSelection sets the title, copies
 * the info text from HelpScreenSpriteHelper and marks the button named "pagein" plus the page
 * number. GetSelected reads the page number back from whichever button shows the selected sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetSelectedButton : MonoBehaviour {

	public Sprite SelectedSprite;
	public Sprite DeselectedSprite;


	public SpriteRenderer[] buttons;

    public static SetSelectedButton Instance; 
  

    public Sprite[] TitleSprites;
    public SpriteRenderer Title;
    public TextMesh infoText;

    List<string> helpText = new List<string>(5);
    void OnDestroy()
    {
        SelectedSprite = null;
        DeselectedSprite = null;

        buttons = null;
        TitleSprites = null;
        Title = null;
        infoText = null;
        Instance = null;
        helpText = null;
    }

    void Start () {
        Instance = this;
	}

    public void SetSelection(int id)
    {

        string selectedButtonName = "pagein" + id;
        Title.sprite = TitleSprites[id - 1];
        // Copied from HelpScreenSpriteHelper, which sets its own text before calling this, so both
        // show the same page.
        infoText.text = HelpScreenSpriteHelper.Instance.infoText.text;
        for (int i = 0; i < buttons.Length; i++)
        {
            if (!selectedButtonName.Equals(buttons[i].name))
            {
                
                buttons[i].sprite = DeselectedSprite;
            }
            else
                buttons[i].sprite = SelectedSprite;
        }

    }

    public int GetSelected()
    {
        int returnInt = 1;
        for(int i =0; i < buttons.Length; i++)
        {
            if(buttons[i].sprite.name.Equals(SelectedSprite.name))
            {
                string selected = buttons[i].transform.name;
                // The page is the last character of the button's name; TryParse sets returnInt to
                // 0 if that is not a digit, while finding no selected button leaves the default 1.
                int.TryParse(selected.Substring(selected.Length -1, 1), out returnInt);
                break;
            }
        }
        return returnInt;
    }
}
