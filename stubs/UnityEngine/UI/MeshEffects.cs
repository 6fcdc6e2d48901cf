// Stand-in for the Unity engine (UnityEngine.UI.Outline): the effect keeps its settings; no mesh is built.
namespace UnityEngine.UI {
	public class Outline : MonoBehaviour {
		public Color effectColor;
		public Vector2 effectDistance;
	}
}
