/*
 * Keeps exactly one pose child active. The index is read from PlayerPrefs in Awake, and ChangePose
 * steps it with wraparound and saves it.
 */
using UnityEngine;

public class PlayerPose : MonoBehaviour {
	public GameObject[] poses;
	public int curPose;
	// Use this for initialization
	void Awake () {
		curPose = 0;
		for (int i=0; i<poses.Length;i++) {
			poses[i].SetActive(false);
		}
		curPose = PlayerPrefs.GetInt("curPose");
		poses[curPose].SetActive(true);
	}
	
	public void ChangePose(int _int) {

		curPose += _int;

		// Example with 3 poses: 2+1 wraps to 0, and 0-1 wraps to 2.
		if (curPose > poses.Length-1) curPose = 0;
		if (curPose<0) curPose = poses.Length-1;

		PlayerPrefs.SetInt("curPose", curPose);
		for (int i=0; i<poses.Length;i++) {
			poses[i].SetActive(false);
		}
		poses[curPose].SetActive(true);
	}

	void Update () {
		
	}
}
