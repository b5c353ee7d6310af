/*
 * Makes a clickable icon that places one prop prefab at its parent's position. The chosen index is
 * saved under "curProps"+_num, and index 0 means no prop. Clicking opens the shared panel and
 * registers this icon as the PropsSettings target.
 */
using UnityEngine;

public class Props : MonoBehaviour {
	private GameObject _popUp;
	private GameController _gController;
	public GameObject _curProps;
	private PropsSettings _propsSet;
	public int _num;
	private int _numProp;
	private Camera _cam;


	void Start () {
		_gController = FindObjectOfType<GameController>();
		_popUp = _gController._propsPanel;
		_propsSet = FindObjectOfType<PropsSettings>();
		_cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		if (PlayerPrefs.HasKey("curProps"+_num.ToString())) {
			_numProp = PlayerPrefs.GetInt("curProps"+_num.ToString());
			AddProps(_numProp);
		}
		if (_curProps!=null)
			_curProps.transform.position = transform.parent.transform.position;

		// Moves the icon 10 units toward negative Z.
		transform.Translate (0,0,-10);
	}
	
	void Update () {
		// The icon scales with camera zoom: an orthographic size of 10 gives a scale of 6.
		transform.localScale = new Vector3(5f+(_cam.orthographicSize/10), 5f+(_cam.orthographicSize/10), 1);
	}

	void OnMouseOver() {
		if (Input.GetMouseButtonDown(0)) {
			// While the panel is open, further clicks do not change the target icon.
			if (_popUp.activeSelf) return;
			_propsSet._curIcon = gameObject;
			_popUp.SetActive(true);
		}
	}

	public void AddProps(int count) {
		Destroy(_curProps);
		if (count>0) {
			_curProps = Instantiate(_propsSet._props[count]);
			_curProps.transform.position = transform.parent.transform.position;
			}
		PlayerPrefs.SetInt("curProps"+_num.ToString(), count) ;
	}
}
