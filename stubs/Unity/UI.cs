// Stand-in for Unity's UI and event system (not Unity's code): the components hold what they show;
// the start's commands press, drop, type and set them as a user would.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        private float fill = 1;

        /// <summary>Kept within 0 to 1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = System.Math.Clamp(value, 0, 1); }
        }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        /// <summary>The method that the scene wires to the button, as "Type.Method".</summary>
        public string onClick;
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
