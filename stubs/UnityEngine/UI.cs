// Stands in for the Unity engine's UnityEngine.UI, with the members the game's scripts call. It is
// not the engine.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class InputField : Component
    {
        public string text = "";
    }
}
