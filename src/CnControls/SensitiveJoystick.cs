/*
 * After the base joystick sets both axes on a drag, passes each axis magnitude through
 * SensitivityCurve and restores its sign.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace CnControls
{
	public class SensitiveJoystick : SimpleJoystick
	{
		/// <summary>
		/// Default curve is linear from (0,0) to (1,1), so values pass through unchanged.
		/// </summary>
		public AnimationCurve SensitivityCurve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));

		public override void OnDrag(PointerEventData eventData)
		{
			base.OnDrag(eventData);

			var xValue = HorizintalAxis.Value;
			var yValue = VerticalAxis.Value;

			var xSign = Mathf.Sign(xValue);
			var ySign = Mathf.Sign(yValue);

			// With a curve mapping 0.5 to 0.25, an axis value of -0.5 becomes -0.25.
			HorizintalAxis.Value = xSign * SensitivityCurve.Evaluate(xSign * xValue);
			VerticalAxis.Value = ySign * SensitivityCurve.Evaluate(ySign * yValue);
		}
	}
}
