/*
 * Switches a SliderJoint2D motor by comparing local Y with the joint limits. When both tests are
 * true, the second one, setting down, wins, and the motor runs only in the up state. isManual adds
 * pushes: 5×speed right in one state and 2×speed left in the other.
 */
using UnityEngine;

public class Press : MonoBehaviour {
	private SliderJoint2D _slide;
	private bool _up, _down;
	public float speed;
	public bool isManual;


	void Start () {
		_slide = GetComponent<SliderJoint2D>();
		// A sprite named "Head" gets three times its mass.
		if (gameObject.GetComponent<SpriteRenderer>().sprite.name == "Head") {
			gameObject.GetComponent<Rigidbody2D>().mass *= 3f;
		}
	}

	void Update () {
		if (transform.localPosition.y>_slide.limits.min) {
			if (isManual) GetComponent<Rigidbody2D>().AddForce(Vector2.right*5 * speed);
			_up = true;
			_down = false;
		}
		if (transform.localPosition.y<_slide.limits.max) {
			if (isManual) GetComponent<Rigidbody2D>().AddForce(Vector2.left*2 * speed);
			_down = true;
			_up = false;
		}
		if (_up) _slide.useMotor = true;
		else _slide.useMotor = false;
	}
}
