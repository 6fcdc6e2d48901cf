using UnityEngine;
using UpgradeModule.Model;

/// <summary>
/// A component that adds nothing to MonoBehaviour.
/// </summary>
public class WatchAdForProfitUI : MonoBehaviour {

}
