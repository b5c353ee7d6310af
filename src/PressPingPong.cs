/*
 * Moves the body back and forth along X, from its start position to start + turn, at speed units
 * per second, using MovePosition in FixedUpdate.
 */
using UnityEngine;

public class PressPingPong : MonoBehaviour {
	private Rigidbody2D _body2d;
	public float turn;
	public float speed;
	private Vector2 _pos;


	// Use this for initialization
	void Start () {
		_body2d = GetComponent<Rigidbody2D>();
		_pos = _body2d.position;
	}

	void FixedUpdate () {
		_body2d.MovePosition(_pos + Vector2.right*Mathf.PingPong(Time.time*speed, turn));
	}

}
