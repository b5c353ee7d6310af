/*
 * Drives one ragdoll body part: it tints the part for the chosen skin, turns collision impacts
 * into dismounts, sounds, blood, sparks, score and a red hit flash, and plays a lightning flicker.
 * Start reads GameController, PlayerSettings and the root's PlayerSound, then records the tinted
 * color as _restColor. Both flash coroutines return to _restColor when they finish. _pForce is
 * never assigned here but is dereferenced from Start on, so it has to be set before Start runs.
 * The attack flag stops a new red flash, blood or spark while one flash is still running.
 */
using UnityEngine;
using System.Collections;

public class Body : MonoBehaviour {


	[HideInInspector] public bool onFire;
	/// <summary>
	/// True while RedAlert's flash loops run. While set, collisions skip the blood and spark
	/// effects and RedAlert starts no second flash.
	/// </summary>
	private bool attack;

	private Rigidbody2D _body;
	private SpriteRenderer _sprite;
	private GameController _gController;
	private PlayerSound _pSound;
	[HideInInspector] public PlayerForce _pForce;

	public GameObject[] bones;

	/// <summary>
	/// Impact power of the latest collision. RedAlert reads it again at its end, so a later hit can
	/// replace the value it started with.
	/// </summary>
	private float silaUdara;
	private int _skin;
	[SerializeField] bool _leftBody;
	private bool _sceleton;
	private PlayerSettings _pSet;
	private GameObject _fire;
	private Color _hitColor;
	private Color _restColor;
	private Color colorVsePersonazi = new Color (0.6f, 0, 0, 1);
	private Color colorDeadPool = Color.red;
	private Fatman _fatman;
	private GameObject _hitLightning;
	private bool _onHitLightning;
	private bool _deadHandAdded;
	private bool _deadFootAdded;
	/// <summary>
	/// Divisor for every hit threshold, so higher values need harder hits. Start sets 2, Concrete
	/// sets 2, and Vechicle sets 4 (dismount) or 50. The value set by a collision also applies to
	/// later hits.
	/// </summary>
	public float _forceBounce = 1f;

	private HingeJoint2D _hinge;
	private JointAngleLimits2D _limit;


	/// <summary>
	/// Creates at most one hidden lightning sprite as a child of this part. Hitlightning switches
	/// it on and off. The Head's copy is stretched to twice the width.
	/// </summary>
	public void AddLightning () {
		if (_onHitLightning) {
			return;
		}
		_hitLightning = Instantiate (_pForce.hitLightning);
		_hitLightning.transform.position = this.transform.position;
		_hitLightning.transform.rotation = this.transform.rotation;
		if (this.gameObject.name == "Head") {
			_hitLightning.transform.localScale = new Vector2 (2f, 1f);
		}
		_hitLightning.transform.parent = this.transform;
		_hitLightning.GetComponent<SpriteRenderer> ().enabled = false;
		_onHitLightning = true;
	}

