// Stand-in for the Unity engine (UnityEngine.Component): a part of a GameObject, forwarding lookups to it.
namespace UnityEngine {
	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, null, options); }
	}
}
