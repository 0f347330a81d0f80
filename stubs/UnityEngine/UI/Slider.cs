// Stand-in for Unity's UnityEngine.UI.Slider (outside code, not rebuilt): value kept within its range (whole numbers if set); onValueChanged fires on a change.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private bool m_WholeNumbers;
        [SerializeField] private float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        protected Slider()
        {
        }

        public virtual float value
        {
            get { return m_WholeNumbers ? (float)Math.Round(m_Value) : m_Value; }
            set { Set(value, true); }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // A value loaded from a prefab is brought into range without notifying.
            Set(m_Value, false);
        }

        private void Set(float input, bool sendCallback)
        {
            float newValue = input;
            if (newValue < m_MinValue)
            {
                newValue = m_MinValue;
            }
            else if (newValue > m_MaxValue)
            {
                newValue = m_MaxValue;
            }
            if (m_WholeNumbers)
            {
                newValue = (float)Math.Round(newValue);
            }
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(newValue);
            }
        }
    }
}
