// Stand-in for the Unity engine (UnityEngine.EventSystems): UIBehaviour, pointer event data and the handler interfaces.
// Nothing raycasts: the start (or a test) builds a PointerEventData and calls the handler.
namespace UnityEngine.EventSystems {
	public abstract class UIBehaviour : MonoBehaviour {
	}

	public class EventSystem : UIBehaviour {
		public static EventSystem current;
	}

	public class BaseEventData {
		public BaseEventData(EventSystem eventSystem) {
		}
	}

	public class PointerEventData : BaseEventData {
		public Vector2 position;
		public Vector2 pressPosition;
		public Camera pressEventCamera;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) {
		}
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
}
