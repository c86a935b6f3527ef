// Stand-in for CnControls (on-screen joystick input): dragging the joystick drives the "Horizontal" and "Vertical" axes.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxisRaw(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        internal static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }

    // The axes are the drag from the press point, clamped to MovementRange and divided by it.
    public class SimpleJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        public float MovementRange = 50f;
        Vector2 pressPosition;

        public void OnPointerDown(PointerEventData eventData)
        {
            pressPosition = eventData.position;
            SetAxes(Vector2.zero);
        }

        public void OnDrag(PointerEventData eventData)
        {
            SetAxes(Vector2.ClampMagnitude(eventData.position - pressPosition, MovementRange) / MovementRange);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            SetAxes(Vector2.zero);
        }

        static void SetAxes(Vector2 axes)
        {
            CnInputManager.SetAxis("Horizontal", axes.x);
            CnInputManager.SetAxis("Vertical", axes.y);
        }
    }
}
