// Stand-in for the Unity engine (UnityEngine.UI Selectable, Button): keep whether they are interactable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Selectable : UIBehaviour {
		public bool interactable = true;
	}

	public class Button : Selectable {
	}
}
