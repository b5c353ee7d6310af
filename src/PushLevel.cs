/*
 * Badge that counts levels not yet bought but affordable with the saved total score, showing the
 * number or hiding itself when there is none; Start calls RefreshPurchase once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushLevel : MonoBehaviour {
    public GameObject _push;
    public int[] price;
    public bool[] open;
    private int _avaliable;
    private GameController _gController;
    private int _totalScore;
	
	// Use this for initialization
	void Start () {
        _gController = FindObjectOfType<GameController>();
        _push.SetActive(false);
        RefreshPurchase();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void RefreshPurchase() {
        _avaliable = 0;
        if (PlayerPrefs.HasKey("totalScore"))
            _totalScore = PlayerPrefs.GetInt("totalScore");
        for (int i = 0; i < price.Length; i++)
        {
            // Keys are one-based, so index 0 reads "level1"; a missing key or a stored 0 means not
            // bought.
            if (PlayerPrefs.HasKey("level" + (1 + i)) == false ||
                (PlayerPrefs.HasKey("level" + (1 + i)) && PlayerPrefs.GetInt("level" + (1 + i)) == 0))
            {
                // Example: prices {100, 300}, a saved score of 250 and nothing bought give a badge
                // of "1". Without a saved score, the last read value, at first 0, is used.
                if (_totalScore >= price[i])
                    _avaliable++;
            }
        }
        if (_avaliable >= 1)
        {
            _push.SetActive(true);
            _push.GetComponentInChildren<Text>().text = "" + _avaliable;
        }
        else
        {
            _push.SetActive(false);
        }
    }
}