	void Start () {
		

		_body = GetComponent<Rigidbody2D> ();
		_sprite = GetComponent<SpriteRenderer> ();
		_gController = GameObject.FindWithTag ("GameController").gameObject.GetComponent<GameController> ();
		// Turns every bone off and makes it fully transparent, so bones only show during hit
		// effects.
		HideBones (false);

		// The skin block runs inside this loop once per transform under the root, giving the same
		// tint each pass. The last active PlayerSound found is the one kept.
		var _parentObjects = this.transform.root.gameObject.GetComponentsInChildren<Transform> ();
		foreach (var go in _parentObjects) {
			if (go.gameObject.activeSelf && go.gameObject.GetComponent<PlayerSound>() != null) {
				_pSound = go.gameObject.GetComponent<PlayerSound> ();
			} 
			if (go.gameObject.name == "Player_ragdoll") {
			}

			_pSet = _gController.gameObject.GetComponent<PlayerSettings> ();
			_skin = _pSet._skin;

			// The hit color comes from the chosen skin before noHero forces skin 0. Skins 0 to 4
			// flash dark red and 5 and above flash pure red.
			if (_skin < 5) {
				_hitColor = colorVsePersonazi;
			} else {
				_hitColor = colorDeadPool;
			}

			// Skin 0 matches no tint branch, so the sprite keeps its own color.
			if (_pForce.noHero) {
				_skin = 0;
			}

			if (this.gameObject.name == "Hand_r" || (this.gameObject.name == "Hand_r2")) {
				_sprite.sortingOrder = 2;
			}


			if (_skin == 0) {
				
			} else if (_skin == 1) {

				_fatman = _pSet._fatman;
				_fatman.ChangeSprite (_sprite);
				_sprite.color = _pSet._hulkColor;
				// Parts on the left side take the second shade. The name checks below run after it
				// and override both.
				if (_leftBody) {
					_sprite.color = _pSet._hulkColor2;
				}
				if (this.gameObject.name == "foot_r" || (this.gameObject.name == "foot_l") || (this.gameObject.name == "spine2")) {
					_sprite.color = _pSet._hulkPans;
				}
								
			} else if (_skin == 2) {
				
				_sprite.color = _pSet._spiderColor;
				if (_leftBody) {
					_sprite.color = _pSet._spiderColor2;
				}
				if (this.gameObject.name == "foot_r" || (this.gameObject.name == "foot_l") || (this.gameObject.name == "Hand_r") || (this.gameObject.name == "Hand_l")) {
					_sprite.color = _pSet._spiderPans;
				}

			} else if (_skin == 3) {

				_sprite.color = _pSet._ironColor;
				if (_leftBody) {
					_sprite.color = _pSet._ironColor2;
				}
				if (this.gameObject.name == "foot_r" || (this.gameObject.name == "foot_l") || (this.gameObject.name == "Hand_r") || (this.gameObject.name == "Hand_l")) {
					_sprite.color = _pSet._ironPans;
				}


			} else if (_skin == 4) {

				_sprite.color = _pSet._capColor;
				if (_leftBody) {
					_sprite.color = _pSet._capColor2;
				}
				if (this.gameObject.name == "foot_low" || (this.gameObject.name == "foot_low2" || (this.gameObject.name == "Hand_l2") || (this.gameObject.name == "Hand_r2"))) {
					_sprite.color = _pSet._capPans;
				}
				if (this.gameObject.name == "spine2a") {
					_sprite.color = new Color (1,1,1,1);
				}
				

			} else if (_skin == 5) {

				_sprite.color = _pSet._deadColor;
				if (_leftBody) {
					_sprite.color = _pSet._deadColor2;
				}
				if (this.gameObject.name == "foot_low2" || (this.gameObject.name == "foot_low")) {
					_sprite.color = _pSet._deadPans;
				}

				// The _deadHandAdded/_deadFootAdded flags keep these attachments to one each, even
				// though this block runs once per transform.
				AddDeadFoot ();
				AddDeadHand ();

			}


			// Saved after tinting so each flash fades back to the skin color, not to the sprite's
			// default.
			_restColor = _sprite.color;

		}


		_forceBounce = 2f;
		// Circular colliders are given a light mass of 0.2.
		if (GetComponent<CircleCollider2D> () != null) {
			_body.mass = 0.2f;
		}

		_hinge = GetComponent<HingeJoint2D> ();
		if (_hinge != null) {
			// HingeJoint2D.limits is a struct copy, so any change only takes effect when it is
			// assigned back, as for the feet below.
			_limit = _hinge.limits;
		}


		if (transform.name == "foot_l" || (transform.name == "foot_r")) {
			if (!_pForce._stickBot) {
				// Widens the feet's lower swing by 25 degrees, for example a min of -30 becomes
				// -55. Stick bots keep their limits.
				_limit.min = _hinge.limits.min - 25f;
				_hinge.limits = _limit;
			}
		}
		
	}


	/// <summary>
	/// Only Hand_r2 and Hand_l2 get the dead hand. It sits at the local origin with unit scale and
	/// inherits the part's rotation.
	/// </summary>
	private void AddDeadHand () {
		if (_deadHandAdded) {
			return;
		}
		if ((this.gameObject.name == "Hand_r2") || (this.gameObject.name == "Hand_l2")) {
			GameObject _hand = Instantiate (_pSet._deadHand);
			_hand.transform.rotation = this.gameObject.transform.rotation;
			_hand.transform.parent = this.gameObject.transform;
			_hand.transform.localPosition = new Vector3 (0,0,0);
			_hand.transform.localScale = new Vector3 (1,1,1);
			_deadHandAdded = true;
		}
	}

	private void AddDeadFoot () {
		if (_deadFootAdded) {
			return;
		}
		if ((this.gameObject.name == "foot_r") || (this.gameObject.name == "foot_l")) {
			GameObject _foot = Instantiate (_pSet._deadFoot);
			_foot.transform.rotation = this.gameObject.transform.rotation;
			_foot.transform.parent = this.gameObject.transform;
			_foot.transform.localPosition = new Vector3 (0,0,0);
			_foot.transform.localScale = new Vector3 (1,1,1);
			_deadFootAdded = true;
		}
	}






	/// <summary>
	/// Makes every non-null bone transparent, then activates it when off is true and deactivates it
	/// otherwise.
	/// </summary>
	private void HideBones (bool off) {

		if (bones.Length < 1) {
			return;
		}

		for (int i = 0; i < bones.Length; i++) {
			if (bones [i] != null) {
				bones [i].GetComponent<SpriteRenderer> ().color = new Color (0, 0, 0, 0);
				bones [i].SetActive (off);
			}
		}
	}





