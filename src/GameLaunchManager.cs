/*
 * On its first Start, resets the time scale to 1 and opens the Businesses panel with its nav
 * button selected. The initialized flag keeps this from running twice.
 */
using UnityEngine;

public class GameLaunchManager : MonoBehaviour
{
	private bool initialized;
	
	public bool Verbose = true;
	
	void Start()
	{
		if(initialized) return;
		initialized = true;

		Time.timeScale = 1;

		PanelManager.Instance.Show("Businesses");
		NavButtons.Instance.SelectButtonFromPanelName("Businesses");
	}
}
