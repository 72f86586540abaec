// Stand-in for UnityEngine.UI.Selectable, Button, Toggle, Slider and InputField (Unity engine's UI
// package): the state and events the game uses. There is no pointer input; a driver presses a
// Button with onClick.Invoke() and flips a Toggle with isOn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    /// <summary>Setting isOn to a new value raises onValueChanged with it, as in Unity.</summary>
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        [SerializeField]
        private bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>value is kept within 0..maxValue, as in Unity (minValue stays 0 here).</summary>
    public class Slider : Selectable
    {
        [SerializeField]
        private float m_MinValue = 0f;
        [SerializeField]
        private float m_MaxValue = 1f;
        [SerializeField]
        private float m_Value;

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                m_Value = Clamp(m_Value);
            }
        }

        public float value
        {
            get { return m_Value; }
            set { m_Value = Clamp(value); }
        }

        private float Clamp(float v)
        {
            return m_MinValue <= m_MaxValue ? System.Math.Clamp(v, m_MinValue, m_MaxValue) : System.Math.Clamp(v, m_MaxValue, m_MinValue);
        }
    }

    public class InputField : Selectable
    {
        [SerializeField]
        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
