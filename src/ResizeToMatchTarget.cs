/*
 * Copies a target RectTransform's height and/or width onto this object's RectTransform, in play
 * and edit mode. The last applied sizes are remembered, so a size is written only when the
 * target's value changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ResizeToMatchTarget : MonoBehaviour 
{
    public RectTransform targetTransform;
    public bool matchHeight;
    public bool matchWidth;

    RectTransform _rectT;
    /// <summary>
    /// The -1 start differs from any non-negative size, so the first Update always applies the
    /// target's size.
    /// </summary>
    float _height = -1;
    float _width = -1;

    void Update()
    {
        if (targetTransform == null)
        {
            return;
        }
        Rect r = targetTransform.rect;
        if (matchHeight)
        {
            float height = r.height;
            if (_height != height)
            {
                _height = height;
                rectT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
            }
        }

        if (matchWidth)
        {
            float width = r.width;
            if (_width != width)
            {
                _width = width;
                rectT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            }
        }
    }

    /// <summary>
    /// Looked up once and cached on first use.
    /// </summary>
    RectTransform rectT
    {
        get
        {
            if (_rectT == null)
            {
                _rectT = GetComponent<RectTransform>();
            }
            return _rectT;
        }
    }
}
