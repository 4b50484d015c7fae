// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): the widgets hold their
// values; the start clicks buttons and pointer-clickable objects by name.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Component
    {
    }

    public class Slider : Component
    {
        public float maxValue = 1f;
        float current;

        /// <summary>
        /// Clamps to 0..maxValue; Unity's Slider clamps to its own minValue rather than a fixed 0.
        /// </summary>
        public float value { get { return current; } set { current = Mathf.Clamp(value, 0, maxValue); } }
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();

        internal override Component Clone()
        {
            Button copy = (Button)base.Clone();
            copy.onClick = new UnityEvent();
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
