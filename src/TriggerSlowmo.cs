/*
 * Turns on DemoWheel slow motion when a collider tagged "Vechicle" enters this trigger.
 */
using UnityEngine;

public class TriggerSlowmo : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D coll) {
        if (coll.tag == "Vechicle")
        {
            FindObjectOfType<DemoWheel>().slowMo = true;
        }
	}
}
