// Stand-in for the Unity engine (UnityEngine.Rect): an axis-aligned rectangle that computes for real.
using System;

namespace UnityEngine {
	[Serializable]
	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) {
			return point.x >= Math.Min(x, x + width) && point.x < Math.Max(x, x + width) && point.y >= Math.Min(y, y + height) && point.y < Math.Max(y, y + height);
		}
	}
}
