// Stand-in for the Unity engine (UnityEngine.UI BaseMeshEffect, Shadow, Outline): the effects keep their settings; no mesh is built.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public abstract class BaseMeshEffect : UIBehaviour {
	}

	public class Shadow : BaseMeshEffect {
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance = new Vector2(1f, -1f);
	}

	public class Outline : Shadow {
	}
}
