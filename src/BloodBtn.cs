/*
 * Toggle for the "Blood" setting: it loads the saved value, shows it as "on" or "off" in a child
 * label, and copies it into the GameController's onBlood flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodBtn : MonoBehaviour {
	public bool slowMo;
	private Text _txt;
	private GameController _gController;
	// Use this for initialization
	void Start () {
        _txt = GetComponentInChildren<Text>();
        _gController = FindObjectOfType<GameController>();
        // With no key, or a stored value other than 0 or 1, slowMo keeps its Inspector value.
        if (PlayerPrefs.HasKey("Blood") == true) {
            if (PlayerPrefs.GetInt("Blood") == 0)
                slowMo = false;
            if (PlayerPrefs.GetInt("Blood") == 1)
                slowMo = true;
        }
        if (slowMo ==  true)
            _txt.text = "on";
		else
            _txt.text = "off";

        _gController.onBlood = slowMo;
	}

    public void ChangeSlowMo(){
        slowMo = !slowMo;
        if (slowMo == true)
            _txt.text = "on";
        else
            _txt.text = "off";

        _gController.onBlood = slowMo;

        // Saved only after the controller is updated, so the choice survives restarts.
        if (slowMo == true)
            PlayerPrefs.SetInt("Blood", 1);
        else
            PlayerPrefs.SetInt("Blood", 0);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
