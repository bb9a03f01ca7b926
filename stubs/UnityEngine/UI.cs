// Stand-in for the Unity engine (not Unity's code): the UI components, their events and the
// event system that delivers clicks to buttons.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> calls = new List<Action>();

        public void AddListener(Action call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (Action call in calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<Action<T0>> calls = new List<Action<T0>>();

        public void AddListener(Action<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Action<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float minValue;
        public float maxValue = 1;
        [SerializeField] private float m_Value;
        public readonly Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

        /// <summary>
        /// Kept between minValue and maxValue; a change is sent to onValueChanged.
        /// </summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped != m_Value)
                {
                    m_Value = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private GameObject clicked;

        /// <summary>
        /// A click on that object, delivered in this frame's Update to its button if the button is
        /// shown and enabled then.
        /// </summary>
        public void Click(GameObject target)
        {
            clicked = target;
        }

        private void Update()
        {
            Button button = clicked == null ? null : clicked.GetComponent<Button>();
            clicked = null;
            if (button != null && button.enabled && button.gameObject.activeInHierarchy)
            {
                button.onClick.Invoke();
            }
        }
    }
}
