// Stand-in for the engine's UI: the widgets the game's scripts use.
using System.Collections.Generic;

namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}

public class Button : Component
{
    public UnityEvent onClick = new UnityEvent();
}

public class Slider : Component
{
    private float v;
    public UnityEvent<float> onValueChanged = new UnityEvent<float>();

    public float value
    {
        get => v;
        set
        {
            if (v != value)
            {
                v = value;
                onValueChanged.Invoke(v);
            }
        }
    }
}

public class Toggle : Component
{
    private bool on;
    // The toggles of one group: switching one on switches the others off first
    public List<Toggle> group;
    public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

    public bool isOn
    {
        get => on;
        set
        {
            if (on == value)
            {
                return;
            }
            on = value;
            foreach (Toggle t in group ?? new List<Toggle>())
            {
                if (on && t != this)
                {
                    t.isOn = false;
                }
            }
            onValueChanged.Invoke(on);
        }
    }
}
