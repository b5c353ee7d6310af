/*
 * In-game menu actions: return to the menu scene by build index, quit, write the given value into
 * the GameController's _pause flag, and play a one-shot click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenu : MonoBehaviour {
	public AudioClip _sfxClick;
	private AudioSource _audio;

	// Use this for initialization
	void Start () {
		_audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BackMenu () {
		SceneManager.LoadScene((int)SceneID.MENU);
	}

	public void ExitGame () {
		Application.Quit();
	}

	public void ResumeGame(bool _on){
	    FindObjectOfType<GameController>()._pause = _on;
	}

	public void PlayClickSound() {
		_audio.PlayOneShot(_sfxClick);
	}
}
