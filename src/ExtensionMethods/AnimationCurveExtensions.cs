/*
 * Returns the time of an AnimationCurve's last key, or 0 when the curve has no keys.
 */
using UnityEngine;

namespace ExtensionMethods {
  public static class AnimationCurveExtensions {

    public static float TimeAtLastFrame(this AnimationCurve curve) {
      if (curve.length <= 0) { return 0; }
      return curve.keys[curve.length-1].time;
    }
  }
}
