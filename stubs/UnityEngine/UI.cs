// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: the widgets keep
// their state; a Button's onClick runs the listeners a scene wires to it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Remapped(Func<Delegate, Delegate> map);
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }

        internal override UnityEventBase Remapped(Func<Delegate, Delegate> map)
        {
            var copy = new UnityEvent();
            foreach (UnityAction call in listeners) copy.listeners.Add((UnityAction)map(call));
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// Stored unclamped, while Unity's Image clamps fillAmount to 0..1.
        /// </summary>
        public float fillAmount = 1;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public float maxValue = 1;
        float current;
        /// <summary>
        /// Clamps to 0 through maxValue with no minValue and fires no onValueChanged, unlike
        /// Unity's Slider.
        /// </summary>
        public float value { get { return current; } set { current = Mathf.Clamp(value, 0, maxValue); } }
    }
}
