// Stand-in for the Unity engine (UnityEngine.TextAsset): a text file loaded through Resources.
namespace UnityEngine {
	public sealed class TextAsset : Object {
		internal TextAsset(string name, string text) {
			this.name = name;
			this.text = text;
		}

		public string text { get; }
	}
}
