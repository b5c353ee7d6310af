using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Counts launches in "zapusk" and sets the "Blood" default, then loads the menu. The first launch
/// stores 0 and Blood 0; the second raises the count to 1 and sets Blood 1; later launches only add
/// one.
/// </summary>
public class PreLoader : MonoBehaviour {
    int zapusk;

    // Use this for initialization
    void Start () {
        if (PlayerPrefs.HasKey("zapusk")) {
            zapusk = PlayerPrefs.GetInt("zapusk");
            zapusk++;
            if (zapusk == 1)
                PlayerPrefs.SetInt("Blood", 1);
            PlayerPrefs.SetInt("zapusk", zapusk);
        }
        else {
            PlayerPrefs.SetInt("zapusk", 0);
            PlayerPrefs.SetInt("Blood", 0);
        }
        SceneManager.LoadScene((int)SceneID.MENU);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
