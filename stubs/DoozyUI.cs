// Stand-in for DoozyUI (UI element show/hide animations): an element is shown or hidden by activating its GameObject.
using UnityEngine;

namespace DoozyUI
{
    public class UIElement : MonoBehaviour
    {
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
        }
    }
}
