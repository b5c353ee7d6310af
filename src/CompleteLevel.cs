/*
 * Countdown label that starts at 3; HideNumber stops the game, hides the label and asks the
 * parent's CompleteWin to open the win screen, so the parent must carry that component.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompleteLevel : MonoBehaviour {
	private Text _text;

	// Use this for initialization
	void Start () {
		_text = GetComponent<Text>();
        _text.text = "" + 3;
    }

    public void ChangeNumber(int _int)
    {
        _text.text = "" + _int;
    }

    public void HideNumber()
    {
        FindObjectOfType<GameController>().StopGame();
        gameObject.SetActive(false);
        transform.parent.GetComponent<CompleteWin>().OpenWinCom();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
