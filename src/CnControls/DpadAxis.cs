using UnityEngine;

namespace CnControls
{
	/// <summary>
	/// One direction of a Dpad: pressed, it holds AxisMultiplier until the pointer that pressed it lets go.
	/// </summary>
	public class DpadAxis : MonoBehaviour
	{
		public string AxisName;
		public float AxisMultiplier;

		public RectTransform RectTransform { get; private set; }

		private VirtualAxis _virtualAxis;
		private int _lastPointerId = -1;

		private void Awake()
		{
			RectTransform = GetComponent<RectTransform>();
		}

		private void OnEnable()
		{
			_virtualAxis = new VirtualAxis(AxisName);
			CnInputManager.RegisterVirtualAxis(_virtualAxis);
		}

		private void OnDisable()
		{
			CnInputManager.UnregisterVirtualAxis(_virtualAxis);
		}

		public void Press(Vector2 screenPoint, Camera eventCamera, int pointerId)
		{
			_virtualAxis.Value = AxisMultiplier;
			_lastPointerId = pointerId;
		}

		public void TryRelease(int pointerId)
		{
			if (_lastPointerId != pointerId) return;
			_virtualAxis.Value = 0f;
			_lastPointerId = -1;
		}
	}
}
