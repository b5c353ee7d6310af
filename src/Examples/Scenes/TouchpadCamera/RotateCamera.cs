using UnityEngine;

namespace Examples.Scenes.TouchpadCamera {
	/// <summary>
	/// Example Camera Controller.
	/// Uses CnInputManager for input.
	/// </summary>
	public class RotateCamera : MonoBehaviour {
		// The object rotation is relative to.
		public Transform OriginTransform;

		// Rotation speed
		public float RotationSpeed = 15;

		/// <summary>
		/// Rotate the Origin transform based on it's relative up axis combined with the 
		/// horizatontal axis of the controller.
		/// </summary>
		public void Update() {
			float horizontal = CnControls.CnInputManager.GetAxis("Horizontal");
			// Turns about the origin's own up axis, at most RotationSpeed degrees per second at
			// full stick.
			OriginTransform.Rotate(Vector3.up, horizontal * Time.deltaTime * RotationSpeed);
		}
	}
}
