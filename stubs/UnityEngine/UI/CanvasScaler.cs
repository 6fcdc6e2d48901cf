// Stand-in for the Unity engine (UnityEngine.UI.CanvasScaler): keeps the scaling settings; the canvas scale stays 1.
namespace UnityEngine.UI {
	public class CanvasScaler : MonoBehaviour {
		public enum ScreenMatchMode {
			MatchWidthOrHeight
		}

		public ScreenMatchMode screenMatchMode;
		public Vector2 referenceResolution;
		public float referencePixelsPerUnit;
		public float matchWidthOrHeight;
	}
}
