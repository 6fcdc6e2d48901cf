// Stand-in for the Unity engine (UnityEngine.Random): one seeded generator, so runs repeat alike.
namespace UnityEngine {
	public static class Random {
		static System.Random rnd = new System.Random(12345);

		public static void InitState(int seed) {
			rnd = new System.Random(seed);
		}

		/// Max exclusive; returns min when max <= min.
		public static int Range(int min, int max) {
			return max > min ? rnd.Next(min, max) : min;
		}

		/// Max inclusive.
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		public static float value {
			get { return (float)(rnd.Next(0, 16777217) / 16777216.0); }
		}

		public static Vector2 insideUnitCircle {
			get {
				float angle = value * 2f * Mathf.PI;
				float radius = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
			}
		}
	}
}
