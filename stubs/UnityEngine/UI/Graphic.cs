// Stand-in for the Unity engine (UnityEngine.UI Graphic, Text, Image; UnityEngine.TextAnchor): keep what is shown, draw nothing.
namespace UnityEngine {
	public enum TextAnchor {
		MiddleLeft, MiddleRight
	}
}

namespace UnityEngine.UI {
	public abstract class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
		public int fontSize;
		public TextAnchor alignment;
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1f;
	}
}
