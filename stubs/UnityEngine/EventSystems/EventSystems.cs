// Stand-in for the Unity engine (UnityEngine.EventSystems): pointer event data and the handler interfaces.
// Nothing raycasts: the start (or a test) builds a PointerEventData and calls the handler.
namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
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

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
}
