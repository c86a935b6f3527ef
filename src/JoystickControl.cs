/*
 * Places an on-screen joystick wherever the first finger touches down, and only that finger drives
 * it. Any further finger that touches down makes the main character jump.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JoystickControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    private int LastFingerId;

    /// <summary>
    /// Sentinel meaning no finger currently owns the joystick.
    /// </summary>
    private int DefaulTouchId = -255;

    public RectTransform _joystickTranform;
    public CnControls.SimpleJoystick _simpleJoystick;

    void Start()
    {
        // Parks the joystick off screen until a finger claims it.
        _joystickTranform.anchoredPosition = new Vector2(-1000, -1000);
        LastFingerId = DefaulTouchId;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (LastFingerId == DefaulTouchId)
        {

            var pointerPosition = eventData.position;
            Vector2 MousePosition = pointerPosition;
            // Normalizes the pixel position to 0..1 and scales it to 1334 by 750, so a touch at
            // (960, 540) on a 1920 by 1080 screen lands at (667, 375).
            MousePosition.x /= Screen.width;
            MousePosition.y /= Screen.height;

            Vector2 virtualPos = MousePosition;
            virtualPos.x *= 1334;
            virtualPos.y *= 750;
            _joystickTranform.anchoredPosition = virtualPos;
            LastFingerId = eventData.pointerId;
            _simpleJoystick.OnPointerDown(eventData);

        }
        else
        {
            MainCharacterController.Instance.Jump();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {

        if (LastFingerId == eventData.pointerId)
        {

            _simpleJoystick.OnPointerUp(eventData);
            _joystickTranform.anchoredPosition = new Vector2(-1000, -1000);
            LastFingerId = DefaulTouchId;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (LastFingerId == eventData.pointerId)
        {
            _simpleJoystick.OnDrag(eventData);

        }
    }
}
