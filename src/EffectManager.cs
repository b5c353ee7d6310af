/*
 * Holds the fire and hit lightning prefabs set on it.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {
	public GameObject _stickFire;
	public GameObject hitLightning;
}
