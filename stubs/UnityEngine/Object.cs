// Stand-in for the Unity engine (UnityEngine.Object): names, Unity's "destroyed == null" rule, Destroy, Instantiate, Find.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed, dying;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			bool aNull = IsNull(a), bNull = IsNull(b);
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) {
			if (!IsNull(obj))
				Engine.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj) {
			if (!IsNull(obj))
				Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// A child target marks its whole root tree here, while Unity only keeps root objects
			// this way and logs a warning for any other.
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object {
			return (T)Instantiator.Copy(original, parent, worldPositionStays);
		}

		public static T FindObjectOfType<T>() where T : Object {
			foreach (var o in Engine.FindAll<T>())
				return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return new List<T>(Engine.FindAll<T>()).ToArray(); }
	}
}
