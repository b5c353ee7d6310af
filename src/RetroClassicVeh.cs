/*
 * Shows either the classic or the retro set of objects according to the saved "style": 0 activates
 * classic and hides retro, and any other value does the reverse. A missing key keeps the Inspector
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class RetroClassicVeh : MonoBehaviour {
    public GameObject[] _classic;
    public GameObject[] _retro;
    public int style;
    // Use this for initialization
    void Start()
    {
        if(PlayerPrefs.HasKey("style")){
			style = PlayerPrefs.GetInt("style");
		}
		if (style == 0)
        {
            // Each branch hides the other set before showing its own.
            for (int i = 0; i < _retro.Length; i++ )
            {
                _retro[i].SetActive(false);
            }
            for (int i = 0; i < _classic.Length; i++)
            {
                _classic[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < _classic.Length; i++)
            {
                _classic[i].SetActive(false);
            }
            for (int i = 0; i < _retro.Length; i++)
            {
                _retro[i].SetActive(true);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
