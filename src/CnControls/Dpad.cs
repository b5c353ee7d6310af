/*
 * Sends each pointer press to every DpadAxis whose rectangle contains the press point. Sends every
 * release to all axes, which match it by pointer id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace CnControls
{
	public class Dpad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public DpadAxis[] DpadAxis;

		public Camera CurrentEventCamera { get; set; }

		public void OnPointerDown(PointerEventData eventData)
		{
			// Keeps the previously stored camera when the event supplies none.
			CurrentEventCamera = eventData.pressEventCamera ?? CurrentEventCamera;
			foreach (var axis in DpadAxis)
			{
				if (RectTransformUtility.RectangleContainsScreenPoint(axis.RectTransform, eventData.position, CurrentEventCamera))
				{
					axis.Press(eventData.position, CurrentEventCamera, eventData.pointerId);
				}
			}
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			foreach (var axis in DpadAxis)
			{
				axis.TryRelease(eventData.pointerId);
			}
		}
	}

}
