using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs in the editor too, so offsets can be tuned against the label in the scene.
/// </summary>
[ExecuteInEditMode]
public class CashBalanceDigitsBasedOffset : MonoBehaviour {
	public Text cashBalanceLabel;
	public List<float> xOffsetsPerDigit;
	RectTransform rectT;
	void Awake() {
		rectT = GetComponent<RectTransform>();
	}
	void Update() {
		Vector2 ap = rectT.anchoredPosition;
		//using monospace digits so all necessary to know is how many digits there are visibale.
		int visibleDigits = Mathf.Max(1, cashBalanceLabel.text.Replace(".",string.Empty).Length);
		
		// Digit count ignores the decimal point and is at least 1. Counts past the list use its
		// last entry, so 5 digits with 3 offsets uses index 2. The list must not be empty.
		int lookupIndex = Mathf.Min(xOffsetsPerDigit.Count-1, visibleDigits-1);
		ap.x = xOffsetsPerDigit[lookupIndex];
		rectT.anchoredPosition = ap;
	}
	
}
