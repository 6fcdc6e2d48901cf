// Stand-in for the Unity engine (UnityEngine.Renderer, SpriteRenderer): keep state, draw nothing.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}
}
