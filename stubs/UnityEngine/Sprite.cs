// Stand-in for the Unity engine (UnityEngine.Sprite): an image asset; here only its name (no art is loaded).
namespace UnityEngine {
	public sealed class Sprite : Object {
		internal Sprite(string name) { this.name = name; }
	}
}
