// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): a Text or Image prints
// each change that a player would see as "objectName: text"; a Button holds the onClick that the
// example host's typed lines call.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string shown = "";

        public string text
        {
            get { return shown; }
            set
            {
                if (value != shown)
                    Console.WriteLine(name + ": " + value);
                shown = value;
            }
        }
    }

    public class Image : Component
    {
        Sprite shown;

        public Sprite sprite
        {
            get { return shown; }
            set
            {
                if (value != shown)
                    Console.WriteLine(name + ": " + value.name);
                shown = value;
            }
        }
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;
    }

    public class Slider : Component
    {
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        Action<T> calls;

        public void AddListener(Action<T> call)
        {
            calls += call;
        }

        public void Invoke(T arg)
        {
            if (calls != null)
                calls(arg);
        }
    }
}
