// Stand-in for the Unity engine (UnityEngine.UI Graphic, MaskableGraphic, Text, Image; UnityEngine.TextAnchor): keep what is shown, draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine {
	public enum TextAnchor {
		UpperLeft, UpperCenter, UpperRight,
		MiddleLeft, MiddleCenter, MiddleRight,
		LowerLeft, LowerCenter, LowerRight
	}
}

namespace UnityEngine.UI {
	public abstract class Graphic : UIBehaviour {
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public abstract class MaskableGraphic : Graphic {
	}

	public class Text : MaskableGraphic {
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment = TextAnchor.UpperLeft;
	}

	public class Image : MaskableGraphic {
		public Sprite sprite;
		public float fillAmount = 1f;
	}
}
