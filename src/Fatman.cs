/*
 * Swaps body sprites and attaches extra spine pieces. ChangeSprite replaces a sprite with the
 * entry at the same index in _sp when its name matches one in _sp_original, so the two arrays must
 * line up.
 */
using UnityEngine;

public class Fatman : MonoBehaviour {

	public Sprite[] _sp_original;
	public Sprite[] _sp;
	public GameObject _spineFat;
	
	public void ChangeSprite(SpriteRenderer sp)
	{
		for (int i = 0; i < _sp_original.Length; i++)
		{
			if (sp.sprite.name == _sp_original[i].name)
				sp.sprite = _sp[i];
		}
	}
	
	public void AddFat(GameObject go, int _count) {
		GameObject spineFat = Instantiate (_spineFat);
		spineFat.transform.parent = go.transform;
		// Positions and angles exist only for _count 1 to 3; other values set neither. Each case
		// then hinges the piece to go's Rigidbody2D and copies go's Body._pForce.
		if (_count == 1) {
			spineFat.transform.localPosition = new Vector3 (0.02f, -0.54f, 0f);
			spineFat.transform.localRotation = Quaternion.Euler(0f, 0f, 17.29f);
		} else if (_count == 2) {
            spineFat.transform.localPosition = new Vector3(0.22f, -0.1f, 0f);
            spineFat.transform.localRotation = Quaternion.Euler(0f, 0f, 8f);
        } else if (_count == 3) {
			spineFat.transform.localPosition = new Vector3 (0.4f, 0.2f, 0f);
			spineFat.transform.localRotation = Quaternion.Euler(0f, 0f, -12f);
		}
		spineFat.GetComponent<HingeJoint2D> ().connectedBody = go.GetComponent<Rigidbody2D>();
		spineFat.GetComponent<Body>()._pForce = go.GetComponent<Body>()._pForce;
	}
}
