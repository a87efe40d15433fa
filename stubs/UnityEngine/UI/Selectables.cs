// Stand-in for UnityEngine.UI Selectable, Button, Slider and InputField (engine not available here).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable = true;

        /// <summary>interactable, and no enabled CanvasGroup above (or on) it turns interaction off.</summary>
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }

        /// <summary>
        /// This stub leaves the method empty, unlike Unity, which selects the object on a
        /// left-button press and updates its visual state.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // This stub clicks on any pointer button, unlike Unity's Button, which reacts only to
            // the left button.
            if (IsActive() && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        public float minValue = 0f;
        public float maxValue = 1f;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        /// <summary>Clamped to [minValue, maxValue]; a change invokes onValueChanged.</summary>
        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
