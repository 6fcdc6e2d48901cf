/*
 * Sizes this RectTransform's height and/or width as a fraction of either the screen, in canvas
 * units, or a target RectTransform. Each result is clamped by a minimum and by a maximum that
 * applies only when positive. The work is redone every Update, including in edit mode, and the
 * size is written even when it has not changed.
 */
using UnityEngine;

/// <summary>
/// Update also runs in the editor, so the sizing is visible while editing.
/// </summary>
[ExecuteInEditMode]
public class RelativeContentResizer : MonoBehaviour 
{
    /// <summary>
    ///  Which element types does this RelativeContentResizer scale off of?
    /// </summary>
    public enum TargetTypes
    {
        Screen,
        RectTransform
    }

    public void Update()
    {
        if (ResizeHeight)
        {
            
            // The percent is a plain multiplier, so 0.5 means half. For example, a 1920-pixel
            // screen at scale factor 2 is 960 units, giving 480; a MinHeight of 500 then raises it
            // to 500.
            float targetHeight = targetContainersHeight * TargetHeightPercent;
            if (targetHeight < MinHeight)
            {
                targetHeight = MinHeight;
            }
            // The minimum is applied before the maximum, so if both are set and the minimum is
            // larger, the maximum wins.
            if (MaxHeight > 0 && targetHeight > MaxHeight)
            {
                targetHeight = MaxHeight;
            }
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, targetHeight);
        }

        if (ResizeWidth)
        {
            
            float targetWidth = targetContainerWidth * TargetWidthPercent;
            if (targetWidth < MinWidth)
            {
                targetWidth = MinWidth;
            }
            if (MaxWidth > 0 && targetWidth > MaxWidth)
            {
                targetWidth = MaxWidth;
            }
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, targetWidth);
        }
    }

    public TargetTypes TargetType = TargetTypes.Screen;
    public RectTransform RectTransformTarget;

    public bool ResizeHeight = false;
    public float TargetHeightPercent = 0;
    public float MinHeight = 0;
    public float MaxHeight = 0;

    public bool ResizeWidth = false;
    public float TargetWidthPercent = 0;
    public float MinWidth = 0;
    public float MaxWidth = 0;

    private Canvas canvas
    {
        get
        {
            return TaggedObjects.UICanvas;
        }
    }

    private float targetContainersHeight
    {
        get
        {
            float targetContainerHeight = 0;
            switch (TargetType)                    
            {
                case TargetTypes.RectTransform:
                    if (RectTransformTarget != null)
                    {
                        targetContainerHeight = RectTransformTarget.rect.height;
                    }
                    else
                    {
                        Debug.LogError("RectTransformTarget is not set for RelativeContentResizer on " + gameObject.name);
                        // A missing target logs every frame and yields 0, so the result falls to
                        // the minimum.
                        targetContainerHeight = 0;
                    }
                    break;
                
                case TargetTypes.Screen:
                default:
                    targetContainerHeight = Screen.height;
                    // Dividing by the canvas scale factor turns screen pixels into canvas units.
                    targetContainerHeight *= (1 / canvas.scaleFactor);
                    break;
            }
            return targetContainerHeight;
        }
    }

    private float targetContainerWidth
    {
        get
        {
            float targetContainerWidth = 0;
            switch (TargetType)
            {
                case TargetTypes.RectTransform:
                    if (RectTransformTarget != null)
                    {
                        targetContainerWidth = RectTransformTarget.rect.width;
                    }
                    else
                    {
                        Debug.LogError("RectTransformTarget is not set for RelativeContentResizer on " + gameObject.name);
                        targetContainerWidth = 0;
                    }
                    break;
                
                case TargetTypes.Screen:
                default:
                    targetContainerWidth = Screen.width;
                    targetContainerWidth *= (1 / canvas.scaleFactor);
                    break;
            }
            return targetContainerWidth;
        }
    }

    public RectTransform rectTransform
    {
        get
        {
            // GetComponent runs on each access; nothing is cached.
            return GetComponent<RectTransform>();
        }
    }
}
