using UnityEngine;

namespace CustomJoystick {
	/// <summary>
	/// Custom controller for Free Look camera.
	/// Simulates the behavior wnen the directional pad of a keyboard or controller is pressed.
	/// Checks to see which of the four cardinal directions the Joystick is most closely aligned with.
	/// Finds which of the four cardinal direction the Joystick is closest to and eases the transform in that direction.
	/// </summary>
	public class FourWayController : MonoBehaviour {
		private Transform _mainCameraTransform;
		// Directional values
		private Vector3[] directionalVectors = new Vector3[] {
			Vector3.forward,
			Vector3.back,
			Vector3.right,
			Vector3.left
		};

		void Awake() {
			_mainCameraTransform = Camera.main.transform; // saves a reference to the camera transform.
		}

		void Update() {
			// Saves check that joystick is not at dead center.
			Vector3 targetVector = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0, CnControls.CnInputManager.GetAxis("Vertical"));

			// Dead zone, so a centred stick leaves the transform still.
			if (targetVector.sqrMagnitude < 0.00001f)
				return;

			// Gets sets dot product as the direction that the Joystick is most closely alligned with.
			Vector3 targetDirection = directionalVectors[0];
			// Largest dot product wins. On a tie the earlier entry stays, forward before back and
			// right before left.
			float maxDot = Vector3.Dot(targetVector, targetDirection);
			for (int i = 1; i < directionalVectors.Length; i++) {
				float currentDot = Vector3.Dot(targetVector, directionalVectors[i]);
				if (currentDot > maxDot) {
					targetDirection = directionalVectors[i];
					maxDot = currentDot;
				}
			}

			// transforms the directional values to match the rotated camera.
			Vector3 rectifiedTargetDirection = _mainCameraTransform.TransformDirection(targetDirection);
			// Flattened and normalized so movement stays horizontal at one unit per second.
			rectifiedTargetDirection.y = 0;
			rectifiedTargetDirection.Normalize();

			// Eases the transform in the Joystick's current direction.
			transform.position += rectifiedTargetDirection * Time.deltaTime;
		}
	}
}
