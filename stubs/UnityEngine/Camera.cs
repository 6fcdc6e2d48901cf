// Stand-in for the Unity engine (UnityEngine.Camera): keeps state; a screen point is the world point (x, y).
namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = Screen.height / 2f;

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}
}
