/*
 * Win screen: enabling it shows the countdown numbers, OpenWinCom shows the win panel, saves the
 * total score and marks play as stopped, and RestartLevel clears the ad counter before the main
 * camera restarts the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompleteWin : MonoBehaviour {
    public GameObject numbers;
    private GameController _gController;
    private int score;
    private int coins;
    public GameObject _winCon;

    void OnEnable() {
        numbers.SetActive(true);
    }
    public void OpenWinCom()
    {
        _winCon.SetActive(true);
        // Relies on Start having already found the tagged GameController.
        _gController.SaveTotalScore();
        _gController.playing = false;
    }

    public void RestartLevel()
    {
        Ads.Instance._count = 0;
        GameObject.FindWithTag("MainCamera").GetComponent<CamEffect>().RestartLevel();
    }

    void Start()
    {
        _gController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
