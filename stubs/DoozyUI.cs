// Stand-in for DoozyUI (UI element show/hide animations): an element is shown or hidden by activating its GameObject;
// hiding raises its hide-finished event (OnOutAnimationsFinish), which a scene wires to a popup's own handler.
using UnityEngine;
using UnityEngine.Events;

namespace DoozyUI
{
    public class UIElement : MonoBehaviour
    {
        public UnityEvent OnOutAnimationsFinish = new UnityEvent();

        public bool isVisible
        {
            get { return gameObject.activeSelf; }
        }

        public void Show(bool instantAction)
        {
            gameObject.SetActive(true);
        }

        public void Hide(bool instantAction)
        {
            gameObject.SetActive(false);
            OnOutAnimationsFinish.Invoke();
        }
    }
}
