// Stand-in for the Crittercism crash-reporting SDK: nothing is sent; each breadcrumb is logged.
using UnityEngine;

public class Crittercism
{
	public static bool Verbose = true;

	public static void LeaveBreadcrumb(string breadcrumb) {
		if (Verbose) Debug.Log("Crittercism.LeaveBreadcrumb " + breadcrumb);
	}
}
