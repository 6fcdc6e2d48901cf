// Stand-in for the Unity engine (UnityEngine.Behaviour): a component that can be enabled or disabled.
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool enabledFlag = true;

		public bool enabled {
			get { return enabledFlag; }
			set {
				if (value == enabledFlag)
					return;
				enabledFlag = value;
				if (this is MonoBehaviour mb)
					Engine.Refresh(mb);
			}
		}

		public bool isActiveAndEnabled { get { return enabledFlag && !destroyed && gameObject.activeInHierarchy; } }
	}
}
