using UnityEngine;

/// <summary>
/// Translates the transform parallel to the camera.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class ThidPersonExampleController : MonoBehaviour {
	private Transform _mainCameraTransform;
	private Transform _transform;
	private CharacterController _characterController;

	// The character's movement speed.
	public float MovementSpeed = 10f;

	void OnEnable () {
		_mainCameraTransform = Camera.main.GetComponent<Transform>();
		_characterController = GetComponent<CharacterController>();
		_transform = GetComponent<Transform>();
	}

	// The character moves on each update.
	public void Update() {
		// Get the current values of the joystick axes.
		Vector3 movementVector = 
			new Vector3(CnControls.CnInputManager.GetAxis ("Horizontal"), CnControls.CnInputManager.GetAxis ("Vertical"));
		Vector3 motion = Vector3.zero; // holds the motion values.

		// Checks the Joystick is not at dead center
		if(movementVector.sqrMagnitude > 0.001f) {
			//takes reference from the main camera.
			motion = _mainCameraTransform.TransformDirection(movementVector);
			// Flattening before normalizing keeps camera pitch from slowing the walk. Horizontal
			// speed is MovementSpeed units per second.
			motion.y = 0; // prevents the movement along the Y axis.
			motion.Normalize();
			_transform.forward = motion;
			motion *= MovementSpeed;
		}

		// Gravity is added after normalization, so the fall speed doesn't depend on stick input.
		motion += Physics.gravity; // applies gravity.

		_characterController.Move(motion * Time.deltaTime);
	}
}
