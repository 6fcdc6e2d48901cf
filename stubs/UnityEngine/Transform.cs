// Stand-in for the Unity engine (UnityEngine.Transform): the hierarchy; a world position is the parents' offsets added up.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Vector3 position {
			// Unlike Unity, parent rotation and scale are ignored: the world position is the
			// parent's position plus the local offset.
			get { return parentTransform == null ? localPos : parentTransform.position + localPos; }
			set { localPos = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set {
				if (parentTransform == null) {
					localRot = value;
				} else {
					var p = parentTransform.rotation;
					localRot = new Quaternion(-p.x, -p.y, -p.z, p.w) * value;
				}
			}
		}

		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }

		/// <summary>
		/// Unlike Unity, these points only shift by the position; rotation and scale are not
		/// applied.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point) { return position + point; }

		public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }

		public Transform parent { get { return parentTransform; } }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays) {
			if (!parent)
				parent = null;
			if (parent == parentTransform)
				return;
			var worldPos = position;
			var worldRot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = parent;
			if (parent != null)
				parent.children.Add(this);
			// Unity also keeps the world scale; this stub keeps only position and rotation.
			if (worldPositionStays) {
				position = worldPos;
				rotation = worldRot;
			}
			if (wasActive != gameObject.activeInHierarchy)
				Engine.RefreshTree(gameObject);
		}

		internal void Detach() {
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = null;
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Unity gives root objects their index among the scene's roots; here a root is always 0
		/// and cannot be reordered.
		/// </summary>
		public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }

		public void SetSiblingIndex(int index) {
			if (parentTransform == null)
				return;
			var list = parentTransform.children;
			list.Remove(this);
			list.Insert(System.Math.Clamp(index, 0, list.Count), this);
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public Transform Find(string n) {
			var t = this;
			foreach (var part in n.Split('/')) {
				Transform next = null;
				foreach (var child in t.children)
					if (child.name == part) {
						next = child;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal virtual void CopyFrom(Transform other) {
			localPos = other.localPos;
			localRot = other.localRot;
			localScl = other.localScl;
		}
	}
}
