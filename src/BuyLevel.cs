/*
 * Owns the shared buy-confirmation panel, its OK and cancel buttons, and the click sound that
 * ButtonLevel adds to the OK button.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyLevel : MonoBehaviour {
    public Button _okBuy;
    public Button _noBuy;
    public GameObject _panelBuy;
    private AudioSource _audio;
    public AudioClip _clip;
   
   void Start () {
        _audio = GetComponent<AudioSource>();
   }
	
	public void ButtonNo () {
		_panelBuy.SetActive(false);
	}

    public void PlayClickSound() {
        _audio.PlayOneShot(_clip);
    }
}
