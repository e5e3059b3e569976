/*
 * Plays the startup sequence: it logs an app-open event, shows the splash panel for one second,
 * fades in the loading panel over two seconds, hides the splash, and loads the home scene two
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UI_ShowSplahScreen : MonoBehaviour
{
    public GameObject SplashPanel;
    public GameObject LoadingPanel;

	SpriteRenderer logoRenderer;
	SpriteRenderer splashImage;

    void OnDestroy()
    {
        SplashPanel = null;
        LoadingPanel = null;
    }

    void Awake()
	{
        // Hidden here so the loading panel stays out of view until the fade begins.
        LoadingPanel.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        Upsight.instance.AppOpenedEvent();
        // The coroutine is started by its name, so renaming the method breaks this call without a
        // compile error.
        StartCoroutine("showSplashScreen");
    }

    IEnumerator showSplashScreen()
    {
        SplashPanel.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        StartCoroutine("ShowLoadingScreen");
    }

    IEnumerator ShowLoadingScreen()
    {

        LoadingPanel.SetActive(true);
        Image img = LoadingPanel.GetComponent<Image>();

        float t1 = 0.0f;
        while (t1 < 2.0f)
        {
            // Alpha follows the elapsed time t1, so the panel fades in from transparent.
            img.color = new Color(255, 255, 255, t1);
            yield return new WaitForEndOfFrame();
            t1 += Time.deltaTime;
        }
        SplashPanel.SetActive(false);
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel(Helper.HomeScene);
    }
}
