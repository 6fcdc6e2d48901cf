using UnityEngine;
using UnityEngine.UI;

public class BossSpeechBubble : MonoBehaviour {

    /// <summary>
    /// Looks up the child Text on every access; nothing is cached.
    /// </summary>
    public Text messageLabel {get{return GetComponentInChildren<Text>();} }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
