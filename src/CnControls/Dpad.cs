/*
 * Sends a press to every axis whose rectangle contains the press point, and sends each release to
 * all axes so the one holding that pointer id can let go.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
	public class Dpad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public DpadAxis[] DpadAxis;

		public Camera CurrentEventCamera { get; set; }

		public void OnPointerDown(PointerEventData eventData)
		{
			// Keeps the camera from an earlier press when this event carries none.
			CurrentEventCamera = eventData.pressEventCamera ?? CurrentEventCamera;

			foreach (DpadAxis axis in DpadAxis)
			{
				if (RectTransformUtility.RectangleContainsScreenPoint(axis.RectTransform, eventData.position, CurrentEventCamera))
					axis.Press(eventData.position, CurrentEventCamera, eventData.pointerId);
			}			
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			foreach (DpadAxis axis in DpadAxis)
			{
				axis.TryRelease(eventData.pointerId);
			}
		}
	}
}
