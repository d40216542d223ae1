// A plain stand-in for the Unity engine, not Unity itself: events, UI controls and canvas groups,
// written from what the game's scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Unlike Unity's UnityEvent, this stub keeps only runtime listeners and has no persistent,
    /// editor-set calls.
    /// </summary>
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Component
    {
        float value = 1f;
        public bool blocksRaycasts = true;

        public float alpha
        {
            get => value;
            set => this.value = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Sprite : Object
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Sprite sprite;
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
        public float minValue, maxValue = 1f;
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        // Kept within minValue..maxValue; a change fires onValueChanged.
        public float value
        {
            get => current;
            set
            {
                float next = Math.Clamp(value, minValue, maxValue);
                // Unity's Slider can also round to whole numbers through wholeNumbers; this stub
                // has no such option.
                if (next != current)
                {
                    current = next;
                    onValueChanged.Invoke(current);
                }
            }
        }
    }

    public class Dropdown : Selectable
    {
        public List<OptionData> options = new List<OptionData>();
        int current;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        // Kept within the options; a change fires onValueChanged.
        public int value
        {
            get => current;
            set
            {
                int next = Math.Clamp(value, 0, Math.Max(options.Count - 1, 0));
                // Unity's Dropdown also refreshes its caption text on a change; this stub shows no
                // caption.
                if (next != current)
                {
                    current = next;
                    onValueChanged.Invoke(current);
                }
            }
        }

        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }
    }
}
