/*
 * Drives the demo vehicle: it ramps the wheel motors up to a set speed and, after _timerSlowMo
 * seconds, switches time to slow motion, which the GameController's _potemnenie flag overrides.
 */
using UnityEngine;
using System.Collections;

public class DemoWheel : MonoBehaviour {
    public GameObject[] _wheels;
    public float _constSpeed = 2000f;
    public float _constForce = 5000f;
    public PlayerForce _pForce;
    private GameController _gController;
    [HideInInspector]
    public bool slowMo;
    private float _curSpeed;
    public float _timerSlowMo;
    private bool _potemnenie;

    void Start () {
        _pForce.go = true;
        StartCoroutine(SlowMo());
        _gController = FindObjectOfType<GameController>();
    }

    IEnumerator SlowMo() {
        yield return new WaitForSeconds(_timerSlowMo);
        slowMo = true;
    }
	
	// Update is called once per frame
	void Update () {
        // While the controller flag is set, slowMo is cleared every frame, so neither the
        // coroutine nor a trigger can keep slow motion on.
        _potemnenie = _gController._potemnenie;

        if (_potemnenie == true)
        {
            slowMo = false;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
        }

        if (slowMo)
        {
            Time.timeScale = 0.05f;
            // The physics step shrinks with the time scale, 0.01 × 0.05 = 0.0005 s, so physics
            // keeps its resolution at 5% speed.
            Time.fixedDeltaTime = 0.01f * Time.timeScale;
        }
        else
        {
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
        }

        // deltaTime is scaled, so the ramp also slows in slow motion; with the defaults at 50
        // frames per second it gains 100 per frame and reaches 2000 in about 20 frames, after
        // which the motors keep their last speed.
        if (_curSpeed < _constSpeed) {
            _curSpeed += _constForce * Time.deltaTime;
            GoWheels(_curSpeed);
        }
	}

    public void GoWheels(float speed)
    {
        if (_wheels.Length == 0){
            return;
        }
        JointMotor2D[] motor = new JointMotor2D[_wheels.Length];
        WheelJoint2D[] wheels = new WheelJoint2D[_wheels.Length];
        for (int i = 0; i < _wheels.Length; i++){
            wheels[i] = _wheels[i].GetComponent<WheelJoint2D>();
            // JointMotor2D is a struct, so the copy is edited and then written back to the joint.
            motor[i] = wheels[i].motor;
            motor[i].motorSpeed = speed;
            wheels[i].motor = motor[i];
        }
    }
}
