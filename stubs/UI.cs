// Stand-in for the Unity engine (Unity can't run here): the UI components and the event system that
// the game's scripts use.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public Action onClick;

        // A click that the host makes: answered only while the object is active and the button enabled.
        public bool Click()
        {
            if (!enabled || !gameObject.activeInHierarchy) return false;
            onClick();
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        // True while the touch is on a UI button.
        public bool IsPointerOverGameObject(int pointerId) => Input.pointerOverUI;
    }
}
