using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks an Image as grayed out: its colour is swapped for its gray value, and RemoveFrom puts the
/// original colour back.
/// </summary>
public class Grayscale : MonoBehaviour {
	Color originalColor;

	public static void AddTo(Image image) {
		if (image.GetComponent<Grayscale>() != null) {
			return;
		}
		var grayscale = image.gameObject.AddComponent<Grayscale>();
		Color c = image.color;
		grayscale.originalColor = c;
		float gray = 0.299f * c.r + 0.587f * c.g + 0.114f * c.b;
		image.color = new Color(gray, gray, gray, c.a);
	}

	public static void RemoveFrom(Image image) {
		var grayscale = image.GetComponent<Grayscale>();
		if (grayscale == null) {
			return;
		}
		image.color = grayscale.originalColor;
		DestroyImmediate(grayscale);
	}
}
