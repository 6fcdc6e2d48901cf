// Stand-in for the Unity engine (UnityEngine.UI Selectable, Button): keep whether they are interactable.
namespace UnityEngine.UI {
	public class Selectable : MonoBehaviour {
		public bool interactable = true;
	}

	public class Button : Selectable {
	}
}
