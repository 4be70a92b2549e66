// Stand-in for Unity's UI package (UnityEngine.UI Text and Image) and its event system's pointer
// interfaces (UnityEngine.EventSystems); the host delivers the pointer events of a pressed button.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData _eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData _eventData);
    }
}
