// Stand-in for the Unity engine (UnityEngine.Mathf): float math helpers, computed for real.
using System;

namespace UnityEngine {
	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

		public static float Max(params float[] values) {
			float m = values.Length > 0 ? values[0] : 0f;
			foreach (float v in values) { if (v > m) m = v; }
			return m;
		}

		public static float Clamp(float value, float min, float max) {
			return value < min ? min : (value > max ? max : value);
		}

		public static float Clamp01(float value) {
			return Clamp(value, 0f, 1f);
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp01(t);
		}

		public static float LerpUnclamped(float a, float b, float t) {
			return a + (b - a) * t;
		}

		public static float Repeat(float t, float length) {
			return Clamp(t - Floor(t / length) * length, 0f, length);
		}

		public static float DeltaAngle(float current, float target) {
			float d = Repeat(target - current, 360f);
			return d > 180f ? d - 360f : d;
		}

		public static float LerpAngle(float a, float b, float t) {
			return a + DeltaAngle(a, b) * Clamp01(t);
		}

		public static float MoveTowards(float current, float target, float maxDelta) {
			if (Abs(target - current) <= maxDelta) {
				return target;
			}
			return current + Sign(target - current) * maxDelta;
		}

		static int[] perm;

		/// Deterministic 2D gradient noise in about 0..1, 0.5 at integer points.
		public static float PerlinNoise(float x, float y) {
			if (perm == null) {
				var p = new int[512];
				var rnd = new System.Random(1);
				for (int i = 0; i < 256; ++i) { p[i] = i; }
				for (int i = 255; i > 0; --i) {
					int j = rnd.Next(i + 1);
					int t = p[i]; p[i] = p[j]; p[j] = t;
				}
				for (int i = 0; i < 256; ++i) { p[i + 256] = p[i]; }
				perm = p;
			}
			int xi = FloorToInt(x) & 255, yi = FloorToInt(y) & 255;
			float xf = x - Floor(x), yf = y - Floor(y);
			float u = Fade(xf), v = Fade(yf);
			int aa = perm[perm[xi] + yi], ab = perm[perm[xi] + yi + 1];
			int ba = perm[perm[xi + 1] + yi], bb = perm[perm[xi + 1] + yi + 1];
			float n = LerpUnclamped(
				LerpUnclamped(Grad(aa, xf, yf), Grad(ba, xf - 1f, yf), u),
				LerpUnclamped(Grad(ab, xf, yf - 1f), Grad(bb, xf - 1f, yf - 1f), u), v);
			// The clamp keeps every result inside 0..1, while Unity's PerlinNoise can return
			// values slightly below 0 or above 1.
			return Clamp01(0.5f + n * 0.5f);
		}

		static float Fade(float t) {
			return t * t * t * (t * (t * 6f - 15f) + 10f);
		}

		static float Grad(int hash, float x, float y) {
			switch (hash & 7) {
				case 0: return x + y;
				case 1: return -x + y;
				case 2: return x - y;
				case 3: return -x - y;
				case 4: return x;
				case 5: return -x;
				case 6: return y;
				default: return -y;
			}
		}
	}
}
