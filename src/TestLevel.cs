using UnityEngine;

public class TestLevel : MonoBehaviour {
	public bool _onStairs;
	public GameObject _stairs;
	public GameObject _spusk;
	// Use this for initialization
	void Start () {
	
	}
	
	public void ChangeLevel () {
		_onStairs = !_onStairs;
		_stairs.SetActive (_onStairs);
		_spusk.SetActive (!_onStairs);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
