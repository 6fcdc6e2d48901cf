// Stand-in for the Unity engine (UnityEngine.GameObject): components, active state, tags, FindWithTag, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool asset;
		internal bool keepOnLoad;
		bool active = true;
		readonly Transform ownTransform;

		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			asset = Engine.assetDepth > 0;
			// Every object gets a RectTransform here, while Unity gives an object built by this
			// constructor a plain Transform.
			ownTransform = new RectTransform();
			Attach(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value == active)
				return;
			active = value;
			Engine.RefreshTree(this);
		}

		internal void Attach(Component c) {
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) { return AddComponent(type, 0); }

		internal Component AddComponent(Type type, int depth) {
			if (type == typeof(Transform) || type == typeof(RectTransform))
				return transform;
			Engine.suspend++;
			Component c;
			try {
				foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
					if (!components.Exists(r.type.IsInstanceOfType))
						AddComponent(r.type, depth);
				c = (Component)Activator.CreateInstance(type, true);
				Attach(c);
				SerializedFields.Fill(c, depth);
				for (var t = type; t != null; t = t.BaseType)
					if (Engine.PrefabContent.TryGetValue(t, out var content))
						content(c);
			} finally {
				Engine.suspend--;
			}
			if (Engine.suspend == 0)
				Engine.RefreshTree(this);
			return c;
		}

		public T GetComponent<T>() {
			foreach (var c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public T[] GetComponents<T>() {
			var found = new List<T>();
			foreach (var c in components)
				if (c is T t)
					found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive) {
			var all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var found = new List<T>();
			if (includeInactive || activeInHierarchy)
				CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found, bool includeInactive) {
			foreach (var c in components)
				if (c is T t)
					found.Add(t);
			foreach (var child in transform.children)
				if (includeInactive || child.gameObject.active)
					child.gameObject.CollectInChildren(found, includeInactive);
		}

		public T GetComponentInParent<T>() {
			for (var t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy) {
					var c = t.gameObject.GetComponent<T>();
					if (c != null)
						return c;
				}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			if (activeInHierarchy)
				foreach (var c in components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed)
						received |= Engine.Send(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A tag that no active scene object carries gives null here, and so does a tag that is not
		/// defined at all, which Unity rejects with an exception.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			foreach (var go in Engine.objects)
				if (go.InScene && go.activeInHierarchy && go.tag == tag)
					return go;
			return null;
		}

		internal bool InScene { get { return !asset && !destroyed; } }
	}
}
