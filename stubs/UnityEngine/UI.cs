// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): widgets
// keep their state and draw nothing.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class RectTransformUtility
	{
		// The rectangle is the transform's position ± sizeDelta / 2.
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			// The cam argument is ignored and the test uses only position and sizeDelta, whereas
			// Unity maps the screen point through the camera onto the rect's plane and tests it
			// against the rect, which depends on the pivot and on rotation and scale.
			Vector2 centre = rect.position, half = rect.sizeDelta / 2;
			return Mathf.Abs(screenPoint.x - centre.x) <= half.x && Mathf.Abs(screenPoint.y - centre.y) <= half.y;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> _listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { _listeners.Add(call); }
		public void RemoveAllListeners() { _listeners.Clear(); }
		public void Invoke()
		{
			foreach (UnityAction call in _listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public float fillAmount { get; set; } = 1;
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

	public class PointerEventData
	{
		public Vector2 position { get; set; }
		public int pointerId { get; set; }
		public Camera pressEventCamera { get; set; }
	}
}
