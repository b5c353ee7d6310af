/*
 * Runs one ragdoll launch. Awake caches scene objects from GameController and gives each Body
 * child a back-reference. Start applies a head skin, turns off collisions between the ragdoll's
 * own colliders, stops the wheels and aims the camera at the head. Holding Jump before launch
 * makes a power value oscillate, and the indicator shows it. Releasing Jump scales _force by that
 * power, makes the bodies dynamic and pushes them, or lets the wheel ramp drive a vehicle. Once go
 * is set, the next Jump release restarts the level, and the dismount methods disable joints to
 * throw the rider off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;

public class PlayerForce : MonoBehaviour {
	public float _force;
	public Rigidbody2D _head, _spine, _foot;
	public GameObject _blood;
	public GameObject _hitParticle;
	[HideInInspector] public GameObject hitLightning;
	private float pad, pad2;
	[HideInInspector]public bool go;
	private GameObject _cam;
	private GameController _gController;
	private Text _txtStart;
	private GameObject _btnDismount;
	public bool inTransport, onScate, onTank, isCannon, dismount;
	public GameObject[] _wheels;
	private PlayerSettings _pSet;
	public bool noHero;
	/// <summary>
	/// Wheel motor speed, built up frame by frame in Update while in transport.
	/// </summary>
	private float _curSpeed;
	private GameObject _indikator;
	private GameObject _txtHelper;
	private string lang;
	private WheelJoint2D[] _wheelsJoints;
	[HideInInspector]public bool onLightning;
	[HideInInspector] public bool _playLightning;
	public bool _isMainMenu;
	/// <summary>
	/// Equals cos(4·time) while Jump is held before launch. Only its absolute value, from 0 to 1,
	/// is used as launch power.
	/// </summary>
	private float _scaleYbar;
	private Vector2 _scateVector;
	private float _timer01 = 0.99f;
	private float _speed;
	public bool _newWheel;
	public bool _stickBot;
	[HideInInspector] public bool _activeBot;
	public Vector2 _cannonVector;

	/// <summary>
	/// The _playLightning flag makes each Body child play its lightning effect only once per
	/// instance.
	/// </summary>
	public void PlayLightning() {
		if (_playLightning) return;
		Body[] _body = GetComponentsInChildren<Body>();
		for (int i=0; i<_body.Length;i++)
		{
			_body[i].PlayLightning();
		}
		_playLightning = true;
	}

	/// <summary>
	/// Sets every wheel's motor speed. JointMotor2D is a struct, so each motor is read, changed and
	/// assigned back. With fewer than 4 wheels, each wheel's own WheelJoint2D is used and the speed
	/// is clamped to ±_force. With 4 or more, the joints cached in Awake are used unclamped.
	/// </summary>
	public void GoWheels(float speed)
	{
		
		if (_wheels.Length==0) return;
		JointMotor2D[] _joints = new JointMotor2D[_wheels.Length];
		WheelJoint2D[] _wheelJoint = new WheelJoint2D[_wheels.Length];

		if (_wheels.Length<4) {
			for (int i = 0; i<_wheels.Length;i++)
			{
				_wheelJoint[i] = _wheels[i].GetComponent<WheelJoint2D>();
				if (_wheelJoint[i]!=null) {
					_joints[i] = _wheelJoint[i].motor;
					// Example: with _force 3000, a requested speed of -5000 becomes -3000.
					speed = Mathf.Clamp(speed, _force*-1f, _force);
					_joints[i].motorSpeed = speed;
					_wheelJoint[i].motor = _joints[i];
				}
			}
		}
		else {
		for (int i = 0; i<_wheels.Length;i++)
			{
				// The cached array is indexed by wheel index, so _wheels[0] must hold at least
				// _wheels.Length WheelJoint2D components.
				_wheelJoint[i] = _wheelsJoints[i];
				if (_wheelJoint[i]!=null) {
					_joints[i] = _wheelJoint[i].motor;
					_joints[i].motorSpeed = speed;
					_wheelJoint[i].motor = _joints[i];
				}
			}
		}	
	}	

	/// <summary>
	/// Detaches the rider by disabling every FixedJoint2D and DistanceJoint2D below this object,
	/// zooms the camera out to 13 and hides the button. The dismount flag turns any later call into
	/// a no-op.
	/// </summary>
	public void Dismount() {
		if (dismount) return;
		FixedJoint2D[] _fJoints2d = GetComponentsInChildren<FixedJoint2D>();
		foreach(FixedJoint2D _fj in _fJoints2d) {
			_fj.enabled = false;
		}
		DistanceJoint2D[] _dJoints2d = GetComponentsInChildren<DistanceJoint2D>();
		if (_dJoints2d.Length>0) {
			foreach(DistanceJoint2D _dj in _dJoints2d) {
				_dj.enabled = false;
			}
		}
		onScate = false;
		onTank = false;
		_cam.GetComponent<Camera2DFollow>()._defaultSize = 13;
		_btnDismount.SetActive(false);
		dismount = true;
 	}

	public void Dismount2() {
		if (dismount) return;
		// Kicks the spine and the head before the joints let go. Each gets (250,250) plus 100
		// times the spine's velocity, so a spine velocity of (10,0) gives (1250,250).
		_spine.AddForce(Vector2.one*250f + _spine.velocity*100f);
		_head.AddForce(Vector2.one*250f + _spine.velocity*100f);
		FixedJoint2D[] _fJoints2d = GetComponentsInChildren<FixedJoint2D>();
		foreach(FixedJoint2D _fj in _fJoints2d) {
			_fj.enabled = false;
		}
		DistanceJoint2D[] _dJoints2d = GetComponentsInChildren<DistanceJoint2D>();
		if (_dJoints2d.Length>0) {
			foreach(DistanceJoint2D _dj in _dJoints2d) {
				_dj.enabled = false;
			}
		}
		onScate = false;
		onTank = false;
		_cam.GetComponent<Camera2DFollow>()._defaultSize = 13;
		_btnDismount.SetActive(false);
		dismount = true;
 	}


	public void TurboDismount() {
		Dismount2();
	}

	/// <summary>
	/// The up-right push of (100,100) on each rigidbody is applied even if Dismount returned early
	/// because dismount was already set.
	/// </summary>
	public void ManualDismount() {
		Dismount();		
		_btnDismount.SetActive(false);
		Rigidbody2D[] _rigBodys = GetComponentsInChildren<Rigidbody2D>();
		foreach(Rigidbody2D _rb in _rigBodys) {
			_rb.AddForce( (Vector2.up + Vector2.right )*100);
		}
		onScate = false;
		dismount = true;
		onTank = false;
		_cam.GetComponent<Camera2DFollow>()._defaultSize = 13;
		_btnDismount.SetActive(false);
	}

	/// <summary>
	/// Runs before OnEnable and Start, so the cached controller, UI objects and wheel joints are
	/// ready when they use them.
	/// </summary>
	void Awake () {
		_cam = GameObject.FindWithTag("MainCamera");
		_gController = FindObjectOfType<GameController>();
		lang = PlayerPrefs.GetString("SLanguageL");
		_txtStart = _gController._txtStart;
		_btnDismount = _gController._btnDismount;
		_txtHelper = _gController._txtHelper;
		_pSet = FindObjectOfType<PlayerSettings>();
		Body[] _body = GetComponentsInChildren<Body>();
		foreach(Body _b in _body) {
			_b._pForce = this;
			if (!noHero) {}
		}
		// Wheel joints are cached only for vehicles with 4 or more wheels, and they are taken from
		// the first wheel's hierarchy.
		if (_wheels.Length>=4)
		_wheelsJoints = _wheels[0].GetComponentsInChildren<WheelJoint2D>();
	}

	/// <summary>
	/// Unless this is a stick bot, points the camera at the head, with size 13 on a tank and 10
	/// otherwise.
	/// </summary>
	void OnEnable() {
		IgnoreBody();
		if (inTransport) OnPhysics();
		if (!_stickBot) {
			_cam.GetComponent<Camera2DFollow>().target = _head.gameObject.transform;
			_cam.GetComponent<Camera2DFollow>()._rigTarget = _head;
			if (onTank) _cam.GetComponent<Camera2DFollow>()._defaultSize = 13;
			else _cam.GetComponent<Camera2DFollow>()._defaultSize = 10;
		}
		}

	/// <summary>
	/// A _skin value from 1 to 5 attaches the matching head prefab through PlayerSettings; 0 adds
	/// nothing. On the main menu the ragdoll launches at once along _cannonVector with no input.
	/// </summary>
	void Start () {
		hitLightning = FindObjectOfType<EffectManager>().hitLightning;
		if (_pSet._skin == 1 && !noHero) _pSet.HulkSkin(_head.gameObject);
		if (_pSet._skin == 2 && !noHero) _pSet.SpiderSkin(_head.gameObject);
		if (_pSet._skin == 3 && !noHero) _pSet.IronSkin(_head.gameObject);
		if (_pSet._skin == 4 && !noHero) _pSet.CapSkin(_head.gameObject);
		if (_pSet._skin == 5 && !noHero) _pSet.DeadSkin(_head.gameObject);
		IgnoreBody();
		GoWheels(0);
		if (inTransport) OnPhysics();
		if (!noHero) {
		_cam.GetComponent<Camera2DFollow>().target = _head.gameObject.transform;
		_cam.GetComponent<Camera2DFollow>()._rigTarget = _head;
		}
		_indikator = _gController._indikator;
		_btnDismount.SetActive(false);
		if (_isMainMenu) 
		{
			_gController.playing = true;
			OnPhysics();
			go = true;
			_cam.GetComponent<Camera2DFollow>().target = _head.gameObject.transform;
			_cam.GetComponent<Camera2DFollow>()._rigTarget = _head;
			Rigidbody2D[] rigBodys = GetComponentsInChildren<Rigidbody2D>();
			foreach (Rigidbody2D rb in rigBodys) {
				rb.AddForce(_cannonVector*_force);
			}
		}
}
	void Update () {
		_scateVector = Vector2.up*10f;
		// Cancels the head's velocity and adds an upward 10. Example: velocity (4,-2) gives a
		// force of (-4,12).
		if (onScate) _head.AddForce(_head.velocity*-1 + _scateVector);

		// After launch in a vehicle, ordinary wheels ramp up by 5000 per second, about 83 per
		// frame at 60 fps, until they reach _force. A _newWheel vehicle moves 500 per second
		// toward negative speed instead.
		if (inTransport && go && _curSpeed<_force) {
		if (_newWheel && _curSpeed<_force) {
			_curSpeed -= 500*Time.deltaTime;
		}
		if (!_newWheel) {
			_curSpeed += 5000*Time.deltaTime;
		}
		GoWheels(_curSpeed);
		}

		// Example: power 0.5 gives fill 0.5, height 110 and colour (0.5,0.5,0). The colour runs
		// from green at 0 to red at 1.
		float _absY = Mathf.Abs(_scaleYbar);
		_indikator.GetComponent<Image>().fillAmount = _absY;
		_indikator.GetComponent<RectTransform>().sizeDelta = new Vector3(120, 100+(20*_absY));
		_indikator.GetComponent<Image>().color = new Color(_absY, 1-_absY, 0,0.75f);

		// This check comes before the launch block, so on the launch frame go is still false and
		// the same Jump release cannot also restart the level.
		if (CnControls.CnInputManager.GetButtonUp("Jump")  && go) 
		{
            Ads.Instance._count++;

			GameObject.FindWithTag("MainCamera").GetComponent<CamEffect>().RestartLevel();
		}

		if (CnControls.CnInputManager.GetButtonUp("Dismount") ) 
			{
			TurboDismount();	
		}

		if (CnControls.CnInputManager.GetButton("Jump"))
			{
				if (!go) {
				_timer01 -= 1*Time.deltaTime;
				if (_timer01<=0.01f) _timer01 = 0.99f;
				// Cos(4t) repeats about every 1.57 s, so its absolute value peaks twice in that
				// time.
				_scaleYbar = Mathf.Cos(Time.time*4);
				}
				_txtHelper.SetActive(false);
			}
			else {

			}

		if ((CnControls.CnInputManager.GetButtonUp("Jump")))
			{
				// Stick bots ignore Jump, and returning here skips the rest of Update.
				if (_stickBot) return;
				if (!go) {
					// Overwrites _force for good. Example: 1000 at power 0.3 becomes 300, which
					// then also limits the wheel ramp and the GoWheels clamp.
					_force = Mathf.Abs(_scaleYbar)*_force;
					// On foot, the bodies become dynamic and either the spine is pushed right or
					// every body is pushed along _cannonVector. In a vehicle there is no push:
					// setting go starts the wheel ramp instead.
					if (!inTransport && !_stickBot ) 
					{
						OnPhysics();
						if (!isCannon) _spine.AddForce(Vector2.right*_force);
						else {
							Rigidbody2D[] rigBodys = GetComponentsInChildren<Rigidbody2D>();
							foreach (Rigidbody2D rb in rigBodys) {
								rb.AddForce(_cannonVector*_force);
							}
						}
					}
					else
					{
					}
					if (lang == "RU") _txtStart.text = "Заново";
					if (lang == "EN") _txtStart.text = "reset";
					_gController._customize.SetActive(false);
					_gController.playing = true;
					if (inTransport) _btnDismount.SetActive(true);
					go = true;
				}
			}
	}

	/// <summary>
	/// Stick bots are skipped here and become dynamic only through ActiveBot.
	/// </summary>
	private void OnPhysics() {
		if (_stickBot) return;
		Rigidbody2D[] rigBodys = GetComponentsInChildren<Rigidbody2D>();
		foreach (Rigidbody2D rb in rigBodys) {
			rb.isKinematic = false;
		}
	}

	/// <summary>
	/// Makes the ragdoll's own colliders ignore each other. Each box is paired with every later
	/// box, with the first circle and with every polygon, and the first circle is paired with every
	/// polygon; polygons are not paired with each other. With 3 boxes, the box-box loop makes 3
	/// calls. At least one CircleCollider2D must exist in the hierarchy.
	/// </summary>
	private void IgnoreBody() {
		BoxCollider2D[] boxCs = GetComponentsInChildren<BoxCollider2D>();
		CircleCollider2D[] circleCs = GetComponentsInChildren<CircleCollider2D>();
		PolygonCollider2D[] polyCs = GetComponentsInChildren<PolygonCollider2D>();
		for (int i=0; i<boxCs.Length;i++) {
			for (int n=i+1; n<boxCs.Length;n++) {
				Physics2D.IgnoreCollision(boxCs[i],boxCs[n]);
			}
			Physics2D.IgnoreCollision(boxCs[i],circleCs[0]);
			for (int pc=0;pc<polyCs.Length;pc++) {			// исключить PolyCollider
				Physics2D.IgnoreCollision(boxCs[i],polyCs[pc]);
			}
		}
		for (int pc=0;pc<polyCs.Length;pc++) {			// исключить PolyCollider
			Physics2D.IgnoreCollision(circleCs[0],polyCs[pc]);
			}
	}

	/// <summary>
	/// A dormant stick bot wakes on its first trigger contact with anything not tagged Concrete,
	/// Props or Body. It ignores triggers once active.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll) {
		if (_activeBot || !_stickBot) return;
		if (coll.tag !="Concrete" && coll.tag !="Props" && coll.tag !="Body") {
		ActiveBot();
		}
	}

	public void ActiveBot() {
		Rigidbody2D[] rigBodys = GetComponentsInChildren<Rigidbody2D>();
		foreach (Rigidbody2D rb in rigBodys) {
			rb.isKinematic = false;
		}
		_activeBot = true;
	}
}
