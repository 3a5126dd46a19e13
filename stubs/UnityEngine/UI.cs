// Stand-in for the Unity engine, written for the scripts in src/: the UI, its events and the event
// system. There is no UI raycaster: the program presses buttons by name.
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            if (calls != null)
            {
                calls();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
        public Image image = new Image();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
        public static EventSystem current
        {
            get { return Engine.Find<EventSystem>(); }
        }

        /// <summary>
        /// Buttons are pressed by name, never under the pointer.
        /// </summary>
        public bool IsPointerOverGameObject()
        {
            return false;
        }
    }
}
