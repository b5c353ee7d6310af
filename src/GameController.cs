using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The referee of a scene: play state, slow motion, pause, the round's scores and its end.
/// </summary>
public class GameController : MonoBehaviour {
	public bool playing, _pause, slowMo, onBlood, _potemnenie, _fly, _demoMode;
	public int scoreUshiby, scorePerelomy, totalScore;
	public Text _txtStart;
	public GameObject _btnDismount, _txtHelper, _indikator, _customize, _propsPanel;
	public GameObject _completeWin;
	private float _timeMove;
	private bool _paused;

	void Awake () {
		totalScore = PlayerPrefs.GetInt("totalScore");
	}

	void Start () {
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		if (Ads.Instance._count >= 3) {
			Ads.Instance._count = 0;
			Ads.Instance.ShowIntersitial();
		}
	}

	void Update () {
		if (_pause) {
			Time.timeScale = 0;
			_paused = true;
		} else if (_paused) {
			Time.timeScale = 1;
			_paused = false;
		}
		if (_potemnenie && slowMo) StopGame();
	}

	public void TheContinue () {
		_timeMove = Time.time;
	}

	// The round ends once no limb has moved for 1 s of game time since the launch.
	public void TheEnd () {
		if (!playing || _completeWin == null || _completeWin.activeSelf) {
			_timeMove = Time.time;
			return;
		}
		if (Time.time - _timeMove >= 1f) _completeWin.SetActive(true);
	}

	public void StopGame () {
		slowMo = false;
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
	}

	public void SaveTotalScore () {
		totalScore += scoreUshiby + scorePerelomy;
		PlayerPrefs.SetInt("totalScore", totalScore);
	}

	public void TriggerPlaySlowMo () {
		slowMo = true;
		Time.timeScale = 0.2f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		StartCoroutine(EndSlowMo());
	}

	IEnumerator EndSlowMo () {
		yield return new WaitForSeconds(0.4f);
		StopGame();
	}
}
