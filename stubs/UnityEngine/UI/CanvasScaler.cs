// Stand-in for the Unity engine (UnityEngine.UI.CanvasScaler): keeps the scaling settings; the canvas scale stays 1.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class CanvasScaler : UIBehaviour {
		public enum ScreenMatchMode {
			MatchWidthOrHeight = 0,
			Expand = 1,
			Shrink = 2
		}

		public ScreenMatchMode screenMatchMode;
		public Vector2 referenceResolution = new Vector2(800f, 600f);
		public float referencePixelsPerUnit = 100f;
		public float matchWidthOrHeight;
	}
}
