/*
 * Holds the prop prefab list and passes a chosen index to the icon that last opened the panel.
 */
using UnityEngine;

public class PropsSettings : MonoBehaviour {
	public GameObject[] _props;
	public GameObject _curIcon;

	void Start () {
		
	}

	void Update () {
		
	}

	public void SelectProps(int count) {
		_curIcon.GetComponent<Props>().AddProps(count);
	}
}
