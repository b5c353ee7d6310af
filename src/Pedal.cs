/*
 * Spins this object around Z each frame. In demo mode, or while playing and not walking, it turns
 * by the fixed _speed; while walking it turns faster as the body moves faster.
 */
using UnityEngine;

public class Pedal : MonoBehaviour {
	public float _speed;
	private GameController _gController;
	private Rigidbody2D _body;
	public bool _walk, demo;


	// Use this for initialization
	void Start () {
		_gController = FindObjectOfType<GameController>();
		_body = GetComponent<Rigidbody2D>();
	}

	// Update is called once per frame
	void Update () {
		if (demo) {
			transform.Rotate(0,0,_speed);
		}
		if (_gController.playing) {
			if (!_walk) {
				transform.Rotate(0,0,_speed);
			}
			if (_walk) {
				// Example: sqrMagnitude 25 gives -2.5, so the object turns -3.5 per frame. The
				// clamp limits the total to -7.
				_speed = (_body.velocity.sqrMagnitude/10)*-1;
				_speed = Mathf.Clamp(_speed,-6,0);
				transform.Rotate(0,0,-1+_speed);
			}
		}
		
	}
}
