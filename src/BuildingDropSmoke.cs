/*
 * Spawns the smoke animation from the "Animation/BuildingDropSmoke" prefab under the given
 * transform, names it "Smoke" and sets whether it starts active.
 */
using UnityEngine;

public class BuildingDropSmoke : MonoBehaviour
{
    private void Awake()
    {
        gameObject.name = "Smoke";
    }
    public static BuildingDropSmoke AddAsChild(Transform trans, bool isActive = true)
    {
        BuildingDropSmoke smoke = PrefabReference.GetInstance<BuildingDropSmoke>("Animation/BuildingDropSmoke", trans);
        smoke.gameObject.name = "Smoke";
        smoke.gameObject.SetActive(isActive);
        return smoke;
    }
}
