/*
 * Reads the saved overlay and style settings on start, toggles and saves the screen overlay
 * effect, logs style choices to analytics, and handles leaving the current scene. RestartLevel and
 * PlayLevel each stop running coroutines, flag the GameController, then load a scene. RestartLevel
 * first starts the black-screen animation and waits half a second; PlayLevel first runs a short
 * timed loop. ChangeStyle needs Start to have run, since it uses the Analytics reference found
 * there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class CamEffect : MonoBehaviour 
{
    VignetteAndChromaticAberration _vig;
    ScreenOverlay _overLay;
    public GameObject _screenBlack;
    int style;
    Analytics _mAnalytics;

	void Start () 
	{
        _mAnalytics = FindObjectOfType<Analytics>();
        _vig = GetComponent<VignetteAndChromaticAberration>();
        _overLay = GetComponent<ScreenOverlay>();
        StartCoroutine(ShowScreen());

        // A missing key reads as 0, so the overlay starts disabled until OnOverLay saves a choice.
        if (PlayerPrefs.GetInt("overLay") == 0)
            _overLay.enabled = false;
        if (PlayerPrefs.GetInt("overLay") == 1)
            _overLay.enabled = true;
        if (PlayerPrefs.HasKey("style"))
        {
            style = PlayerPrefs.GetInt("style");
        }
	}

    void Update()
    {
       
    }

    public void ChangeStyle(int _int)
    {
        PlayerPrefs.SetInt("style", _int);
        // Any nonzero style is logged as Retro, not only 1.
        style = PlayerPrefs.GetInt("style");
        if(style == 0)
        {
            _mAnalytics.componentAnalitycs.LogEvent("Select style", "Classic", "Default Description", 0);
        }
        else
        {
            _mAnalytics.componentAnalitycs.LogEvent("Select style", "Retro", "Default Description", 0);
        }
    }

    public void OnOverLay()
    {
        _overLay.enabled = !_overLay.enabled;
        // Saved as 1 or 0 so Start restores the same state on the next load.
        PlayerPrefs.SetInt("overLay", _overLay.enabled ? 1 : 0);
    }

    IEnumerator ShowScreen()
    {
       yield return new WaitForSeconds(1);
    }

    public void RestartLevel()
    {
        // Cancels a transition already in progress so two scene loads are not queued.
        StopAllCoroutines();
        StartCoroutine(CloseScreen());
    }
    public void PlayLevel(int _level)
    {
        StopAllCoroutines();
        FindObjectOfType<GameController>().slowMo = false;
        StartCoroutine(CloseMainMenu(_level));
    }

    IEnumerator CloseScreen()
    {
        FindObjectOfType<GameController>()._potemnenie = true;
        _screenBlack.GetComponent<Animator>().SetInteger("in", 1);
        yield return new WaitForSeconds(0.5f);
        // Reloads the scene that is currently loaded, by its index.
        SceneManager.LoadScene(Application.loadedLevel);            
    }

    IEnumerator CloseMainMenu(int _level)
    {
        FindObjectOfType<GameController>()._potemnenie = true;
        // i runs 0.15, 0.25, … 0.95, then 1.05 ends the loop: about nine waits of 0.01 s.
        for (float i = 0.15f; i <= 1; )
        {           
            // Forced back to 1 each pass so the scaled waits are not stretched by an earlier
            // slow-motion time scale.
            Time.timeScale = 1;
            yield return new WaitForSeconds(0.01f);
            i += 0.1f;
        }
        Ads.Instance._count = 0;
        SceneManager.LoadScene(_level);
    }
   
}
