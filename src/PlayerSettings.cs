/*
 * Holds the chosen skin index, saved under "Skin", and the methods that attach a decorative prefab
 * to a given head object. ChangeSkin and BuySkin save the new index and restart the level, so
 * players created afterwards read the new value in their Start. Each head method instantiates a
 * prefab, aligns it, parents it to the head and then sets a local offset and scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSettings : MonoBehaviour {
	
	public GameObject _hairs, _tity, _hairHulk, _spiderEye, _ironHead, _capHead, _deadEye, _deadHand, _deadFoot;
	public Color _maleColor, _maleColor2, _femaleColor, _femaleColor2, _hulkColor,
				_hulkColor2, _hulkPans, _spiderColor, _spiderColor2, _spiderPans,
				_ironColor, _ironColor2, _ironPans, _capColor, _capColor2, 
				_capPans, _deadColor, _deadColor2, _deadPans;
	/// <summary>
	/// Values 1 to 5 pick a head attachment in PlayerForce.Start; 0 means none.
	/// </summary>
	[HideInInspector] public int _skin;
	public Skins mySkin;

	public enum Skins {
	male,
	female,
	sceleton
	}

	public Fatman _fatman;

	void Awake() {
		_fatman = FindObjectOfType<Fatman>();
		if (PlayerPrefs.HasKey("Skin")) _skin = PlayerPrefs.GetInt("Skin");
	}

	public void ChangeSkin() {
		// Toggles between 0 and 1. Any value above 0 becomes 0 (1→0, 3→4→0), and 0 becomes 1.
		_skin++;
		if (_skin > 1) _skin = 0;
		PlayerPrefs.SetInt("Skin", _skin);
		GameObject.FindWithTag("MainCamera").GetComponent<CamEffect>().RestartLevel();
	}

	public void BuySkin(int _count) {
		_skin = _count;
		PlayerPrefs.SetInt("Skin", _skin);
		GameObject.FindWithTag("MainCamera").GetComponent<CamEffect>().RestartLevel();
	}
	// Update is called once per frame
	void Update () {
		
	}

	public void HulkSkin(GameObject goHead) {
		GameObject _curHair = Instantiate(_hairHulk);
		// World rotation is copied before parenting, and parenting keeps world pose, so the
		// attachment ends up with identity local rotation.
		_curHair.transform.rotation = goHead.transform.rotation;
		_curHair.transform.parent = goHead.transform;
		_curHair.transform.localPosition = new Vector3(0,0.4f,0);
		_curHair.transform.localScale = new Vector3(1.4f,2,0);
	}

	public void CapSkin(GameObject goHead) {
		GameObject _curHair = Instantiate(_capHead);
		_curHair.transform.rotation = goHead.transform.rotation;
		_curHair.transform.parent = goHead.transform;
		_curHair.transform.localPosition = new Vector3(0,0,0);
		_curHair.transform.localScale = new Vector3(1f,1f,0);
	}

	public void DeadSkin(GameObject goHead) {
		GameObject _curHair = Instantiate(_deadEye);
		_curHair.transform.rotation = goHead.transform.rotation;
		_curHair.transform.parent = goHead.transform;
		_curHair.transform.localPosition = new Vector3(0.28f,0.18f,0);
		_curHair.transform.localScale = new Vector3(0.9f,0.9f,0);
	}

	public void IronSkin(GameObject goHead) {
		GameObject _curHair = Instantiate(_ironHead);
		_curHair.transform.rotation = goHead.transform.rotation;
		_curHair.transform.parent = goHead.transform;
		_curHair.transform.localPosition = new Vector3(0,0,0);
		_curHair.transform.localScale = new Vector3(0.9f,0.9f,1f);
	}

	public void SpiderSkin(GameObject goHead) {
		GameObject _curHair = Instantiate(_spiderEye);
		_curHair.transform.rotation = goHead.transform.rotation;
		_curHair.transform.parent = goHead.transform;
		_curHair.transform.localPosition = new Vector3(0.16f,0.2f,0);
		_curHair.transform.localScale = new Vector3(0.5f,0.5f,0);
	}

	public void FemaleSkin(GameObject goHead, GameObject goSpine) {
		GameObject _curHair = Instantiate(_hairs);
		_curHair.transform.rotation = goHead.transform.rotation;
		_curHair.transform.parent = goHead.transform;
		_curHair.transform.localPosition = new Vector3(0,0,0);
		// Any HingeJoint2D in the hair prefab is connected to the head's Rigidbody2D, so the hair
		// swings with the head.
		Transform[] _trans = _curHair.GetComponentsInChildren<Transform>();
		foreach(Transform _t in _trans) {
			if (_t.GetComponent<HingeJoint2D>()!=null) {
				_t.GetComponent<HingeJoint2D>().connectedBody = goHead.GetComponent<Rigidbody2D>();	
			}
		}
	}
}
