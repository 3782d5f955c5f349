/*
 * Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): the widgets hold what a
 * person would see (text, sprite or texture, slider value) and Button.onClick runs its listeners,
 * the persistent ones (bound in a prefab) first. Nothing is drawn; the player prints them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        [SerializeField] List<KeyValuePair<Object, string>> persistentCalls = new List<KeyValuePair<Object, string>>();

        internal void AddPersistentListener(Object target, string method)
        {
            persistentCalls.Add(new KeyValuePair<Object, string>(target, method));
        }

        protected void InvokePersistent()
        {
            foreach (KeyValuePair<Object, string> call in persistentCalls.ToList())
            {
                if (call.Key != null) Engine.FindMethod(call.Key.GetType(), call.Value).Invoke(call.Key, null);
            }
        }

        // A copy for a clone: persistent listeners follow the remapped targets; runtime ones
        // (AddListener) are not copied, as in Unity.
        internal UnityEventBase CloneInto(Func<Object, Object> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.persistentCalls = persistentCalls.Select(c => new KeyValuePair<Object, string>(remap(c.Key), c.Value)).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in calls.ToList()) call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : Behaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        Material ownMaterial;

        public Color color { get { return m_Color; } set { m_Color = value; } }
        public bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        // Each graphic has its own material here.
        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material { name = name }); }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = string.Empty;

        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class RawImage : Graphic
    {
        [SerializeField] Texture m_Texture;

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
    }

    public class Selectable : Behaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    // The value is kept within 0..maxValue, as Unity's slider keeps it within its range.
    public class Slider : Selectable
    {
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;

        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; } }
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, 0f, m_MaxValue); } }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}
