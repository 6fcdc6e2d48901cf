using UnityEngine;

//Wouldn't be needed if UI_CANVAS layer could be changed on the Canvas camera. View->Anchors
//is the definition of poor design: So valuable in 99% of use-cases, but so flakey in the one
//use-case we need. Some items ignore the world camera and positioning and write to the near clip plane
//http://forum.unity3d.com/threads/canvas-with-world-space-ignores-camera-position.333779/
//http://forum.unity3d.com/threads/issue-with-canvas-order-and-2d-transformation.391344/
//http://forum.unity3d.com/threads/anchors-not-anchoring-in-2d-unit-canvas.384282/#post-2501025
public class SceneRoot : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts can read the anchor from Start onward. The last SceneRoot to
	/// wake is the one kept.
	/// </summary>
	public static SceneRoot Instance;

	public Transform centerAnchor;
	public float topAreaHeightPct;
	public float bottomAreaHeightPct;
	
	public Vector2 canvasScalerResolution;
	public float canvasScalerPixelsPerUnit;
	/// <summary>
	/// Limits the inspector value to the 0 to 1 range.
	/// </summary>
	[Range(0f,1f)]
	public float canvasScalerWidthOrHeight;
	void Awake()
	{
		Instance = this;
	}
}
