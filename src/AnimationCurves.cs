/*
 * Holds shared animation curves, loading the Data/AnimationCurves prefab reference lazily on first
 * Instance access.
 */
using UnityEngine;

public class AnimationCurves : MonoBehaviour {
	public AnimationCurve ShineOverlayCurve;

	private static AnimationCurves _instance = null;
	public static AnimationCurves Instance{
		get{
			if(_instance == null) {
				_instance = PrefabReference.GetReference<AnimationCurves>("Data/AnimationCurves");
			}
			return _instance;
		}
	}
}
