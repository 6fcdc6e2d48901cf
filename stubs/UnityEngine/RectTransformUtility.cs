// Stand-in for the Unity engine (UnityEngine.RectTransformUtility): a screen point is the world point (x, y), whatever the camera.
namespace UnityEngine {
	public static class RectTransformUtility {
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
			return true;
		}
	}
}
