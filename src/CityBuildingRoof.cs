/*
 * Roof piece component; it caches its own RectTransform in Awake for use as CityBuilding's roof.
 */
using UnityEngine;

public class CityBuildingRoof : MonoBehaviour
{
    public RectTransform rectT;

    void Awake()
	{
		rectT = GetComponent<RectTransform>();
	}
}
