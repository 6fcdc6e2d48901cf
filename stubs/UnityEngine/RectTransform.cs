// Stand-in for the Unity engine (UnityEngine.RectTransform): every object's transform here; anchors sit at the parent's pivot, so anchoredPosition is the local x/y.
namespace UnityEngine {
	public sealed class RectTransform : Transform {
		public enum Axis { Horizontal, Vertical }

		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition {
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

		public void SetSizeWithCurrentAnchors(Axis axis, float size) {
			if (axis == Axis.Horizontal)
				sizeDelta = new Vector2(size, sizeDelta.y);
			else
				sizeDelta = new Vector2(sizeDelta.x, size);
		}

		internal override void CopyFrom(Transform other) {
			base.CopyFrom(other);
			sizeDelta = ((RectTransform)other).sizeDelta;
			pivot = ((RectTransform)other).pivot;
		}
	}
}
