/*
 * Each property finds its object by tag on first read and keeps it in a static field. UICamera and
 * UICanvas fetch a component from the tagged object, while the rest go through find and keep only
 * its Transform. A new lookup happens when Unity's overloaded == treats a destroyed cached object
 * as null.
 */
using UnityEngine;

/// <summary>
/// The scene's tagged roots; each tag is named like its member. Looked up again after a scene
/// reload destroyed the cached one.
/// </summary>
public static class TaggedObjects {
	static Camera _uiCamera;
	static Canvas _uiCanvas;
	static Transform _foregroundCanvas;
	static Transform _dropCrateRoot;
	static Transform _randomDropRoot;
	static Transform _fadingTextRoot;
	static Transform _weaponCollectRoot;

	public static Camera UICamera {
		get {
			if (_uiCamera == null) {
				_uiCamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
			}
			return _uiCamera;
		}
	}

	public static Canvas UICanvas {
		get {
			if (_uiCanvas == null) {
				_uiCanvas = GameObject.FindWithTag("UICanvas").GetComponent<Canvas>();
			}
			return _uiCanvas;
		}
	}

	public static Transform ForegroundCanvas {
		get { return find(ref _foregroundCanvas, "ForegroundCanvas"); }
	}

	public static Transform DropCrateRoot {
		get { return find(ref _dropCrateRoot, "DropCrateRoot"); }
	}

	public static Transform RandomDropRoot {
		get { return find(ref _randomDropRoot, "RandomDropRoot"); }
	}

	public static Transform FadingTextRoot {
		get { return find(ref _fadingTextRoot, "FadingTextRoot"); }
	}

	public static Transform WeaponCollectRoot {
		get { return find(ref _weaponCollectRoot, "WeaponCollectRoot"); }
	}

	/// <summary>
	/// ref lets one helper fill whichever static field the caller passes in.
	/// </summary>
	static Transform find(ref Transform cached, string tag) {
		if (cached == null) {
			// If no active object has the tag, FindWithTag gives null and reading transform
			// throws. Nothing is cached then, so the next read tries again.
			cached = GameObject.FindWithTag(tag).transform;
		}
		return cached;
	}
}
