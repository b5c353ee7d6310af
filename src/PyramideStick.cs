using UnityEngine;

public class PyramideStick : MonoBehaviour {
	public PlayerForce[] _pForse;
	private bool activate;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (activate == false) {
			for (int i = 0; i < _pForse.Length; i++) {
				if (_pForse [i]._activeBot == true) {
					GetComponent<PlayerForce> ().ActiveBot ();
					activate = true;
				}
			}
		}
	}
}
