// Stand-in for the Unity engine's UI and event system: each element holds its value; nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>
    /// Elements only store values; pointer hover reads a static field instead of raycasting.
    /// </summary>
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        internal static GameObject PointerOver;

        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject()
        {
            return PointerOver;
        }
    }
}
