// Stands in for UnityEngine.EventSystems: UIBehaviour, the pointer handler interfaces and PointerEventData.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    // Unity's constructor takes the EventSystem; there is none here.
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
}
