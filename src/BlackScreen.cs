/*
 * Holds only empty callbacks, including a public StopAnim that does nothing.
 */
using UnityEngine;

public class BlackScreen : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	public void StopAnim() {
	}
}
