// Stand-in for the Unity engine's UI (Unity can't be had here and is not rebuilt): sliders, toggles
// and buttons with their events, with only the members that the scripts in src/ and the host use.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        event Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        event Action<T0> calls;
        public void AddListener(Action<T0> call) => calls += call;
        public void Invoke(T0 arg) => calls?.Invoke(arg);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Slider : MonoBehaviour
    {
        public float maxValue = 1;
        float current;
        public float value { get => current; set => current = Math.Clamp(value, 0, maxValue); }
    }

    public class Toggle : MonoBehaviour
    {
        public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool on;
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public readonly UnityEvent onClick = new UnityEvent();

        /// <summary>A click from the host: fires onClick only when interactable.</summary>
        public void OnPointerClick()
        {
            if (interactable) onClick.Invoke();
        }
    }
}
