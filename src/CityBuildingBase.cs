/*
 * Component for a building base prefab; it caches its own RectTransform in Awake.
 */
using UnityEngine;

public class CityBuildingBase : MonoBehaviour
{
    public RectTransform rectT;

    private void Awake()
    {
        rectT = GetComponent<RectTransform>();
    }
}
