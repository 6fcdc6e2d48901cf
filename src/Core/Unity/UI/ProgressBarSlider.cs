using UnityEngine;
using UnityEngine.UI;

namespace Core.Unity.UI {
	/// <summary>
	/// A bar filled to value (0..1).
	/// </summary>
	public class ProgressBarSlider : MonoBehaviour {
		public Image fillImage;

		float _value;

		public float value {
			get { return _value; }
			set {
				_value = Mathf.Clamp01(value);
				fillImage.fillAmount = _value;
			}
		}
	}
}
