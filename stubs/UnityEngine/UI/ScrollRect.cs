// Stand-in for the Unity engine (UnityEngine.UI.ScrollRect): keeps the scroll position (0..1 per axis, y 1 = top); nothing moves.
namespace UnityEngine.UI {
	public class ScrollRect : MonoBehaviour {
		public Vector2 normalizedPosition;

		public float verticalNormalizedPosition { set { normalizedPosition.y = value; } }

		public void StopMovement() {
		}
	}
}
