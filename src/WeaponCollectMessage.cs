/*
 * Floating power message that drifts from a start offset to an end offset and fades over fadeTime
 * seconds, then destroys itself. Show instantiates the prefab, writes "+ " and the power with a
 * letter suffix into the label, and can place it at a world position under the fading-text root.
 * OnEnable records the start time and the first child's local position, then draws the first
 * frame. Update turns the elapsed time into a fraction that drives both the alpha curve and the
 * movement curve.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponCollectMessage : MonoBehaviour {
  public Image icon;
  public Text label;
  public AnimationCurve moveSpeedCurve;
  public AnimationCurve fadeSpeedCurve;

  #region Animation

  public float fadeTime = 2.0f;

  #region Text

  public Vector3 startOffset = new Vector3(0,0,0);
  public Vector3 endOffset = new Vector3(0,200,0);

  public Color color = Color.white;
  Color _colorValue = new Color();
  Color _colorValueIcon = Color.white;

  #endregion

  #endregion

  #region Impl

  #region Components

  #region Transform

  public RectTransform offsetRectT;

  #endregion
  #endregion

  #region Impl

  #region Text

  #region Animation

  Vector3 _startPosition;

  #endregion

  #endregion

  #region Lifecycle

  void OnEnable() {
    _startTime = Time.time; 
    // Replaces any inspector value with the first child's RectTransform, so the prefab needs a
    // child at index 0 holding the moving content.
    offsetRectT = transform.GetChild(0).GetComponent<RectTransform>();

    _startPosition = offsetRectT.localPosition;

    Refresh();
  }

  #endregion

  #region Animation

  float _startTime;
  float _elapsedPercent = 0;

  public void Refresh() {
    UpdateColor();
    UpdatePosition();
  }

  #region Properties

  #region Values

  float elapsedTime {
    get { return Time.time - _startTime; }
  }

  #endregion

  #endregion

  #endregion

  #region Lifecycle

  void Update() {
    // With fadeTime 2 and 1.5 s elapsed the fraction is 0.75. Past 2 s it exceeds 1 and the object
    // is destroyed instead of drawn.
    _elapsedPercent = elapsedTime / fadeTime;
    if (_elapsedPercent > 1) {
      Finished();
    } else {
      UpdateColor();
      UpdatePosition();
    }
  }

  #endregion

  #region Properties
  public string text {
    set {
      if (label != null) { label.text = value; }
    }
  }

  #endregion

  #region Actions

  /// <summary>
  /// PivotLeft right-aligns the label text and PivotRight left-aligns it.
  /// </summary>
  public void PivotLeft() {
    if (label != null) { label.alignment = TextAnchor.MiddleRight; }
  }

  public void PivotRight() {
    if (label != null) { label.alignment = TextAnchor.MiddleLeft; }
  }

  #endregion

  #region Animation
  void Finished() {
    Destroy(gameObject);
  }

  void UpdateColor() {
    // The icon update sits inside the label null check, so with no label neither color changes.
    if (label != null) {
      // Alpha comes from the fade curve. The label keeps the configured color's RGB, while the
      // icon keeps the white RGB it starts with.
      float alpha = fadeSpeedCurve.Evaluate(_elapsedPercent);

      _colorValue.r = color.r;
      _colorValue.g = color.g;
      _colorValue.b = color.b;
      _colorValue.a = alpha;

      if (label.color != _colorValue) {
        label.color = _colorValue;
      }

      _colorValueIcon.a = alpha;
      if (icon.color != _colorValue) {
        icon.color = _colorValueIcon;
      }
    }
  }

  void UpdatePosition() {
    float moveT = moveSpeedCurve.Evaluate(_elapsedPercent);
    // The offset is added to the recorded start: with startOffset zero and endOffset (0,200,0), a
    // curve value of 0.5 puts the content 100 above its start.
    offsetRectT.localPosition = _startPosition + Vector3.Lerp(startOffset, endOffset, moveT);
  }
  #endregion

  #endregion

  #endregion

  #region Statics

  public static WeaponCollectMessage Show(double power, Vector3 position) {
    // The position is set after parenting, so the message lands at this world position under the
    // fading-text root.
    WeaponCollectMessage popup = Show(power, TaggedObjects.FadingTextRoot);
    popup.transform.position = position;
    return popup;
  }

  public static WeaponCollectMessage Show(double power, Transform parentTransform) {
    WeaponCollectMessage messagePrefab = PrefabReference.GetReference<WeaponCollectMessage>("UI/WeaponCollectMessage");
    WeaponCollectMessage popup = PrefabHelper.AddChild<WeaponCollectMessage>(messagePrefab, parentTransform);
    popup.label.text = "+ "+ NumberFormat.LetterSuffix(power, 2);

    return popup;
  }

  #endregion
}
