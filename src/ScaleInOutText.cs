/*
 * Pooled floating text. Show takes an instance from ScaleInOutTextPool, sets its text, color, font
 * size, parent and position, and restarts its timer. Each Update moves the label from startOffset
 * to endOffset along moveSpeedCurve and scales it by scaleCurve. The instance is released back to
 * the pool once fadeTime has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleInOutText : MonoBehaviour 
{
    public Text label;
    public AnimationCurve moveSpeedCurve;
    public AnimationCurve scaleCurve;
    public float fadeTime = 2;
    public Vector3 startOffset = new Vector3(0, 0, 0);  
    public Vector3 endOffset = new Vector3(0, 200, 0);

    public Color color = Color.white;
    public Vector3 labelScale = new Vector3(1.0f, 1.0f, 1.0f);
    public int defaultFontSize = 35;
    private Vector3 scale = Vector3.one;

    float _startTime;
    RectTransform labelRectTransform;
    
    void OnEnable()
    {
        _startTime = Time.time;
        labelRectTransform = label.GetComponent<RectTransform>();
        Refresh();
    }

    public void Refresh()
    {
        UpdateColor();
        // UpdateSize runs after UpdateColor, so labelScale overrides the curve scale until the
        // next Update, which does not call UpdateSize.
        UpdateSize();
        UpdatePosition();
    }

    float elapsedTime
    {
        get { return Time.time - _startTime; }
    }

    float _elapsedPercent
    {
        // For example, with fadeTime 2, one second elapsed gives 0.5. With fadeTime zero or below
        // the percent stays 0, so the curves hold their start values and Update never releases the
        // text.
        get { return fadeTime > 0 ? elapsedTime/ fadeTime : 0; }
    }

    void Update()
    {
        // Are we complete?
        if (_elapsedPercent > 1)
        {
            Finished();
            return;
        }

        UpdateColor();
        UpdatePosition();
    }

    public string text
    {
        set
        {
            if (label != null)
            {
                label.text = value;
            }
        }
    }

    public void PivotLeft()
    {
        if (label != null)
        {
            label.alignment = TextAnchor.MiddleLeft;
        }
    }
    
    public void PivotRight()
    {
        if (label != null)
        {
            label.alignment = TextAnchor.MiddleRight;
        }
    }

    private void Finished()
    {
        ScaleInOutTextPool.Instance.Release(this);
    }

    private void UpdateColor()
    {
        if (label != null)
        {
            // Besides the color, this sets the uniform scale from scaleCurve at the current
            // progress.
            scale.x = scale.y = scale.z = scaleCurve.Evaluate(_elapsedPercent);
            label.transform.localScale = scale;
            label.color = color;
        }
    }

    private void UpdateSize()
    {
        if (label != null)
        {
            label.transform.localScale = labelScale;
        }
    }

    private void UpdatePosition()
    {
        float percent = moveSpeedCurve.Evaluate(_elapsedPercent);
        // The curve value picks the point between the two offsets; 0 is startOffset and 1 is
        // endOffset.
        labelRectTransform.anchoredPosition = Vector2.Lerp(startOffset, endOffset, percent);
    }

    public static ScaleInOutText Show(string message, Transform parentTransform, Vector3 worldPosition = new Vector3(), Color? color = null) 
    {
        if (color == null)
        {
            // A null color falls back to the error color, since a Color default cannot be written
            // in the parameter list.
            color = UIColors.Instance.ErrorMessageColor;
        }

        ScaleInOutText item = ScaleInOutTextPool.Instance.GetText();
        item.text = message;
        // The timer is restarted here as well as in OnEnable, so a reused instance starts its
        // animation from the moment of Show.
        item._startTime = Time.time;
        item.GetComponent<RectTransform>().position = worldPosition;
        // Passing true keeps the world position just set while changing parent.
        item.GetComponent<RectTransform>().SetParent(parentTransform, true);
        // labelRectTransform is set in OnEnable, so this relies on the pooled instance having been
        // enabled.
        item.labelRectTransform.anchoredPosition = item.startOffset;
        item.color = color.Value;
        item.label.fontSize = item.defaultFontSize;
        item.Refresh();
        return item;
    }
}
