using UnityEngine;

public class Nitro : MonoBehaviour {
	public float speed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D(Collider2D coll){
		Rigidbody2D _rigBody = coll.gameObject.GetComponent<Rigidbody2D>();
		_rigBody.AddForce(Vector2.right * speed);
	}
}
