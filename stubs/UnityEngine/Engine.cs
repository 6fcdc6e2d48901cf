// Stand-in for the Unity engine's player loop (not a Unity type): runs frames, calls the scripts' messages by name, destroys at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int assetDepth, suspend;
		internal static bool inFrame;
		static bool paused;
		internal static string pendingScene;

		public static bool QuitRequested { get; internal set; }

		/// <summary>What the game's scene and prefabs hold beside a script, as no scene or prefab is written: set by the start, run when the script is added, before its Awake.</summary>
		public static readonly Dictionary<Type, Action<Component>> PrefabContent = new Dictionary<Type, Action<Component>>();

		public static void RunFrame() {
			// A paused (background) app gets no frames; only the wall clock runs on.
			if (paused) {
				Time.unscaledNow += Time.FrameTime;
				return;
			}
			inFrame = true;
			Time.Advance();
			while (pendingStart.Count > 0) {
				var batch = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (var b in batch) {
					b.startQueued = false;
					if (b.live && !b.started && !b.destroyed) {
						b.started = true;
						Send(b, "Start", null);
					}
				}
			}
			// Only Start, Update and LateUpdate are sent each frame. Unity's player loop also
			// calls FixedUpdate, which no script receives under this loop.
			SendToStarted("Update");
			StepCoroutines();
			SendToStarted("LateUpdate");
			for (var due = DueDestroys(); due.Count > 0; due = DueDestroys())
				foreach (var obj in due)
					DestroyNow(obj);
			coroutines.RemoveAll(co => co.done);
			behaviours.RemoveAll(b => b.destroyed);
			Input.EndFrame();
			inFrame = false;
			if (pendingScene != null) {
				var scene = pendingScene;
				pendingScene = null;
				SceneManagement.SceneManager.Load(scene);
			}
		}

		public static void RunFor(float seconds) {
			double elapsed = 0;
			while (elapsed < seconds - 1e-6 && !QuitRequested) {
				RunFrame();
				elapsed += Time.deltaTime > 0 ? Time.deltaTime : Time.FrameTime;
			}
		}

		public static void Reset() {
			// As the player's teardown on quit: every scene object gets OnDisable/OnDestroy, so none stays subscribed to static events.
			foreach (var go in objects.ToArray())
				if (go.InScene && go.transform.parent == null)
					DestroyNow(go);
			foreach (var go in objects) {
				go.destroyed = true;
				foreach (var c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			pendingStart.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			assetDepth = suspend = 0;
			inFrame = paused = false;
			pendingScene = null;
			QuitRequested = false;
			Time.Reset();
			// Reset reseeds Random with a fixed value, so runs repeat, whereas Unity seeds it
			// differently on each launch.
			Random.InitState(12345);
			Input.EndFrame();
			Resources.Clear();
			PlayerPrefs.Clear();
		}

		public static void BroadcastApplicationPause(bool paused) {
			Engine.paused = paused;
			Broadcast("OnApplicationPause", paused);
			if (paused)
				PlayerPrefs.Save();
		}

		public static void BroadcastApplicationQuit() {
			Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		static void Broadcast(string message, object value) {
			foreach (var go in objects.ToArray())
				if (go.InScene && go.activeInHierarchy)
					foreach (var c in go.components.ToArray())
						if (c is MonoBehaviour b && b.awoken && !b.destroyed)
							Send(b, message, value);
		}

		static void SendToStarted(string message) {
			foreach (var b in behaviours.ToArray())
				if (b.live && b.started && !b.destroyed)
					Send(b, message, null);
		}

		static void StepCoroutines() {
			foreach (var co in coroutines.ToArray())
				if (co.Due())
					co.Step();
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match) {
			foreach (var co in coroutines)
				if (co.owner == (object)owner && match(co))
					co.done = true;
		}

		internal static void Refresh(MonoBehaviour b) {
			if (suspend > 0 || b.destroyed || !b.gameObject.InScene)
				return;
			if (!b.awoken && b.gameObject.activeInHierarchy) {
				b.awoken = true;
				Send(b, "Awake", null);
			}
			bool on = !b.destroyed && b.enabledFlag && b.gameObject.activeInHierarchy;
			if (on == b.live)
				return;
			b.live = on;
			if (on) {
				if (!b.listed) {
					b.listed = true;
					behaviours.Add(b);
				}
				if (!b.started && !b.startQueued) {
					b.startQueued = true;
					pendingStart.Add(b);
				}
				Send(b, "OnEnable", null);
			} else {
				Send(b, "OnDisable", null);
				if (!b.gameObject.activeInHierarchy)
					StopCoroutines(b, co => true);
			}
		}

		internal static void RefreshTree(GameObject go) {
			if (suspend > 0)
				return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour b)
					Refresh(b);
			foreach (var child in go.transform.children.ToArray())
				RefreshTree(child.gameObject);
		}

		static MethodInfo FindMethod(Type type, string name) {
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found))
				return found;
			for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) {
						found = m;
						break;
					}
			methods[(type, name)] = found;
			return found;
		}

		internal static bool Send(MonoBehaviour b, string message, object value) {
			var m = FindMethod(b.GetType(), message);
			if (m == null)
				return false;
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
				args = new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try {
				var result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
				// Any message whose method returns an IEnumerator is started as a coroutine here.
				// Unity does this for Start and some event messages, but reports an error for
				// Awake or Update written as coroutines.
				if (result is IEnumerator routine && !b.destroyed)
					b.StartCoroutine(routine);
			} catch (Exception e) {
				Debug.LogException(e);
			}
			return true;
		}

		internal static void QueueDestroy(Object obj, float t) {
			destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		static List<Object> DueDestroys() {
			var due = new List<Object>();
			destroyQueue.RemoveAll(e => {
				if (e.Value > Time.now + 1e-6)
					return false;
				due.Add(e.Key);
				return true;
			});
			return due;
		}

		internal static void DestroyNow(Object obj) {
			if (obj.destroyed || obj.dying)
				return;
			if (obj is GameObject go) {
				var tree = new List<GameObject>();
				Collect(go, tree);
				foreach (var g in tree)
					foreach (var c in g.components.ToArray())
						if (c is MonoBehaviour b && b.live && !b.destroyed) {
							b.live = false;
							Send(b, "OnDisable", null);
						}
				foreach (var g in tree)
					foreach (var c in g.components.ToArray())
						if (!c.dying && !c.destroyed)
							DestroyComponent(c);
				foreach (var g in tree) {
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.Detach();
			} else if (obj is Transform) {
				Debug.LogError("Destroying the transform component is not allowed.");
			} else if (obj is Component c) {
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			} else {
				obj.destroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> tree) {
			go.dying = true;
			tree.Add(go);
			foreach (var child in go.transform.children.ToArray())
				Collect(child.gameObject, tree);
		}

		static void DestroyComponent(Component c) {
			c.dying = true;
			if (c is MonoBehaviour b) {
				if (b.live) {
					b.live = false;
					Send(b, "OnDisable", null);
				}
				if (b.awoken)
					Send(b, "OnDestroy", null);
				StopCoroutines(b, co => true);
			}
			c.destroyed = true;
		}

		internal static IEnumerable<T> FindAll<T>() {
			for (int i = 0; i < objects.Count; i++) {
				var go = objects[i];
				if (go.InScene && go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is T found && !c.destroyed)
							yield return found;
			}
		}
	}
}
