// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and the pointer part of its event
// system (UnityEngine.EventSystems). Plain data holders, but a Button's onClick holds and calls its handlers, and
// the host delivers a finger on the screen to the scene's pointer handlers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToArray()) EngineLoop.Guard(() => c()); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg) { foreach (var c in calls.ToArray()) EngineLoop.Guard(() => c(arg)); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public enum InputButton { Left, Right, Middle }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public int pointerId { get; set; }
        /// <summary>
        /// This is always the main camera here; in Unity it is the camera of the raycaster that was
        /// hit, which is null on a Screen Space Overlay canvas.
        /// </summary>
        public Camera pressEventCamera => Camera.main;
        public Camera enterEventCamera => Camera.main;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        static PointerEventData pointer;
        static List<Component> pressed = new List<Component>();

        // A finger on the screen (the host's touch, drag and release), given to the scene's active pointer handlers.
        public static void Pointer(Vector2 position, TouchPhase phase)
        {
            if (phase == TouchPhase.Began)
            {
                pointer = new PointerEventData(null) { position = position, pressPosition = position };
                // Every active pointer-down handler in the scene gets the press, wherever the
                // finger is; Unity sends the press only to the object its raycast finds under the
                // pointer.
                pressed = Engine.FindObjects(typeof(IPointerDownHandler), false).Cast<Component>().ToList();
                foreach (var h in pressed.OfType<IPointerDownHandler>()) EngineLoop.Guard(() => h.OnPointerDown(pointer));
                return;
            }
            if (pointer == null) return;
            pointer.delta = position - pointer.position;
            pointer.position = position;
            // Only drags and the release follow; OnBeginDrag, OnEndDrag and OnPointerClick, which
            // Unity also sends, are never called here.
            if (phase == TouchPhase.Moved)
                foreach (var h in pressed.Where(c => c).OfType<IDragHandler>()) EngineLoop.Guard(() => h.OnDrag(pointer));
            else
            {
                foreach (var h in pressed.Where(c => c).OfType<IPointerUpHandler>()) EngineLoop.Guard(() => h.OnPointerUp(pointer));
                pointer = null;
                pressed.Clear();
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => (RectTransform)transform;
        public virtual Material material { get; set; }
        public virtual Texture mainTexture => null;
        /// <summary>
        /// Both do nothing here; in Unity, an Image's SetNativeSize resizes it to its sprite, and
        /// SetAllDirty marks the graphic for rebuild.
        /// </summary>
        public void SetNativeSize() { }
        public void SetAllDirty() { }
        /// <summary>
        /// The alpha of color is set at once; Unity fades the CanvasRenderer's alpha over the
        /// duration and leaves color unchanged.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color = new Color(color.r, color.g, color.b, alpha);
    }

    public class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public Font font { get; set; }
        public TextAnchor alignment { get; set; }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; }
        public float fillAmount { get; set; } = 1f;
        public bool preserveAspect { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; }
        public Graphic targetGraphic { get; set; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        public virtual void Select() { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float current;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }
        public float value
        {
            get => current;
            // wholeNumbers is ignored, and changing minValue or maxValue does not clamp value
            // again; Unity rounds in whole-number mode and clamps again when the range changes.
            set { var v = Mathf.Clamp(value, minValue, maxValue); if (v != current) { current = v; onValueChanged.Invoke(v); } }
        }
        public float normalizedValue { get => Mathf.InverseLerp(minValue, maxValue, value); set => this.value = Mathf.Lerp(minValue, maxValue, value); }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public RectTransform fillRect { get; set; }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        /// <summary>
        /// This is a plain flag, so setting it calls no onValueChanged listeners, unlike Unity,
        /// which invokes them when the value changes.
        /// </summary>
        public bool isOn { get; set; }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        string current = "";
        // The field shows what it holds in its text component.
        public string text { get => current; set { current = value ?? ""; if (textComponent != null) textComponent.text = current; onValueChanged.Invoke(current); } }
        public int characterLimit { get; set; }
        public bool isFocused { get; private set; }
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public void ActivateInputField() => isFocused = true;
        public void DeactivateInputField() => isFocused = false;
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public float verticalNormalizedPosition { get; set; } = 1f;
        public float horizontalNormalizedPosition { get; set; }
        public Vector2 normalizedPosition { get; set; }
        public Vector2 velocity { get; set; }
        public float decelerationRate { get; set; } = 0.135f;
        public void StopMovement() => velocity = Vector2.zero;
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
    }

    public class Outline : Shadow { }
    public class Mask : UIBehaviour { public bool showMaskGraphic { get; set; } = true; }
    public class CanvasScaler : UIBehaviour { public Vector2 referenceResolution { get; set; } public float matchWidthOrHeight { get; set; } }
    public class GraphicRaycaster : UIBehaviour { }
}
