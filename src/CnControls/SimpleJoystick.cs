/*
 * Turns a pointer drag into two virtual axis values. The press point is the drag's origin, the
 * offset is scaled by MovementRange and clamped to the unit circle, and release zeroes both axes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
	/// <summary>
	/// A drag from the press point, divided by MovementRange and kept within the unit circle,
	/// sets the two axes.
	/// </summary>
	public class SimpleJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
	{
		public float MovementRange = 50f;
		public string HorizontalAxisName = "Horizontal";
		public string VerticalAxisName = "Vertical";

		protected VirtualAxis HorizintalAxis;
		protected VirtualAxis VerticalAxis;
		private Vector2 _pressPoint;

		private void OnEnable()
		{
			HorizintalAxis = new VirtualAxis(HorizontalAxisName);
			VerticalAxis = new VirtualAxis(VerticalAxisName);
			CnInputManager.RegisterVirtualAxis(HorizintalAxis);
			CnInputManager.RegisterVirtualAxis(VerticalAxis);
		}

		private void OnDisable()
		{
			CnInputManager.UnregisterVirtualAxis(HorizintalAxis);
			CnInputManager.UnregisterVirtualAxis(VerticalAxis);
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			_pressPoint = eventData.position;
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			// With MovementRange 50 a drag of (30, 40) gives (0.6, 0.8), which stays as it is; a
			// drag of (60, 80) gives (1.2, 1.6), which is normalized back to (0.6, 0.8).
			Vector2 offset = (eventData.position - _pressPoint) / MovementRange;
			if (offset.sqrMagnitude > 1f)
				offset = offset.normalized;
			HorizintalAxis.Value = offset.x;
			VerticalAxis.Value = offset.y;
		}

		/// <summary>
		/// Both axes return to zero wherever the pointer is let go, so a released stick never keeps
		/// a partial value.
		/// </summary>
		public void OnPointerUp(PointerEventData eventData)
		{
			HorizintalAxis.Value = 0f;
			VerticalAxis.Value = 0f;
		}
	}
}
