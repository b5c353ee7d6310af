/*
 * Main menu: shows the saved total score, starts a chosen level, stores the style choice, plays a
 * click sound and can wipe all saved data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {
	public int totalScore;
	public Text _txtScore;
	public AudioClip _sfxClick;
	private AudioSource _audio;

	// Use this for initialization
	void Start () {
		_audio = GetComponent<AudioSource>();
		if (PlayerPrefs.HasKey("totalScore")) {
			totalScore = PlayerPrefs.GetInt("totalScore");
		}
	}
	
	// Update is called once per frame
	void Update () {
        // The label is rewritten every frame from the value read once in Start.
        _txtScore.text = "Score: " + totalScore;
	}

	public void NewGame (int _level) {
		PlayerPrefs.SetInt("curLevel", _level);
		PlayerPrefs.SetInt("curPlayer", 0);
        // Level 16 also marks vehicle 11 as owned and selects player 18 instead of 0.
        if (_level == 16)
        {
            PlayerPrefs.SetInt("veh11", 1);
            PlayerPrefs.SetInt("curPlayer", 18);
        }
        Ads.Instance._count = 0;
        SceneManager.LoadScene((int)SceneID.LEVEL);
	}

	public void ExitGame () {
		Application.Quit();
	}

    public void ChangeStyle(int _num) {
        PlayerPrefs.SetInt("style", _num);
	}

	public void PlayClickSound() {
		_audio.PlayOneShot(_sfxClick);
	}

	public void ClearSave () {
		// Deletes every PlayerPrefs key, including the launch counter and consent value.
		PlayerPrefs.DeleteAll();
	}
}
