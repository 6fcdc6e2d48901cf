// Stand-in for the Unity engine (UnityEngine.UI.ScrollRect): keeps the scroll position (0..1 per axis, y 1 = top); nothing moves.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class ScrollRect : UIBehaviour {
		public Vector2 normalizedPosition = new Vector2(0f, 1f);

		public float verticalNormalizedPosition {
			get { return normalizedPosition.y; }
			set { normalizedPosition.y = value; }
		}

		public void StopMovement() {
		}
	}
}