	void Update () {
		
	}

	void FixedUpdate () {
		// With a hero, every body part reports each physics step. A squared speed under 5 (about
		// 2.24 units/s) counts as resting.
		if (!_pForce.noHero) {
			if (_body.velocity.sqrMagnitude < 5f) {
				_gController.TheEnd ();
			} else {
				_gController.TheContinue ();
			}
			return;
		}
	}

	void OnCollisionExit2D (Collision2D coll) {
		// Stay clears the flag every step while any contact lasts. Exit sets it once contact ends.
		_gController._fly = true;
	}
	void OnCollisionStay2D (Collision2D coll) {
		_gController._fly = false;
	}



	void OnTriggerEnter2D (Collider2D coll) {
		
		// One fire at a time. After the 5 s Destroy, _fire compares equal to null again, so more
		// oil can reignite the part and score another 10.
		if (coll.tag == "Oil" && _fire == null) {
			_fire = Instantiate (FindObjectOfType<EffectManager> ()._stickFire);
			_fire.transform.parent = this.gameObject.transform;
			_fire.transform.localPosition = new Vector3 (0, 0, 0);
			_gController.scoreUshiby += 10;
			Destroy (_fire.gameObject, 5f);
		}

		if (coll.tag == "Lightning") {
			_pForce.PlayLightning ();
			_gController.scoreUshiby += 10;
		}

	}

	void OnTriggerStay2D (Collider2D coll) {
		// Staying inside lightning keeps retriggering it but adds no score.
		if (coll.tag == "Lightning") {
			_pForce.PlayLightning ();
		}
	}


	void OnCollisionEnter2D(Collision2D coll){
		// Power is a quarter of the velocity along the contact normal. For example, 20 units/s
		// straight into a surface gives 5.
		silaUdara = Mathf.Abs (Vector3.Dot (coll.contacts [0].normal, _body.velocity) * 0.25f);


		// A saw contact bleeds; with blood off only the blood is left out.
		if (coll.gameObject.tag == "Saw" && _gController.onBlood) {
			GameObject mestaUdara = Instantiate (_pForce._blood);
			mestaUdara.transform.position = coll.contacts [0].point;
			Destroy (mestaUdara.gameObject, 1.5f);
		}

		if (coll.gameObject.tag == "Concrete") {
			_forceBounce = 2f;
		}
		if (coll.gameObject.tag == "Vechicle") {
			if (_pForce.dismount) {
				_forceBounce = 4f;
			} else {
				_forceBounce = 50f;
			}
		}


		var power = silaUdara;


		if (power > 0.1f) {
		}

		// Very hard hits put a spark at the part's centre on hinged parts, whatever _forceBounce
		// is.
		if (power > 10f) {
			if (GetComponent<Rigidbody2D>().GetComponent<HingeJoint2D>() != null) {
				GameObject vixer = Instantiate (_pForce._hitParticle);
				vixer.transform.position = this.transform.position;
				Destroy (vixer.gameObject, 1.5f);
			}
		}


		// With _forceBounce 2 the thresholds are: dismount above 0.3, flesh sound above 1, blood
		// above 4, spark above 1 and random hit sound above 6. At power 5 with squared speed 60,
		// every effect except the random hit runs, and scorePerelomy gains (int)(5 + 2) = 7.
		if (power > 0.15f * _forceBounce) {
			_pForce.Dismount ();
			if (power > 0.5f * _forceBounce) {
				_pSound.PlayFlesh ();
			}
			if (power > 3f * _forceBounce) {
				_pSound.PlayRndHit ();
			}

			// A stick bot loses this part's hinge on hits above 10, so the part breaks loose.
			if (_pForce._stickBot && power > 10f) {
				if (_hinge != null) {
					Destroy (_hinge);
					if (_gController.onBlood) {
						GameObject mestaUdara = Instantiate (_pForce._blood);
						mestaUdara.transform.position = coll.contacts [0].point;
						Destroy (mestaUdara.gameObject, 1.5f);
					}
				}
			}
			// With blood off only the blood is left out; the spark, the flash and scoring still run.
			if (power > 2f * _forceBounce && !attack && _gController.onBlood) {
				GameObject mestaUdara = Instantiate (_pForce._blood);
				mestaUdara.transform.position = coll.contacts [0].point;
				Destroy (mestaUdara.gameObject, 1.5f);
			}

			if (power > 0.5f * _forceBounce && !attack) {
				GameObject vixer = Instantiate (_pForce._hitParticle);
				vixer.transform.position = coll.contacts [0].point;
				Destroy (vixer.gameObject, 1.5f);
			}


			StartCoroutine (RedAlert (_body.velocity.sqrMagnitude));

			if (!_pForce._stickBot) {
				if (power <= 4f) {
					// Hits up to 4 add to scoreUshiby and harder ones add to scorePerelomy.
					_gController.scoreUshiby += (int) (power + _body.velocity.sqrMagnitude / 30f);
				} else {
					_gController.scorePerelomy += (int) (power + _body.velocity.sqrMagnitude / 30f);
				}
			}
		}


	}




