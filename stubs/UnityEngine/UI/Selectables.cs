// Stand-in for UnityEngine.UI's controls: Button, Toggle (and ToggleGroup), Slider, Dropdown, InputField and
// ScrollRect. Value events fire only when the value really changes.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        ToggleGroup inGroup;
        /// <summary>In a group, switching this on switches the group's others off, and switching it off leaves it on.</summary>
        public ToggleGroup group { get { return inGroup; } set { inGroup = value; value.toggles.Add(this); } }
        bool on;
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value || (!value && inGroup != null)) return;
                on = value;
                if (on && inGroup != null)
                    foreach (var other in inGroup.toggles) if (other != this && other.on) { other.on = false; other.onValueChanged.Invoke(false); }
                onValueChanged.Invoke(on);
            }
        }
    }

    /// <summary>Of a group's toggles one is on (switching off is not allowed, as Unity's default).</summary>
    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        float current;
        public float value
        {
            get { return current; }
            set
            {
                value = Mathf.Clamp(value, Math.Min(minValue, maxValue), Math.Max(minValue, maxValue));
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public class OptionData { public string text { get; set; } }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();
        int current;
        public int value
        {
            get { return current; }
            set
            {
                value = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        [Obsolete("onValueChange has been renamed to onValueChanged")]
        public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }
        public ContentType contentType { get; set; }
        Graphic placeholderText;
        /// <summary>The hint shown while the field is empty: a child Text, as in Unity's InputField.</summary>
        public Graphic placeholder
        {
            get
            {
                // Unity returns the Graphic assigned to the field, which can be null, while here a
                // Text on a child named Placeholder is made on first read.
                if (placeholderText == null) placeholderText = transform.Find("Placeholder").gameObject.AddComponent<Text>();
                return placeholderText;
            }
        }
        string current = "";
        public string text
        {
            get { return current; }
            set
            {
                value = value ?? "";
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
        /// <summary>
        /// Empty here, while Unity rebuilds the label.
        /// </summary>
        public void ForceLabelUpdate() { }
        /// <summary>What the user's typing does: the text changes, then editing ends.</summary>
        public void Type(string value)
        {
            text = value;
            onEndEdit.Invoke(current);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// Kept apart from normalizedPosition, whose y is this same value in Unity.
        /// </summary>
        public float verticalNormalizedPosition { get; set; } = 1;
        public Vector2 normalizedPosition { get; set; }
    }
}
