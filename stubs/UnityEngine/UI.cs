// Stand-in for the Unity engine (UnityEngine.UI): the uGUI widgets the game's debug panel and timer use (Text, Toggle, InputField).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class Toggle : MonoBehaviour
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        public ToggleEvent onValueChanged = new ToggleEvent();
        /// <summary>Setting a new value raises onValueChanged.</summary>
        public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
    }

    public class InputField : MonoBehaviour
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        string value = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        /// <summary>Setting a new value raises onValueChanged (onEndEdit is raised by EndEdit).</summary>
        public string text { get { return value; } set { string v = value ?? ""; if (v == this.value) return; this.value = v; onValueChanged.Invoke(v); } }
        /// <summary>Stand-in only: the player finished editing (Enter or leaving the field): raises onEndEdit with the text.</summary>
        public void EndEdit() { onEndEdit.Invoke(value); }
    }
}
