// Stand-in for the Unity engine (UnityEngine.TextAsset): a text file loaded through Resources.
namespace UnityEngine {
	public sealed class TextAsset : Object {
		readonly string content;

		internal TextAsset(string name, string text) {
			this.name = name;
			content = text;
		}

		public string text { get { return content; } }
	}
}