	/// <summary>
	/// Takes squared speed. With _forceBounce 2, bones show above 40. Above 900 with a hero, it
	/// starts slow motion if not already on, plays the bone sound and uses 0.01 s steps. Otherwise
	/// each step waits 0.05 s.
	/// </summary>
	IEnumerator RedAlert (float velocity) {

		bool slMo = false;
		if (_pForce._playLightning) {
			StopCoroutine ("RedAlert");
		}

		if (!attack) {

			attack = true;

			if (velocity > 20f * _forceBounce) {
				HideBones (true);
			}
		
			float waitSec = 0f;

			if (velocity > 450f * _forceBounce) {
				if (!_pForce.noHero) {
					if (!_gController.slowMo) {
						_gController.TriggerPlaySlowMo ();
					} 
					_pSound.PlayBones ();
					waitSec = 0.01f;
				} 

			} else {
				waitSec = 0.05f;
			}





			// Each step moves the color 10% closer to _hitColor. On extreme hits, bone alpha rises
			// by i*3, reaching about 1 at the end.
			for (float i = 0; i < 0.35f; i += 0.025f) {
				_sprite.color = Color.Lerp (_sprite.color, _hitColor, 0.1f);
				yield return new WaitForSeconds (waitSec);
				if (velocity > 450f * _forceBounce) {
					for (int i1 = 0; i1 < bones.Length; i1++) {
						if (bones [i1] != null) {
							bones [i1].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, i * 3f);
						}
					}
				}
				
			}

			// Fades back toward _restColor the same way while the bone alpha falls.
			for (float i = 0; i < 0.35f; i += 0.025f) {
				_sprite.color = Color.Lerp (_sprite.color, _restColor, 0.1f);
				yield return new WaitForSeconds (waitSec);
				if (velocity > 450f * _forceBounce) {
					for (int i1 = 0; i1 < bones.Length; i1++) {
						if (bones [i1] != null) {
							bones [i1].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1f - i * 3f);
						}
					}
				}

			}


			// Breaks a fixed joint when the latest impact power exceeds 1.
			if (silaUdara > (1f) && GetComponent<Rigidbody2D>().GetComponent<FixedJoint2D>() != null) {
				GetComponent<Rigidbody2D>().GetComponent<FixedJoint2D>().enabled = false;
				Destroy (GetComponent<FixedJoint2D> ());

			}
			_sprite.color = _restColor;
			// Spider skin leaves the bones as the flash left them.
			if (_skin != 2) {
				HideBones (false);
			}

			attack = false;
		}


		if (_gController.slowMo && slMo) {
		}
	}









	public void PlayLightning () {

		StartCoroutine (Hitlightning ());
		if (!_gController.slowMo) {
		}
	}



	/// <summary>
	/// Ten 0.05 s steps, about 0.5 s in all. Even steps show opaque bones, the lightning sprite and
	/// a black body, and odd steps restore them. The bones end transparent but still active, and
	/// _playLightning is cleared when it finishes.
	/// </summary>
	IEnumerator Hitlightning () {
		StopCoroutine ("RedAlert");
		_pSound.PlayLightning (false);

		if (!_onHitLightning) {
			AddLightning ();
		}
		for (int i = 0; i < 10; i++) {
			if ((i % 2) == 0) {
				for (int i1 = 0; i1 < bones.Length; i1++) {
					if (bones [i1] != null) {
						bones [i1].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
						bones [i1].SetActive (true);
					}
				}
				_hitLightning.GetComponent<SpriteRenderer> ().enabled = true;

				_sprite.color = Color.black;
			} else {
				for (int i1 = 0; i1 < bones.Length; i1++) {
					if (bones [i1] != null) {
						bones [i1].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
					}
				}
				_hitLightning.GetComponent<SpriteRenderer> ().enabled = false;

				_sprite.color = _restColor;
			}
			yield return new WaitForSeconds (0.05f);
		}
		for (int i1 = 0; i1 < bones.Length; i1++) {
			if (bones [i1] != null) {
				bones [i1].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);

			}
		}

		_sprite.color = _restColor;
		_hitLightning.GetComponent<SpriteRenderer> ().enabled = false;
		_pSound.PlayLightning (true);
		_pForce._playLightning = false;

	}









}
