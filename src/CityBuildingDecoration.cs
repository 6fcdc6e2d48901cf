/*
 * Empty component that CityBuilding uses to type its decoration prefabs and their instances.
 */
using UnityEngine;

public class CityBuildingDecoration : MonoBehaviour
{
}
