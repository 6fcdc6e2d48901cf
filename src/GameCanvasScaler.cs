/*
 * Copies canvas scaling settings from the nearest SceneRoot ancestor onto this object's
 * CanvasScaler and points the Canvas at the tagged UI camera, once in Start, in edit mode as well
 * as play mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(CanvasScaler))]
public class GameCanvasScaler : MonoBehaviour {

	void Start() {
		Refresh();
	}

	void Refresh() {
		SceneRoot root = GetComponentInParent<SceneRoot>();
		Canvas canvas = GetComponent<Canvas>();
		CanvasScaler scaler = GetComponent<CanvasScaler>();

		canvas.worldCamera = TaggedObjects.UICamera;

		scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
		scaler.referenceResolution = root.canvasScalerResolution;
		scaler.referencePixelsPerUnit = root.canvasScalerPixelsPerUnit;
		scaler.matchWidthOrHeight = root.canvasScalerWidthOrHeight;
	}
}
