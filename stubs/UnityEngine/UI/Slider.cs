// Stand-in for Unity's UnityEngine.UI.Slider (outside code, not rebuilt): value kept within minValue..maxValue (whole numbers if set); onValueChanged fires on a change.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// A value the user picks in a range.
    /// </summary>
    public class Slider : Selectable
    {
        /// <summary>
        /// The event a change of value invokes with the new value.
        /// </summary>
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

        /// <summary>
        /// Changing the range re-clamps the value (and notifies if that changes it).
        /// </summary>
        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                if (m_MinValue != value)
                {
                    m_MinValue = value;
                    Set(m_Value, true);
                }
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                if (m_MaxValue != value)
                {
                    m_MaxValue = value;
                    Set(m_Value, true);
                }
            }
        }

        /// <summary>
        /// When true the value is rounded to a whole number.
        /// </summary>
        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set
            {
                if (m_WholeNumbers != value)
                {
                    m_WholeNumbers = value;
                    Set(m_Value, true);
                }
            }
        }

        /// <summary>
        /// The current value. Setting clamps it to the range and invokes onValueChanged if the
        /// stored value changes.
        /// </summary>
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
