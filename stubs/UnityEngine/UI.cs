// Stand-in for the Unity engine's UI: Text, Image, RawImage, Button, Toggle, UnityEvent and GUILayout (nothing is drawn).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (var call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
        public Sprite sprite;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class ToggleGroup : Behaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    // Setting isOn tells its listeners of a change; turning one on turns the others of its group off.
    public class Toggle : Behaviour
    {
        bool _isOn;
        ToggleGroup _group;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public ToggleGroup group
        {
            get { return _group; }
            set { _group?.toggles.Remove(this); _group = value; _group?.toggles.Add(this); }
        }

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                if (value && _group != null)
                    foreach (var other in _group.toggles.ToArray())
                        if (other != this) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine
{
    public static class GUILayout
    {
        /// <summary>
        /// Unlike Unity, which draws the label during OnGUI, this stub only appends the text to
        /// Host.guiLabels.
        /// </summary>
        public static void Label(string text) { Host.guiLabels.Add(text); }
    }
}
