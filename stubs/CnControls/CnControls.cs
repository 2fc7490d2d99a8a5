// Stand-in for the missing part of the CN Controls on-screen-input package (not the published
// package): virtual axes by name, a simple joystick and a d-pad axis, written from their callers.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class VirtualAxis
    {
        public string Name { get; private set; }
        public float Value { get; set; }
        public VirtualAxis(string name) { Name = name; }
    }

    public static class CnInputManager
    {
        static readonly List<VirtualAxis> axes = new List<VirtualAxis>();

        public static void RegisterVirtualAxis(VirtualAxis axis) { if (!axes.Contains(axis)) axes.Add(axis); }
        public static void UnregisterVirtualAxis(VirtualAxis axis) { axes.Remove(axis); }

        // The value of the virtual axes of that name: the first one that is not at rest.
        public static float GetAxis(string axisName)
        {
            // Only registered virtual axes are read in this stub; the published
            // CnInputManager.GetAxis also reads Unity's own Input axis of that name.
            foreach (VirtualAxis axis in axes)
                if (axis.Name == axisName && axis.Value != 0) return axis.Value;
            return 0;
        }
    }

    public class SimpleJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public float MovementRange = 50f;
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";

        public VirtualAxis HorizintalAxis;
        public VirtualAxis VerticalAxis;

        Vector2 pressPoint;

        void OnEnable()
        {
            HorizintalAxis = HorizintalAxis ?? new VirtualAxis(HorizontalAxisName);
            VerticalAxis = VerticalAxis ?? new VirtualAxis(VerticalAxisName);
            CnInputManager.RegisterVirtualAxis(HorizintalAxis);
            CnInputManager.RegisterVirtualAxis(VerticalAxis);
        }

        void OnDisable()
        {
            HorizintalAxis.Value = 0;
            VerticalAxis.Value = 0;
            CnInputManager.UnregisterVirtualAxis(HorizintalAxis);
            CnInputManager.UnregisterVirtualAxis(VerticalAxis);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            pressPoint = eventData.position;
            OnDrag(eventData);
        }

        // The drag from the press point over the movement range, each axis clamped to -1..1.
        public virtual void OnDrag(PointerEventData eventData)
        {
            Vector2 drag = eventData.position - pressPoint;
            HorizintalAxis.Value = Mathf.Clamp(drag.x / MovementRange, -1f, 1f);
            VerticalAxis.Value = Mathf.Clamp(drag.y / MovementRange, -1f, 1f);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            HorizintalAxis.Value = 0;
            VerticalAxis.Value = 0;
        }
    }

    public class DpadAxis : MonoBehaviour
    {
        public string AxisName = "Horizontal";
        public float AxisMultiplier = 1f;

        VirtualAxis axis;
        int pressPointer = -1;

        public RectTransform RectTransform { get { return GetComponent<RectTransform>(); } }

        void OnEnable()
        {
            axis = axis ?? new VirtualAxis(AxisName);
            CnInputManager.RegisterVirtualAxis(axis);
        }

        void OnDisable()
        {
            axis.Value = 0;
            CnInputManager.UnregisterVirtualAxis(axis);
        }

        public void Press(Vector2 screenPoint, Camera eventCamera, int pointerId)
        {
            axis.Value = AxisMultiplier;
            pressPointer = pointerId;
        }

        public void TryRelease(int pointerId)
        {
            if (pointerId != pressPointer) return;
            axis.Value = 0;
            pressPointer = -1;
        }
    }
}
