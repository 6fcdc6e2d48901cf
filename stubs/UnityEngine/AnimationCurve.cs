// Stand-in for the Unity engine (UnityEngine.AnimationCurve, Keyframe): keyframed curves evaluated by Hermite interpolation.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	[Serializable]
	public struct Keyframe {
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
	}

	[Serializable]
	public class AnimationCurve {
		readonly List<Keyframe> _keys = new List<Keyframe>();

		public Keyframe[] keys { get { return _keys.ToArray(); } }

		public int length { get { return _keys.Count; } }

		/// Clamped outside the keys; Hermite between two keys, stepped where a tangent is infinite.
		public float Evaluate(float time) {
			if (_keys.Count == 0) {
				return 0f;
			}
			if (time <= _keys[0].time) {
				return _keys[0].value;
			}
			Keyframe last = _keys[_keys.Count - 1];
			if (time >= last.time) {
				return last.value;
			}
			int i = 1;
			while (_keys[i].time < time) { ++i; }
			Keyframe k0 = _keys[i - 1], k1 = _keys[i];
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) {
				return k0.value;
			}
			float dt = k1.time - k0.time;
			float t = (time - k0.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			float m0 = k0.outTangent * dt, m1 = k1.inTangent * dt;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * m0
				+ (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * m1;
		}
	}
}
