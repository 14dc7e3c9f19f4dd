// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems; part of the
// engine, not rebuilt here): label and input field texts, and the click handler that the host calls.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
