/*
 * Every frame, collects from each business that is ready, automated and not being tapped.
 */
using UnityEngine;
using Core.Model;

public class BusinessAutoCollectManager : MonoBehaviour
{
	void Update()
	{
		var allBusinesses = BusinessFactory.AllBusinesses;
		foreach(var b in allBusinesses)
		{
			if(!b.isTapping && b.isReadyToCollect && b.isCollectionAutomated) {
				b.Collect();
			}
		}
	}
}
