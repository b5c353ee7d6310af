/*
 * Once the game is playing and the camera is no more than 7 units above this object, enables its
 * ConstantForce2D a single time and stops checking.
 */
using UnityEngine;

public class RedHand : MonoBehaviour {
	private GameObject _cam;
	private GameController _gCon;
	private bool onActivate;


	void Start () {
		_cam = GameObject.FindWithTag("MainCamera").gameObject;
		_gCon = GameObject.Find("GameController").GetComponent<GameController>();
	}

	void Update () {
		if (!onActivate) {
			if (!_gCon.playing) return;
			if (_cam.transform.position.y<=transform.position.y+7) {
				GetComponent<ConstantForce2D>().enabled = true;
				onActivate = true;
			}
		}

	}
}
