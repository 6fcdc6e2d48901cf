// Stand-in for the Unity engine (UnityEngine.Canvas, CanvasGroup): keep state, draw nothing.
namespace UnityEngine {
	public class Canvas : Behaviour {
		public Camera worldCamera;
		public float scaleFactor = 1f;
	}

	public class CanvasGroup : Behaviour {
		public float alpha = 1f;
		public bool blocksRaycasts;
	}
}
